/*
 * Implements a German voice chat page with a single click flow. StartVoice listens for one
 * utterance through the Speech SDK and appends it as a user message. It then awaits AskAI, which
 * posts that text to an Azure OpenAI chat completions deployment, appends the reply and awaits
 * Speak to read it aloud. All three steps share the messages list and the isRecording and
 * isLoading flags, which BuildRenderTree turns into chat bubbles, the button state and a thinking
 * indicator. Every failure ends up as an assistant message in the chat rather than an exception
 * leaving the handler.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.CognitiveServices.Speech;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace galteVio.Shared.Pages.Components
{
    /// <summary>
    /// The route attribute makes the page reachable at /SpeechDemo.
    /// </summary>
    [Route("/SpeechDemo")]
    public class SpeechDemo : ComponentBase
    {
        /// <summary>
        /// This flag is set for the whole click, covering recognition, the model call and speech
        /// playback, and is cleared in StartVoice's finally block. It switches the button colour
        /// and label and blocks a second click from starting another run.
        /// </summary>
        private bool isRecording;
        /// <summary>
        /// This flag is true only while AskAI runs and shows the thinking line under the messages.
        /// </summary>
        private bool isLoading;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "container py-4");
            // The instruction box is one static markup string and is rebuilt the same way on every
            // render.
            __builder.AddMarkupContent(2, "<div class=\"alert alert-info bg-dark text-white border-secondary mb-2\" role=\"alert\" style=\"font-size: 1.05rem;\"><div class=\"d-flex align-items-start\"><div style=\"line-height: 1.5;\"><h5 class=\"text-warning mb-2\" style=\"font-size: 1.4rem;\">🎙 Sprachgesteuerter KI-Assistent</h5>\r\n            \r\n                <p class=\"mb-2\" style=\"font-size: 1rem;\"><strong class=\"text-warning\">①</strong> Klicken Sie auf <strong class=\"text-warning\" style=\"font-size: 1.05rem;\">🎙 Sprechen</strong></p>\r\n            \r\n                <p class=\"mb-2\" style=\"font-size: 1rem;\"><strong class=\"text-warning\">②</strong> Sprechen Sie Ihre Frage oder Nachricht deutlich aus\r\n                </p>\r\n            \r\n                <p class=\"mb-2\" style=\"font-size: 1rem;\"><strong class=\"text-warning\">③</strong> Die KI versteht <strong class=\"text-warning\">Deutsche Sprache</strong></p>\r\n            \r\n                <p class=\"mb-2\" style=\"font-size: 1rem;\"><strong class=\"text-success\">✓</strong> Die KI antwortet automatisch in <strong class=\"text-success\">derselben Sprache</strong></p>\r\n            \r\n                <p class=\"mb-0 text-secondary\" style=\"font-size: 0.95rem;\">\r\n                    💡 <strong>Tipp:</strong> Sprechen Sie klar und deutlich für beste Ergebnisse.\r\n                </p></div></div></div>\r\n\r\n    ");
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "card bg-dark text-white border-0 shadow-lg");
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", "card-header d-flex justify-content-between align-items-center");
            __builder.AddMarkupContent(7, "<h3 class=\"text-warning m-0\">KI-Voice-Chat</h3>\r\n\r\n            ");
            __builder.OpenElement(8, "button");
            // The button turns red (btn-danger) during a run and stays yellow otherwise. It stays
            // clickable, and the guard in StartVoice ignores repeated clicks.
            __builder.AddAttribute(9, "class", "btn " + (isRecording ? "btn-danger" : "btn-warning") + " rounded-pill");
            __builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(10, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(StartVoice)));
            if (isRecording) {
                __builder.AddMarkupContent(11, "<span>🎤 Hören...</span>");
            }
            else {
                __builder.AddMarkupContent(12, "<span>🎙 Sprechen</span>");
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(13, "\r\n\r\n        ");
            __builder.OpenElement(14, "div");
            __builder.AddAttribute(15, "class", "card-body");
            __builder.OpenElement(16, "div");
            __builder.AddAttribute(17, "style", "height:400px; overflow-y:auto;");
            // Messages render in insertion order. Role "user" produces a right-aligned yellow
            // bubble labelled Du, and any other role produces a left-aligned grey bubble labelled
            // KI.
            foreach (var msg in messages)
            {
                __builder.OpenElement(18, "div");
                __builder.AddAttribute(19, "class", "d-flex mb-3 " + (msg.Role == "user" ? "justify-content-end" : "justify-content-start"));
                __builder.OpenElement(20, "div");
                __builder.AddAttribute(21, "class", "p-3 rounded-4 shadow-sm\r\n                            " + (msg.Role == "user" ? "bg-warning text-dark" : "bg-secondary text-white"));
                __builder.AddAttribute(22, "style", "max-width:75%;");
                __builder.OpenElement(23, "div");
                __builder.AddAttribute(24, "class", "small opacity-75");
                __builder.AddContent(25, msg.Role == "user" ? "Du" : "KI");
                __builder.CloseElement();
                __builder.AddMarkupContent(26, "\r\n\r\n                            ");
                __builder.OpenElement(27, "div");
                __builder.AddContent(28, msg.Text);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            // The indicator comes after all bubbles, so it appears below the latest user message
            // while the reply is pending.
            if (isLoading)
            {
                __builder.AddMarkupContent(29, "<div class=\"text-start text-secondary\">\r\n                        KI denkt...\r\n                    </div>");
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        /// <summary>
        /// This method runs the full cycle of one click. Its try block covers recognition and the
        /// awaited AskAI call. The finally block always resets isRecording and re-renders, even
        /// when recognition throws.
        /// </summary>
        private async Task StartVoice()
        {
            // A click while recognition or the model call still runs starts nothing new.
            if (isRecording) return;
            try
            {
                isRecording = true;
                // Rendering before the first await shows the listening state while the recognizer
                // waits for speech.
                StateHasChanged();

                // A new config and recognizer are created on every click, with German set as the
                // recognition language.
                var config = SpeechConfig.FromSubscription(azureSpeechKey, azureSpeechRegion);
                config.SpeechRecognitionLanguage = "de-DE";

                // The using declaration disposes the recognizer when the try block exits, whether
                // normally or through an exception.
                using var recognizer = new SpeechRecognizer(config);

                var result = await recognizer.RecognizeOnceAsync();

                // Only recognized speech is sent to the model. NoMatch adds a notice, and any
                // other reason, such as cancellation, adds nothing and only ends the run.
                if (result.Reason == ResultReason.RecognizedSpeech)
                {
                    var text = result.Text;

                    messages.Add(new ChatMessage { Role = "user", Text = text });
                    // The user bubble is rendered before the model call so it shows while the
                    // reply is pending.
                    StateHasChanged();

                    await AskAI(text);
                }
                else if (result.Reason == ResultReason.NoMatch)
                {
                    messages.Add(new ChatMessage { Role = "assistant", Text = "Keine Sprache erkannt." });
                }
            }
            catch (Exception ex)
            {
                var errorBuilder = new StringBuilder();
                errorBuilder.AppendLine("**Fehler beim Speech SDK:**");
                errorBuilder.AppendLine(ex.Message);

                // Innere Exceptions anzeigen (maximal 5 Ebenen)
                Exception? inner = ex.InnerException;
                int depth = 0;
                // At most five nested exceptions are listed. For a chain seven deep, sections 1 to
                // 5 are written and the last two are dropped, while the stack trace is always that
                // of the outermost exception.
                while (inner != null && depth < 5)
                {
                    depth++;
                    errorBuilder.AppendLine($"\n--- InnerException {depth} ---");
                    errorBuilder.AppendLine(inner.Message);
                    errorBuilder.AppendLine(inner.GetType().FullName ?? "");
                    inner = inner.InnerException;
                }

                errorBuilder.AppendLine("\n--- StackTrace ---");
                errorBuilder.AppendLine(ex.StackTrace);

                // The same report appears in the chat as an assistant message and is written to
                // the error console.
                messages.Add(new ChatMessage { Role = "assistant", Text = errorBuilder.ToString() });
                Console.Error.WriteLine(errorBuilder.ToString());
            }

            finally
            {
                // This render also clears the thinking indicator, because AskAI resets isLoading
                // without rendering.
                isRecording = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// This method builds one chat completions request, turns an error object or the first
        /// choice into an assistant message, and speaks that reply. Its own catch turns parsing,
        /// network or speech failures into a message prefixed with Fehler, so StartVoice only sees
        /// exceptions from recognition.
        /// </summary>
        private async Task AskAI(string userText)
        {
            try
            {
                isLoading = true;
                StateHasChanged();

                var endpoint = "https://openai-resource.example/";
                var key = "<AZURE_OPENAI_KEY>";
                var deployment = "gpt-4.1-mini";

                // The endpoint ends in a slash, so the path is appended directly, and the
                // deployment name and API version are part of the URL.
                var url = $"{endpoint}openai/deployments/{deployment}/chat/completions?api-version=2024-02-15-preview";

                // Only a fixed system prompt and the current utterance are sent. Earlier messages
                // are not included, so each question is answered without the chat history.
                var payload = JsonSerializer.Serialize(new
                {
                    messages = new[]
                    {
                new
                {
                    role = "system",
                    content = "Sie sind ein hilfreicher Assistent."
                },
                new
                {
                    role = "user",
                    content = userText
                }
            }
                });

                var request = new HttpRequestMessage(HttpMethod.Post, url);
                // Authentication uses the api-key header on this single request, not a default
                // header on the shared client.
                request.Headers.Add("api-key", key);
                request.Content = new StringContent(payload, Encoding.UTF8, "application/json");

                var response = await Http.SendAsync(request);
                // The body is read and parsed whatever the HTTP status is. Failures are recognised
                // by an error property in the JSON, and a body that is not JSON throws into the
                // catch below.
                var json = await response.Content.ReadAsStringAsync();

                // ---------------------------------------------------------
                // FEHLERBEHANDLUNG (wichtig!)
                // ---------------------------------------------------------
                using var doc = JsonDocument.Parse(json);

                // An error object becomes a warning message, and the early return skips speech. A
                // missing message property throws and is then reported by the catch instead.
                if (doc.RootElement.TryGetProperty("error", out var err))
                {
                    var errorMessage = err.GetProperty("message").GetString();

                    messages.Add(new ChatMessage
                    {
                        Role = "assistant",
                        Text = $"⚠️ Azure OpenAI-Fehler: {errorMessage}"
                    });

                    return; // WICHTIG
                }

                // ---------------------------------------------------------
                // NORMALE ANTWORT
                // ---------------------------------------------------------
                var reply = doc.RootElement
                               .GetProperty("choices")[0]
                               .GetProperty("message")
                               .GetProperty("content")
                               .GetString();

                messages.Add(new ChatMessage
                {
                    Role = "assistant",
                    Text = reply ?? ""
                });

                // Speech runs only after the reply bubble was added. If synthesis fails, the reply
                // stays visible and an extra error message follows it.
                await Speak(reply ?? "");
            }
            catch (Exception ex)
            {
                messages.Add(new ChatMessage
                {
                    Role = "assistant",
                    Text = "Fehler: " + ex.Message
                });
            }
            finally
            {
                // The flag is reset without rendering, and the next render comes from StartVoice's
                // finally block.
                isLoading = false;
            }
        }

        /// <summary>
        /// Each call creates its own config and synthesizer with a fixed German voice and waits
        /// until speaking finishes. Because StartVoice awaits this, the button keeps its listening
        /// state during playback.
        /// </summary>
        private async Task Speak(string text)
        {
            var config = SpeechConfig.FromSubscription(azureSpeechKey, azureSpeechRegion);
            config.SpeechSynthesisVoiceName = "de-DE-ConradNeural";

            using var synth = new SpeechSynthesizer(config);

            await synth.SpeakTextAsync(text);
        }

        [Inject] private HttpClient Http { get; set; } = default!;

        /// <summary>
        /// The Role value decides the bubble layout. The code writes "user" or "assistant", and
        /// anything other than "user" is shown as KI.
        /// </summary>
        public class ChatMessage
        {
            public string Role { get; set; } = "";
            public string Text { get; set; } = "";
        }

        /// <summary>
        /// The list lives as long as the component instance and is only appended to, never trimmed.
        /// </summary>
        private List<ChatMessage> messages = new();

        /// <summary>
        /// StartVoice and Speak both read these settings when they build a new SpeechConfig on each
        /// call.
        /// </summary>
        private string  azureSpeechKey    = "<AZURE_SPEECH_KEY>";
        private string  azureSpeechRegion = "westeurope";
        private string  openAiKey = "<AZURE_OPENAI_KEY>";
    }
}
