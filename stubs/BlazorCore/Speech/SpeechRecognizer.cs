// Stand-in for the Azure Speech SDK's SpeechRecognizer (Microsoft.CognitiveServices.Speech): no
// speech service is available here, so recognition ends Canceled with no text.
namespace Microsoft.CognitiveServices.Speech;

public sealed class SpeechRecognizer(SpeechConfig config) : IDisposable
{
    public Task<SpeechRecognitionResult> RecognizeOnceAsync() =>
        Task.FromResult(new SpeechRecognitionResult(ResultReason.Canceled,
            config.Unavailable($"Speech recognition ({config.SpeechRecognitionLanguage})")));

    public void Dispose() { }
}
