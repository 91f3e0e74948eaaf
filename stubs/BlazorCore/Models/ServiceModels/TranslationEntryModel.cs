// Stand-in for BlazorCore.Services.GlobalState.TranslationEntryModel: one entry of the
// translation table (English key, language code, translated text).
namespace BlazorCore.Services.GlobalState;

public class TranslationEntryModel
{
    public string Key { get; set; } = "";
    public string Language { get; set; } = "";
    public string Value { get; set; } = "";
}
