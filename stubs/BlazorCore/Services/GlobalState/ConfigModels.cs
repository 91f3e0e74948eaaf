// Stand-in for BlazorCore's configuration models, filled by the app (Global.Configuration).
using BlazorCore.Services.AppState;
using BlazorCore.Services.Dam;

namespace BlazorCore.Services.GlobalState.Model;

public class ConfigGeneralModel
{
    public string ApplicationName { get; set; } = string.Empty;
    public string ApplicationDescription { get; set; } = string.Empty;
    public string AppVersion { get; set; } = string.Empty;
    public string Company { get; set; } = string.Empty;
    public string ErrorText { get; set; } = string.Empty;
    public string DefaultLanguage { get; set; } = "en";
    public string ApplicationApiUrl { get; set; } = string.Empty;
    public bool IsDebugEnabled { get; set; }
    public STORAGE_LOCATION StorageLocation { get; set; } = STORAGE_LOCATION.CLOUD;
    public LOCAL_STORAGE_TYPE LocalStorageType { get; set; } = LOCAL_STORAGE_TYPE.JSON_HYBRID;
    public int TaskDelay_Capacitor { get; set; }
}

public class ConfigWebapiModel
{
    public string? url_AuthHub { get; set; }
}
