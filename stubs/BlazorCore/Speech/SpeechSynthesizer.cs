// Stand-in for the speech SDK's synthesizer: what it would say is appended to spoken.txt in the
// stand-in's folder (see SpeechConfig), with the voice's name.
namespace Microsoft.CognitiveServices.Speech;

public sealed class SpeechSynthesizer(SpeechConfig config) : IDisposable
{
    public async Task SpeakTextAsync(string text)
    {
        Directory.CreateDirectory(SpeechConfig.Folder);
        await File.AppendAllTextAsync(Path.Combine(SpeechConfig.Folder, "spoken.txt"), $"[{config.SpeechSynthesisVoiceName}] {text}{Environment.NewLine}");
    }

    public void Dispose() { }
}
