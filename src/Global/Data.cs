using System.Text.Json;
using BlazorCore.Models;
using BlazorCore.Services.AppState;
using BlazorCore.Services.GlobalState;

namespace galteVio.Shared.Global;

/// <summary>The app's data set: the translation table for T() (Global/translations.json: the row "" names the
/// languages, every other row is an English text, the key, with its translations in that order), the version
/// history and the user settings (their editors on AppStateSettings; the storage mode's values are the
/// STORAGE_LOCATION numbers).</summary>
public static class Data
{
    public static DatasetModel Dataset { get; } = new()
    {
        Translations = LoadTranslations(),
        VersionChangeLog =
        [
            new() { Version = "1.0.0", Date = "2026-12-13", ChangeLog = "First release." },
        ],
        SettingsMeta =
        [
            new() { ParaName = "StorageMode", ParaType = SETTINGS_TYPE.SELECT, Label = "Storage location", Desc = "Where your data is kept.",
                    ValTempl = "0,Cloud and local;1,Cloud;2,Local", ValStr = "1" },
            new() { ParaName = "Signature", ParaType = SETTINGS_TYPE.INPUT, Label = "Signature", Desc = "Added to the texts you share." },
            new() { ParaName = "AccentColor", ParaType = SETTINGS_TYPE.COLOR_PICKER, Label = "Accent color", Desc = "Color of your items.", ValStr = "#0d6efd" },
            new() { ParaName = "Reminders", ParaType = SETTINGS_TYPE.TOGGLE, Label = "Reminders", Desc = "Notify me when an item is due." },
            new() { ParaName = "ConfirmDelete", ParaType = SETTINGS_TYPE.CHECKBOX, Label = "Ask before deleting", Desc = "Ask before an item is deleted.", ValBool = true },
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
