// Stand-in for BlazorCore's authentication service. The web path signs in through the host's cookie
// authentication (the state comes from the host's AuthenticationStateProvider); a native app keeps the
// token it was given in platform storage, and its sign-in state is the user of that token
// (NativeAuthenticationStateProvider). Commands go to the data stores through the DAM.
using System.Security.Claims;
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
        if (NativeAuthenticationStateProvider.Token(json) is not { } token)
            return new ScalarModel { out_err = "No token to sign in with" };
        await platformStorage.SetAsync(appState.Catalog.LocalStorage!.oauth_token, json);
        (authenticationStateProvider as NativeAuthenticationStateProvider)?.Changed();
        return new ScalarModel { out_value_str = token.UnixTS, out_value_bool = true };
    }

    public void Logout()
    {
        _ = platformStorage.RemoveAsync(appState.Catalog.LocalStorage!.oauth_token);
        _ = platformStorage.RemoveAsync(appState.Catalog.LocalStorage.idp);
        appState.ResetUserCredential();
        (authenticationStateProvider as NativeAuthenticationStateProvider)?.Changed();
    }

    public async Task<ScalarModel> ChangePassword(Dictionary<string, string> parameters, string password, string newPassword, string account) =>
        (await dam.Save(parameters!))!;

    public Task<AuthenticationState> GetAuthenticationStateAsync() => authenticationStateProvider.GetAuthenticationStateAsync();
}

/// <summary>
/// The sign-in state of a native app: the user of the token data that the sign-in stored in platform storage
/// (name = the account hash the app put in it, UnixTS, IdP = the provider the app stored under "idp" for an
/// external sign-in, else its own account "tpc"); signed out without it.
/// </summary>
public class NativeAuthenticationStateProvider(IPlatformStorageBase platformStorage, IAppStateBase appState) : AuthenticationStateProvider
{
    public override async Task<AuthenticationState> GetAuthenticationStateAsync()
    {
        var keys = appState.Catalog.LocalStorage ?? new LocalStorageModel();
        var json = (await platformStorage.GetAsync(keys.oauth_token)).out_value_str;
        if (Token(json) is not { } token) return new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity()));

        var idp = int.TryParse((await platformStorage.GetAsync(keys.idp)).out_value_str, out var number) ? (IdentityProvider)number : IdentityProvider.tpc;
        return new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity(
            [new(ClaimTypes.Name, token.Email), new("UnixTS", token.UnixTS), new("IdP", idp.ToString())], "native")));
    }

    /// <summary>The token data of a sign-in, null for text that holds none (no JSON, no web API token).</summary>
    public static ClientStorageModel? Token(string? json)
    {
        try { return string.IsNullOrEmpty(json) ? null : JsonSerializer.Deserialize<ClientStorageModel>(json) is { WebApiToken.Length: > 0 } token ? token : null; }
        catch (JsonException) { return null; }
    }

    /// <summary>Tells the components that the stored sign-in changed.</summary>
    public void Changed() => NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
}
