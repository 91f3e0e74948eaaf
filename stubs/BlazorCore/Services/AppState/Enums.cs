// Stand-in for the BlazorCore app-state enums. Members spelled differently by different callers for one
// meaning are aliases of one value.
namespace BlazorCore.Services.AppState;

public enum APP_LOADING_STATUS
{
    ApplicationStart = 0,
    Running = 1,
    LOADING_ASSETS = 2,
    READY = 3,
    Finished = READY,
    LoadingFinished = 4,
    RELOADING_APP = 5,
    LOAD_FAILED = 6,
    WrongUserCredentials = 7,
}

/// <summary>Stored as its int ("0" cloud and local, "1" cloud, "2" local); none = not yet chosen.</summary>
public enum STORAGE_LOCATION
{
    none = -1,
    CLOUD_LOCAL = 0,
    BOTH = CLOUD_LOCAL,
    Local_CloudOrFallbackToLocal = CLOUD_LOCAL,
    DEVICE_CLOUD = CLOUD_LOCAL,
    CLOUD = 1,
    cloud = CLOUD,
    Cloud_UseLastAppStateFromLocalStorage = CLOUD,
    LOCAL = 2,
    Local = LOCAL,
    DEVICE_LOCAL = LOCAL,
    HttpRequestHeader = 3,
}

public enum LTR_RTL { LTR, RTL }

public enum AppLogLevel
{
    Info = 0,
    Information = Info,
    Div = 1,
    LOCATION_CHANGES = 2,
}
