// Stand-in for the speech SDK's recognizer: the utterance "heard" is the next line of input.txt in the
// stand-in's folder (see SpeechConfig); none left gives NoMatch.
namespace Microsoft.CognitiveServices.Speech;

public sealed class SpeechRecognizer(SpeechConfig config) : IDisposable
{
    private static readonly object Gate = new();

    public Task<SpeechRecognitionResult> RecognizeOnceAsync()
    {
        lock (Gate)
        {
            var file = Path.Combine(SpeechConfig.Folder, "input.txt");
            var lines = File.Exists(file) ? File.ReadAllLines(file).ToList() : [];
            var index = lines.FindIndex(l => !string.IsNullOrWhiteSpace(l));
            if (index < 0)
                return Task.FromResult(new SpeechRecognitionResult(ResultReason.NoMatch, string.Empty));
            var utterance = lines[index].Trim();
            File.WriteAllLines(file, lines.Skip(index + 1));
            return Task.FromResult(new SpeechRecognitionResult(ResultReason.RecognizedSpeech, utterance));
        }
    }

    public void Dispose() { }
}
