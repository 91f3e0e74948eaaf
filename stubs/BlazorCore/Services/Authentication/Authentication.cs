// Stand-in for BlazorCore's authentication service. The web path signs in through the host's cookie
// authentication (the state comes from the host's AuthenticationStateProvider); a native app keeps the
// token it was given in platform storage. Commands go to the data stores through the DAM.
using System.Text.Json;
using BlazorCore.Services.AppState;
using BlazorCore.Services.Dam;
using BlazorCore.Services.Platform;
using BlazorCore.Services.SqlClient;
using Microsoft.AspNetCore.Components.Authorization;

namespace BlazorCore.Services.Authentication;

public interface IAuthenticationBase
{
    Task<ScalarModel> Login(string json);
    void Logout();
    Task<ScalarModel> ChangePassword(Dictionary<string, string> parameters, string password, string newPassword, string account);
    Task<AuthenticationState> GetAuthenticationStateAsync();
}

public class AuthenticationService(AuthenticationStateProvider authenticationStateProvider, IDamBase dam,
    IAppStateBase appState, IPlatformStorageBase platformStorage) : IAuthenticationBase
{
    public async Task<ScalarModel> Login(string json)
    {
        var token = JsonSerializer.Deserialize<ClientStorageModel>(json);
        if (token is null || string.IsNullOrEmpty(token.WebApiToken))
            return new ScalarModel { out_err = "No token to sign in with" };
        await platformStorage.SetAsync(appState.Catalog.LocalStorage!.oauth_token, json);
        return new ScalarModel { out_value_str = token.UnixTS, out_value_bool = true };
    }

    public void Logout()
    {
        _ = platformStorage.RemoveAsync(appState.Catalog.LocalStorage!.oauth_token);
        appState.ResetUserCredential();
    }

    public async Task<ScalarModel> ChangePassword(Dictionary<string, string> parameters, string password, string newPassword, string account) =>
        await dam.Save(parameters!) ?? new ScalarModel { out_err = "No answer" };

    public Task<AuthenticationState> GetAuthenticationStateAsync() => authenticationStateProvider.GetAuthenticationStateAsync();
}
