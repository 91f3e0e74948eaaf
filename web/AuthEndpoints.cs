using System.Net;
using System.Security.Claims;
using System.Text;
using BlazorCore.Services.Dam;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.SignalR;

namespace galteVio.Web;

/// <summary>
/// The host's sign-in endpoints: the login form that AuthenticationLogin posts (own accounts, checked by the
/// cloud store), and the external providers, each replaced by a plain stand-in page that asks which of its
/// users signs in. Both end in the cookie sign-in whose principal the components read; a failure goes to
/// the AuthenticationError page with its MSG_CODES name. A native app signs in with a provider in the system
/// browser (/auth/external), and receives the ticket through the auth hub or its poll.
/// </summary>
public static class AuthEndpoints
{
    public static void MapAuthEndpoints(this WebApplication app)
    {
        // A plain HTML form post from the interactive page: it carries no antiforgery token.
        app.MapPost("/api/login", async (HttpContext context, CloudStore cloud) =>
        {
            var form = await context.Request.ReadFormAsync();
            var result = await cloud.Execute("Register>>AuthUsers", new Dictionary<string, string?>
            {
                ["@EmailHash"] = form["account"], ["@PasswordHash"] = form["password"],
                ["@Int__Registration"] = form["register"] == "true" ? "1" : "0",
                ["@TermsAccepted"] = form["termseula"] == "true" ? "1" : "0", ["@IdP"] = "tpc",
                ["@OtpBackupCode"] = form["otpbackupcode"], ["tmp_userinputiode"] = form["otpuserdigitinput"],
            });
            return await SignInAsync(context, result, form["account"].ToString());
        }).DisableAntiforgery();

        const string providerRoute = "/login/{idp:regex(^(microsoft|google|apple)$)}";
        app.MapGet(providerRoute, (string idp) => ProviderPage(idp, ""));
        app.MapPost(providerRoute, async (HttpContext context, CloudStore cloud, string idp) =>
        {
            var user = (await context.Request.ReadFormAsync())["user"].ToString().Trim();
            var result = await cloud.Execute("SignInExternal>>AuthUsers", new Dictionary<string, string?> { ["@IdP"] = idp, ["@IdPUser"] = user });
            return await SignInAsync(context, result, user);
        }).DisableAntiforgery();

        // A native app's sign-in in the system browser: state is Base64 of "{idiom}|{provider}|{polling id}".
        // The provider's page is the same stand-in; the ticket then goes to the app through the auth hub
        // (to the group of its polling id) and stays on the user's row for the app's poll.
        app.MapGet("/auth/external", (string? state) => ExternalState(state) is { } s
            ? ProviderPage(s.Idp, $"<input type=\"hidden\" name=\"state\" value=\"{WebUtility.HtmlEncode(state)}\">")
            : Results.BadRequest("Unknown sign-in state"));
        app.MapPost("/auth/external", async (HttpContext context, CloudStore cloud, IHubContext<AuthHub> hub) =>
        {
            var form = await context.Request.ReadFormAsync();
            if (ExternalState(form["state"]) is not { } s) return Results.BadRequest("Unknown sign-in state");
            var result = await cloud.Execute("SignInExternal>>AuthUsers", new Dictionary<string, string?>
            {
                ["@IdP"] = s.Idp, ["@IdPUser"] = form["user"].ToString().Trim(), ["@IdPClientIdent"] = s.PollingId,
            });
            if (result.Error is not null) return Results.Content($"<p>Sign-in failed: {result.Error}</p>", "text/html");
            var user = result.Rows[0];
            await hub.Clients.Group(s.PollingId).SendAsync("ReceiveAuthTicket", new Tpc.Dtos.Tpc.AuthTicketDto { WebApiToken = user["WebApiToken"]!, UnixTS = user["UnixTS"]! });
            return Results.Content($"<!DOCTYPE html><html><body style=\"font-family:sans-serif;margin:3rem\"><h1>Signed in with {s.Idp}</h1><p>You can return to the app.</p></body></html>", "text/html");
        }).DisableAntiforgery();
    }

    private static IResult ProviderPage(string idp, string fields) => Results.Content($"""
        <!DOCTYPE html><html><head><title>{idp} sign-in (stand-in)</title></head><body style="font-family:sans-serif;margin:3rem">
        <h1>Sign in with {idp}</h1><p>Stand-in for the provider's sign-in page: which {idp} user signs in?</p>
        <form method="post">{fields}<label>User <input name="user" required autofocus></label> <button type="submit">Sign in</button></form>
        <p><a href="/">Cancel</a></p></body></html>
        """, "text/html");

    private static (string Idp, string PollingId)? ExternalState(string? state)
    {
        try
        {
            var parts = Encoding.UTF8.GetString(Convert.FromBase64String(state ?? "")).Split('|');
            return parts.Length == 3 && parts[1] is "microsoft" or "google" or "apple" && parts[2].Length > 0 ? (parts[1], parts[2]) : null;
        }
        catch (FormatException)
        {
            return null;
        }
    }

    private static async Task<IResult> SignInAsync(HttpContext context, StoreResult result, string name)
    {
        if (result.Error is not null) return Results.LocalRedirect("/AuthenticationError/" + Uri.EscapeDataString(result.Error));
        var user = result.Rows[0];
        var identity = new ClaimsIdentity(
        [
            new(ClaimTypes.Name, name), new("UnixTS", user["UnixTS"]!), new("IdP", user["IdP"]!), new("2FA", user["TwoFA"] ?? "0"),
        ], CookieAuthenticationDefaults.AuthenticationScheme);
        await context.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme, new ClaimsPrincipal(identity));
        return Results.LocalRedirect("/");
    }
}
