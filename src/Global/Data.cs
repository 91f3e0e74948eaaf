using System.Text.Json;
using BlazorCore.Models;
using BlazorCore.Services.AppState;
using BlazorCore.Services.GlobalState;

namespace galteVio.Shared.Global;

/// <summary>The app's data set: the translation table for T() (Global/translations.json: the row "" names the
/// languages, every other row is an English text, the key, with its translations in that order), the version
/// history and the user settings.</summary>
public static class Data
{
    public static DatasetModel Dataset { get; } = new()
    {
        Translations = LoadTranslations(),
        VersionChangeLog =
        [
            new() { Version = "1.0.0", Date = "2026-12-13", ChangeLog = "First release." },
        ],
    };

    private static List<TranslationEntryModel> LoadTranslations()
    {
        using var stream = typeof(Data).Assembly.GetManifestResourceStream("galteVio.Shared.Global.translations.json")!;
        var table = JsonSerializer.Deserialize<Dictionary<string, string[]>>(stream)!;
        var languages = table[""];
        return [.. table.Where(row => row.Key != "").SelectMany(row => row.Value.Select((text, i) =>
            new TranslationEntryModel { Language = languages[i], Key = row.Key, Value = text }))];
    }
}
