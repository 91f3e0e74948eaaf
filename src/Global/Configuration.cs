using BlazorCore.Services.AppState;
using BlazorCore.Services.Dam;
using BlazorCore.Services.GlobalState.Model;

namespace galteVio.Shared.Global;

/// <summary>The app's general and web-API configuration, handed to the global state at start-up. The
/// host's settings (sections ConfigGeneral and ConfigWebapi) are laid over it.</summary>
public static class Configuration
{
    public static ConfigGeneralModel ConfigGeneral { get; } = new()
    {
        ApplicationName = "galteVio",
        ApplicationDescription = "Cross-platform Blazor app: account, sharing, settings, help and legal texts.",
        AppVersion = "1.0.0",
        Company = "galteVio",
        ErrorText = "We’re sorry, but an error occurred!",
        DefaultLanguage = "EN",
        ApplicationApiUrl = "http://127.0.0.1:5080",
        IsDebugEnabled = false,
        StorageLocation = STORAGE_LOCATION.CLOUD,
        LocalStorageType = LOCAL_STORAGE_TYPE.JSON_HYBRID,
        TaskDelay_Capacitor = 50,
    };

    public static ConfigWebapiModel ConfigWebapi { get; } = new()
    {
        url_AuthHub = "http://127.0.0.1:5080/hubs/auth",
    };
}
