// Stand-in for BlazorCore's app initializer: restores the language and the signed-in user when the app
// starts, loads the user's saved settings (AppParameter rows of scope "set") at the start and again after
// they are saved.
using System.Reflection;
using BlazorCore.Models;
using BlazorCore.Services.AppState;
using BlazorCore.Services.Authentication;
using BlazorCore.Services.Dam;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.Platform;

namespace BlazorCore.Services.AppInitializer;

public interface IAppInitializerBase
{
    Task<bool> AppInitializeAsync(Assembly assembly, bool loadLanguage, bool loadUser, bool loadSettings, bool checkToken);
    Task InitializeAfterSavingAsync();
}

public class AppInitializer(AppState.AppState appState, IGlobalStateBase globalState, IPlatformStorageBase platformStorage,
    IAuthenticationBase authentication, IDamBase dam) : IAppInitializerBase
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
        }
        if (loadUser)
        {
            var user = (await authentication.GetAuthenticationStateAsync()).User;
            if (user.Identity?.IsAuthenticated == true)
            {
                appState.UpdateUserAccount(user.Identity.Name ?? string.Empty);
                appState.InitializeUnixTSUser(user.FindFirst("UnixTS")?.Value ?? string.Empty);
                appState.UpdateIdP(user.FindFirst("IdP")?.Value ?? string.Empty);
                appState.UpdateAlias(user.FindFirst("Alias")?.Value ?? string.Empty);
                appState.UpdateAuthentication(true, user.FindFirst("2FA")?.Value == "1");
            }
        }
        if (loadSettings) await LoadSettings();
        return true;
    }

    public Task InitializeAfterSavingAsync() => LoadSettings();

    private async Task LoadSettings()
    {
        if (string.IsNullOrEmpty(appState.UnixTS)) return;
        var saved = await dam.ReadData<AppParameterModel>(new()
        {
            ["@Case_"] = "SelectSettings>>AppParameter", ["@AuthUsers_UnixTS"] = appState.UnixTS, ["@Scope"] = "set",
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
