// Stand-in for the Azure Speech SDK's result types (Microsoft.CognitiveServices.Speech): the
// stand-in's requests always end Canceled, with ErrorDetails saying the service is not available.
namespace Microsoft.CognitiveServices.Speech;

public enum ResultReason { NoMatch, Canceled, RecognizedSpeech }

public class SpeechRecognitionResult
{
    internal SpeechRecognitionResult(ResultReason reason, string errorDetails)
    {
        Reason = reason;
        ErrorDetails = errorDetails;
    }

    public ResultReason Reason { get; }
    public string Text => "";
    public string ErrorDetails { get; }
}

public class SpeechSynthesisResult
{
    internal SpeechSynthesisResult(ResultReason reason, string errorDetails)
    {
        Reason = reason;
        ErrorDetails = errorDetails;
    }

    public ResultReason Reason { get; }
    public string ErrorDetails { get; }
}
