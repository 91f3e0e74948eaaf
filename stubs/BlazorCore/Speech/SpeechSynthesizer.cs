// Stand-in for the Azure Speech SDK's SpeechSynthesizer (Microsoft.CognitiveServices.Speech): no
// speech service is available here, so synthesis ends Canceled and nothing is played.
namespace Microsoft.CognitiveServices.Speech;

public sealed class SpeechSynthesizer(SpeechConfig config) : IDisposable
{
    public Task<SpeechSynthesisResult> SpeakTextAsync(string text) =>
        Task.FromResult(new SpeechSynthesisResult(ResultReason.Canceled,
            config.Unavailable($"Speech synthesis ({config.SpeechSynthesisVoiceName}, {text.Length} characters)")));

    public void Dispose() { }
}
