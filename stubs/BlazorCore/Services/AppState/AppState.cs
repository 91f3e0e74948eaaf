// Stand-in for BlazorCore's AppState service (one per circuit): holds the state, looks up translations
// in the app's data set, logs through ILogger (and, once Initialize handed it the JS runtime, to the
// browser console) and raises OnChange on every update.
using BlazorCore.Models;
using BlazorCore.Services.EventAggregator;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.Platform;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using p11.UI;

namespace BlazorCore.Services.AppState;

public class AppState(IPlatformBase platform, IPlatformStorageBase platformStorage, IGlobalStateBase globalState,
    IEventAggregator eventAggregator, NavigationManager navigation, ILogger<AppState> logger) : IAppStateBase
{
    private Dictionary<string, string> _translations = [];
    private IJSRuntime? _jsRuntime;

    public event Action? OnChange;

    public APP_LOADING_STATUS AppLoadingStatus { get; set; } = APP_LOADING_STATUS.ApplicationStart;
    public string? SelectedLanguage { get; private set; }
    public LTR_RTL LtrRtl { get; private set; } = LTR_RTL.LTR;
    public bool IsAuthenticated { get; private set; }
    public bool IsCloudConnected { get; private set; }
    public bool IsInternetConnected => IsCloudConnected;
    public bool IsPhone { get; private set; }
    // The app is shown and its root page is the current location.
    public bool IsRootPageLoaded => AppLoadingStatus == APP_LOADING_STATUS.READY && navigation.ToBaseRelativePath(navigation.Uri).Split('?', '#')[0] == "";
    public bool Is2FAActivated { get; private set; }
    public bool? IsNativeApp { get; private set; }
    public NativeDevice NativeDeviceType { get; private set; } = NativeDevice.Browser;
    public STORAGE_LOCATION StorageLocation { get; private set; } = STORAGE_LOCATION.none;
    public string UserAccount { get; private set; } = string.Empty;
    public string UnixTS { get; private set; } = string.Empty;
    public string IdP { get; private set; } = string.Empty;
    public string Alias { get; private set; } = string.Empty;
    public string AliasImg { get; private set; } = string.Empty;
    public string LocalSqLiteDbPath { get; set; } = string.Empty;
    public CatalogModel Catalog { get; private set; } = new();
    public DatasetModel Data { get; private set; } = new();
    public AppInfoModel AppInfo { get; } = new() { StartTime = DateTime.Now, Name = globalState.ConfigGeneral.ApplicationName };
    public AccessibilityConfigModel AccessibilityConfig { get; } = new();
    // The user's own copy of the data set's settings, filled with the saved values by the app initializer.
    public List<SettingMetadataModel> SettingsMeta { get; private set; } = [];

    private void Changed() => OnChange?.Invoke();

    public string T(string key)
    {
        if (string.IsNullOrEmpty(key)) return key;
        return _translations.TryGetValue(key, out var text) ? text : key;
    }

    public Task Log(string message, AppLogLevel level = AppLogLevel.Info, object? data = null)
    {
        var text = data is null or string ? data : System.Text.Json.JsonSerializer.Serialize(data);
        logger.LogInformation("[{Level}] {Message} {Data}", level, message, text);
        ToConsole("console.log", $"[{level}] {message} {text}");
        return Task.CompletedTask;
    }

    public Task Error(string message, Exception? ex = null)
    {
        logger.LogError(ex, "{Message}", message);
        ToConsole("console.error", ex is null ? message : $"{message} {ex}");
        return Task.CompletedTask;
    }

    private void ToConsole(string method, string line)
    {
        try
        {
            _jsRuntime?.InvokeVoidAsync(method, line).AsTask().ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
        }
        catch (Exception ex) when (ex is InvalidOperationException or ObjectDisposedException)
        {
            // The browser is gone (or not yet reached): the line is in the server log already.
        }
    }

    public bool IsLogLevel(AppLogLevel level) => globalState.ConfigGeneral.IsDebugEnabled;

    public Task Initialize(IJSRuntime jsRuntime)
    {
        _jsRuntime = jsRuntime;
        AppInfo.Name = globalState.ConfigGeneral.ApplicationName;
        return Task.CompletedTask;
    }

    public void GlobalInit(CatalogModel catalog, DatasetModel dataset)
    {
        Catalog = catalog;
        Data = dataset;
        SettingsMeta = [.. dataset.SettingsMeta.Select(s => (SettingMetadataModel)s.Clone())];
        AppInfo.Name = globalState.ConfigGeneral.ApplicationName;
    }

    public void UpdateAppLoadingStatus(APP_LOADING_STATUS status)
    {
        AppLoadingStatus = status;
        Changed();
    }

    /// <summary>Loads the assets of the app from the cloud (the translations of the chosen language), then shows
    /// its start page. While the cloud is not reachable the status stays LOADING_ASSETS.</summary>
    public async Task LoadInitAppAsync()
    {
        AppInfo.StartTime = DateTime.Now;
        UpdateAppLoadingStatus(APP_LOADING_STATUS.LOADING_ASSETS);
        var connected = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        void Check() { if (IsCloudConnected) connected.TrySetResult(); }
        OnChange += Check;
        Check();
        await connected.Task;
        OnChange -= Check;
        await LoadTranslations(true, SelectedLanguage ?? globalState.ConfigGeneral.DefaultLanguage);
        UpdateAppLoadingStatus(APP_LOADING_STATUS.READY);
        eventAggregator.RoutesStateHasChanged();
        navigation.NavigateTo("/");
    }

    public void tryReloadApp()
    {
        UpdateAppLoadingStatus(APP_LOADING_STATUS.RELOADING_APP);
        eventAggregator.RoutesStateHasChanged();
        navigation.NavigateTo(navigation.Uri, forceLoad: true);
    }

    public Task UpdateIsNativeApp()
    {
        IsNativeApp = PlatformService.IsNative(platform.GetCurrPlatform());
        Changed();
        return Task.CompletedTask;
    }

    public bool HasIsNativeApp() => IsNativeApp.HasValue;

    public void UpdateIsPhoneOrDesktop()
    {
        var current = platform.GetCurrPlatform();
        IsPhone = current is PLATFORMS.ANDROID or PLATFORMS.IOS;
        Changed();
    }

    public void UpdateNativeDeviceType()
    {
        NativeDeviceType = platform.GetCurrPlatform() switch
        {
            PLATFORMS.ANDROID => NativeDevice.ANDROID_PHONE,
            PLATFORMS.IOS => NativeDevice.IOS_PHONE,
            PLATFORMS.Wasm => NativeDevice.Browser,
            _ => NativeDevice.UNKNOWN,
        };
        Changed();
    }

    public void UpdateIsCloudConnected(bool isConnected)
    {
        IsCloudConnected = isConnected;
        Changed();
    }

    public void HideModalNativeHeaderFooter(bool hide)
    {
        _ = _jsRuntime?.InvokeVoidAsync("pE_Web.hideNativeHeaderFooter", hide);
    }

    public async Task LoadStorageLocation()
    {
        var stored = await platformStorage.GetAsync(Catalog.LocalStorage?.storagelocation ?? "");
        StorageLocation = int.TryParse(stored?.out_value_str, out var value) && Enum.IsDefined(typeof(STORAGE_LOCATION), value)
            ? (STORAGE_LOCATION)value
            : STORAGE_LOCATION.none;
        Changed();
    }

    public void UpdateStorageLocation(STORAGE_LOCATION location)
    {
        StorageLocation = location;
        Changed();
    }

    public bool HasSelectedLanguage() => !string.IsNullOrEmpty(SelectedLanguage);

    public void UpdateSelectedLanguage(string language)
    {
        SelectedLanguage = language;
        AccessibilityConfig.SelectedLanguage = language;
        Changed();
    }

    public void UpdateLtrRtl(LTR_RTL ltrRtl)
    {
        LtrRtl = ltrRtl;
        Changed();
    }

    public Task LoadTranslations(bool force, string language)
    {
        language = AppLanguage(language);
        if (force || SelectedLanguage != language || _translations.Count == 0)
        {
            _translations = Data.Translations
                .Where(t => string.Equals(t.Language, language, StringComparison.OrdinalIgnoreCase))
                .GroupBy(t => t.Key)
                .ToDictionary(g => g.Key, g => g.Last().Value);
        }
        UpdateSelectedLanguage(language);
        // The root renders its routed page keyed by the language, so the page is built anew in it.
        eventAggregator.RoutesStateHasChanged();
        return Task.CompletedTask;
    }

    /// <summary>The app's language code for a code or a culture name: "de-DE" is "DE", "sr-Cyrl" is "SRC".</summary>
    private string AppLanguage(string language)
    {
        var parts = language.ToUpperInvariant().Split('-');
        string[] candidates = parts.Length > 1 ? [parts[0] + parts[1][0], parts[0]] : [];
        return candidates.FirstOrDefault(Catalog.Languages.ContainsKey) ?? language;
    }

    public bool HasUserAccount() => !string.IsNullOrEmpty(UserAccount);

    public void UpdateUserAccount(string account) { UserAccount = account; Changed(); }
    public void UpdateUnixTS(string unixTS) { UnixTS = unixTS; Changed(); }
    public void InitializeUnixTSUser(string unixTS) { UnixTS = unixTS; Changed(); }
    public void InitializeUnixTSDeviceId(string deviceId) => Changed();
    public void UpdateIdP(string idp) { IdP = idp; Changed(); }
    public void UpdateAlias(string alias) { Alias = alias; Changed(); }
    public void UpdateAliasImg(string aliasImg) { AliasImg = aliasImg; Changed(); }

    /// <summary>Set by the app initializer from the signed-in user.</summary>
    public void UpdateAuthentication(bool isAuthenticated, bool is2FAActivated)
    {
        IsAuthenticated = isAuthenticated;
        Is2FAActivated = is2FAActivated;
        Changed();
    }

    public void ResetUserCredential()
    {
        IsAuthenticated = false;
        Is2FAActivated = false;
        UserAccount = UnixTS = IdP = Alias = AliasImg = string.Empty;
        Changed();
    }

    public string GenerateUniqueId() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString() + Random.Shared.Next(100, 999);
}
