using System.Security.Claims;
using BlazorCore.Services.Dam;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;

namespace galteVio.Web;

/// <summary>
/// The host's sign-in endpoints: the login form that AuthenticationLogin posts (own accounts, checked by the
/// cloud store), and the external providers, each replaced by a plain stand-in page that asks which of its
/// users signs in. Both end in the cookie sign-in whose principal the components read; a failure goes to
/// the AuthenticationError page with its MSG_CODES name.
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

        const string provider = "/login/{idp:regex(^(microsoft|google|apple)$)}";
        app.MapGet(provider, (string idp) => Results.Content($"""
            <!DOCTYPE html><html><head><title>{idp} sign-in (stand-in)</title></head><body style="font-family:sans-serif;margin:3rem">
            <h1>Sign in with {idp}</h1><p>Stand-in for the provider's sign-in page: which {idp} user signs in?</p>
            <form method="post"><label>User <input name="user" required autofocus></label> <button type="submit">Sign in</button></form>
            <p><a href="/">Cancel</a></p></body></html>
            """, "text/html"));
        app.MapPost(provider, async (HttpContext context, CloudStore cloud, string idp) =>
        {
            var user = (await context.Request.ReadFormAsync())["user"].ToString().Trim();
            var result = await cloud.Execute("SignInExternal>>AuthUsers", new Dictionary<string, string?> { ["@IdP"] = idp, ["@IdPUser"] = user });
            return await SignInAsync(context, result, user);
        }).DisableAntiforgery();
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
