// Stand-in for the chat-completion service that SpeechDemo calls (the service can't be had here): an
// HttpMessageHandler for the page's HttpClient that answers a chat-completions request on this machine,
// building its reply from the last user message it is sent.
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Microsoft.CognitiveServices.Speech;

public class ChatCompletionStandIn : HttpMessageHandler
{
    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var body = request.Content is null ? null : JsonNode.Parse(await request.Content.ReadAsStringAsync(cancellationToken));
        var userText = body?["messages"]?.AsArray().LastOrDefault(m => (string?)m?["role"] == "user")?["content"]?.GetValue<string>();
        var answer = new { choices = new[] { new { message = new { role = "assistant", content = Reply(userText ?? "") } } } };
        return new HttpResponseMessage(HttpStatusCode.OK)
        {
            Content = new StringContent(JsonSerializer.Serialize(answer), Encoding.UTF8, "application/json"),
        };
    }

    private static string Reply(string text)
    {
        var words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Length;
        return $"Sie sagten: „{text}“ ({words} Wörter). Dies ist die Antwort des lokalen Stand-ins, nicht eines Sprachmodells.";
    }
}
