// Stand-in for BlazorCore's language list entry (locale code and display name) of the language picker.
namespace BlazorCore.Pages;

public class LanguagesModel
{
    public string LocaleCodes { get; set; } = string.Empty;
    public string Language { get; set; } = string.Empty;
}
