// Stand-in for the BlazorCore app-state models: the app's catalog (storage keys, languages, store links),
// its data set (translations, version log, user parameters), accessibility choices and start-up info.
using BlazorCore.Models;
using BlazorCore.Models.Common;
using BlazorCore.Services.GlobalState;
using p11.UI.Models;

namespace BlazorCore.Services.AppState;

public class CatalogModel
{
    public LocalStorageModel? LocalStorage { get; set; } = new();
    public Dictionary<string, string> Languages { get; set; } = [];
    public List<DownloadAppModel> DownloadApp { get; set; } = [];
    public IEnumerable<string> Fonts { get; set; } = [];
}

public class DownloadAppModel
{
    public string Id { get; set; } = string.Empty;
    public string Url { get; set; } = string.Empty;
    public string Icon { get; set; } = string.Empty;
}

public class DatasetModel
{
    public List<TranslationEntryModel> Translations { get; set; } = [];
    public List<VersionChangeLog>? VersionChangeLog { get; set; } = [];
    public UserParameterModel UserParameter { get; set; } = new();
    public List<SettingMetadataModel> SettingsMeta { get; set; } = [];
}

/// <summary>Names of the user parameters that the settings editor treats specially.</summary>
public class UserParameterModel
{
    public string StorageMode { get; set; } = "StorageMode";
}

public class AccessibilityConfigModel
{
    public bool InitializeAccessibility { get; set; }
    public bool IsOpenDropdownAccessibility { get; set; }
    public string SelectedFontFamily { get; set; } = string.Empty;
    public FontSizeModel? SelectedFontSize { get; set; }
    public FontWeightModel? SelectedFontWeight { get; set; }
    public double SelectedSpacingValue { get; set; }
    public double SelectedLineHeightValue { get; set; }
    public bool IsActivatedMonochrome { get; set; }
    public string SelectedPrimaryColor { get; set; } = string.Empty;
    public string SelectedSecondaryColor { get; set; } = string.Empty;
    public string SelectedLanguage { get; set; } = string.Empty;
    public string cssDefault { get; set; } = string.Empty;
    public string cssMono { get; set; } = string.Empty;
}

public class AppInfoModel
{
    public string Name { get; set; } = string.Empty;
    public DateTime? StartTime { get; set; }
}
