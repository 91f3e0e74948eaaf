// Stand-in for BlazorCore's app state: the per-circuit state every screen reads (status, language, user,
// storage location, platform flags) and the translation lookup T().
using BlazorCore.Models;
using Microsoft.JSInterop;
using p11.UI;

namespace BlazorCore.Services.AppState;

public interface IAppStateBase
{
    event Action? OnChange;

    APP_LOADING_STATUS AppLoadingStatus { get; set; }
    string? SelectedLanguage { get; }
    LTR_RTL LtrRtl { get; }
    bool IsAuthenticated { get; }
    bool IsCloudConnected { get; }
    bool IsInternetConnected { get; }
    bool IsPhone { get; }
    bool IsRootPageLoaded { get; }
    bool Is2FAActivated { get; }
    bool? IsNativeApp { get; }
    NativeDevice NativeDeviceType { get; }
    STORAGE_LOCATION StorageLocation { get; }
    string UserAccount { get; }
    string UnixTS { get; }
    string IdP { get; }
    string Alias { get; }
    string AliasImg { get; }
    string LocalSqLiteDbPath { get; }
    CatalogModel Catalog { get; }
    DatasetModel Data { get; }
    AppInfoModel AppInfo { get; }
    AccessibilityConfigModel AccessibilityConfig { get; }
    List<SettingMetadataModel> SettingsMeta { get; }

    string T(string key);
    Task Log(string message, AppLogLevel level = AppLogLevel.Info, object? data = null);
    Task Error(string message, Exception? ex = null);
    bool IsLogLevel(AppLogLevel level);
    Task Initialize(IJSRuntime jsRuntime);
    void GlobalInit(CatalogModel catalog, DatasetModel dataset);

    void UpdateAppLoadingStatus(APP_LOADING_STATUS status);
    Task LoadInitAppAsync();
    void tryReloadApp();

    Task UpdateIsNativeApp();
    bool HasIsNativeApp();
    void UpdateIsPhoneOrDesktop();
    void UpdateNativeDeviceType();
    void UpdateIsCloudConnected(bool isConnected);
    void HideModalNativeHeaderFooter(bool hide);

    Task LoadStorageLocation();
    void UpdateStorageLocation(STORAGE_LOCATION location);

    bool HasSelectedLanguage();
    void UpdateSelectedLanguage(string language);
    void UpdateLtrRtl(LTR_RTL ltrRtl);
    Task LoadTranslations(bool force, string language);

    bool HasUserAccount();
    void UpdateUserAccount(string account);
    void UpdateUnixTS(string unixTS);
    void InitializeUnixTSUser(string unixTS);
    void InitializeUnixTSDeviceId(string deviceId);
    void UpdateIdP(string idp);
    void UpdateAlias(string alias);
    void UpdateAliasImg(string aliasImg);
    void ResetUserCredential();
    string GenerateUniqueId();
}
