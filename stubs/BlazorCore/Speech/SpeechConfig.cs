// Stand-in for the Azure Speech SDK (Microsoft.CognitiveServices.Speech), which is not available
// here: the settings of a speech session.
namespace Microsoft.CognitiveServices.Speech;

public class SpeechConfig
{
    private SpeechConfig(string region) => Region = region;

    internal string Region { get; }
    public string SpeechRecognitionLanguage { get; set; } = "en-US";
    public string SpeechSynthesisVoiceName { get; set; } = "";

    public static SpeechConfig FromSubscription(string subscriptionKey, string region) => new(region);

    // The reason every request of this stand-in ends as Canceled.
    internal string Unavailable(string what) =>
        $"{what} is not available here: this build has no Azure Speech SDK, so the service in region '{Region}' is not contacted.";
}
