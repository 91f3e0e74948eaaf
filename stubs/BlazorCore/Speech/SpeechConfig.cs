// Stand-in for the speech SDK (Microsoft.CognitiveServices.Speech); the speech service can't be had here.
// In place of the microphone and the loudspeaker it uses two files in the folder named by the
// environment variable SPEECH_STANDIN_DIR (default "speech" in the working folder): each recognition takes
// the next line of input.txt as the utterance heard, each synthesis appends its text to spoken.txt.
namespace Microsoft.CognitiveServices.Speech;

public class SpeechConfig
{
    internal static string Folder => Environment.GetEnvironmentVariable("SPEECH_STANDIN_DIR") ?? "speech";

    public string SpeechRecognitionLanguage { get; set; } = "en-US";
    public string SpeechSynthesisVoiceName { get; set; } = string.Empty;

    public static SpeechConfig FromSubscription(string subscriptionKey, string region) => new();
}

public enum ResultReason { NoMatch, RecognizedSpeech }

public class SpeechRecognitionResult
{
    internal SpeechRecognitionResult(ResultReason reason, string text) => (Reason, Text) = (reason, text);

    public ResultReason Reason { get; }
    public string Text { get; }
}
