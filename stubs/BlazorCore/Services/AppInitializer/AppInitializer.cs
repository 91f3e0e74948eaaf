// Stand-in for BlazorCore's app initializer: restores the language, the mono mode and the signed-in user (on a native platform
// the user of the token kept in platform storage, see NativeAuthenticationStateProvider; with the alias and
// picture of the cloud profile) when the app starts, loads the user's saved settings (AppParameter rows of scope
// "set") at the start and again after they are saved. A native app's stored cloud token must be one the sign-in
// stored (token data with the web API token of its user's row in the store of the storage location); another one
// fails the start ("cloud token is invalid").
using System.Reflection;
using System.Text.Json;
using BlazorCore.Models;
using BlazorCore.Services.AppState;
using BlazorCore.Services.Authentication;
using BlazorCore.Services.Dam;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.Platform;
using BlazorCore.Services.SqlClient;
using p11.UI.Services;

namespace BlazorCore.Services.AppInitializer;

public interface IAppInitializerBase
{
    Task<bool> AppInitializeAsync(Assembly assembly, bool loadLanguage, bool loadUser, bool loadSettings, bool checkToken);
    Task InitializeAfterSavingAsync();
}

public class AppInitializer(AppState.AppState appState, IGlobalStateBase globalState, IPlatformStorageBase platformStorage,
    IAuthenticationBase authentication, IDamBase dam, CloudStore cloud, IThemeService theme) : IAppInitializerBase
{
    public async Task<bool> AppInitializeAsync(Assembly assembly, bool loadLanguage, bool loadUser, bool loadSettings, bool checkToken)
    {
        var keys = appState.Catalog.LocalStorage!;
        if (loadLanguage)
        {
            var language = (await platformStorage.GetAsync(keys.language)).out_value_str;
            await appState.LoadTranslations(true, string.IsNullOrEmpty(language) ? globalState.ConfigGeneral.DefaultLanguage : language);
            var ltrRtl = (await platformStorage.GetAsync(keys.ltrrtl)).out_value_str;
            appState.UpdateLtrRtl(Enum.TryParse<LTR_RTL>(ltrRtl, out var direction) ? direction : LTR_RTL.LTR);
            // Mono mode as the accessibility page saved it, greying the page as its switch does.
            appState.AccessibilityConfig.IsActivatedMonochrome = (await platformStorage.GetAsync(keys.thememode)).out_value_str == THEMEMODE.Mono.ToString();
            if (appState.AccessibilityConfig.IsActivatedMonochrome) theme.SetScopedVariables("html", new() { ["filter"] = "grayscale(1)" });
        }
        if (loadUser)
        {
            var user = (await authentication.GetAuthenticationStateAsync()).User;
            if (user.Identity?.IsAuthenticated == true)
            {
                appState.UpdateUserAccount(user.Identity.Name ?? string.Empty);
                appState.InitializeUnixTSUser(user.FindFirst("UnixTS")?.Value ?? string.Empty);
                appState.UpdateIdP(user.FindFirst("IdP")?.Value ?? string.Empty);
                var profile = (await cloud.Execute("Select>>AuthUsersExtend", new Dictionary<string, string?> { ["@AuthUsers_UnixTS"] = appState.UnixTS })).Rows.FirstOrDefault();
                appState.UpdateAlias(profile?.GetValueOrDefault("DisplayName") ?? string.Empty);
                appState.UpdateAliasImg(profile?.GetValueOrDefault("imgJpegThumbnail") ?? string.Empty);
                appState.UpdateAuthentication(true, user.FindFirst("2FA")?.Value == "1");
            }
        }
        if (checkToken && appState.IsNativeApp == true)
        {
            var token = (await platformStorage.GetAsync(keys.oauth_token)).out_value_str;
            if (!string.IsNullOrEmpty(token) && (NativeAuthenticationStateProvider.Token(token) is not { } stored || (await dam.GetTokenTPC(new()
                { ["@Case_"] = "SelectByUnixTS>>AuthUsers", ["@UnixTS"] = stored.UnixTS })).WebApiToken != stored.WebApiToken)) return false;
        }
        if (loadSettings) await LoadSettings();
        return true;
    }

    public Task InitializeAfterSavingAsync() => LoadSettings();

    private async Task LoadSettings()
    {
        if (string.IsNullOrEmpty(appState.UnixTS)) return;
        // Where the settings editor saved them: the local store in LOCAL mode, otherwise the cloud.
        var saved = await dam.ReadData<AppParameterModel>(new()
        {
            ["@Case_"] = "Select>>AppParameter", ["@AuthUsers_UnixTS"] = appState.UnixTS, ["@Scope"] = "set",
            [appState.StorageLocation == STORAGE_LOCATION.LOCAL ? "cmd_no_cloud" : "cmd_no_local"] = "",
        });
        foreach (var row in saved?.out_list ?? [])
        {
            if (appState.SettingsMeta.FirstOrDefault(s => s.ParaName == row.ParameterName) is not { } setting) continue;
            if (setting.ParaType is SETTINGS_TYPE.TOGGLE or SETTINGS_TYPE.CHECKBOX) setting.ValBool = row.ParameterValue == "1";
            else setting.ValStr = row.ParameterValue;
            setting.ResetChanged();
        }
    }
}
