/*
 * Exercises the web sign-in against a shared TestHost through an HttpClient that neither follows
 * redirects nor keeps cookies, so each test reads the raw Location and Set-Cookie headers itself.
 * Post and Login build the form bodies the endpoints read, and Principal decrypts a returned auth
 * cookie with the host's own cookie options to inspect its claims. Enable2FA and CurrentCode share
 * one TOTP secret, so a code computed here matches what the host checks once a row has been
 * switched to 2FA. Component tests use their own AppTestContext and seed its CloudStore directly
 * instead of going through HTTP.
 */
using System.Security.Claims;
using BlazorCore.Services.AppState;
using BlazorCore.Services.Dam;
using BlazorCore.Services.ServerShared;
using Bunit;
using galteVio.Shared;
using galteVio.Shared.Pages.Common.Authentication;
using Jint;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Options;
using OtpNet;
using p11.UI;

namespace galteVio.Tests;

/// <summary>The web sign-in: the host's login, provider and logout endpoints, and the components around them.</summary>
public class SignInTests(TestHost host) : IClassFixture<TestHost>
{
    /// <summary>
    /// Base32 TOTP secret that Enable2FA writes into the row and CurrentCode computes from. Both
    /// must use the same value, or the valid-code cases stop verifying.
    /// </summary>
    private const string Secret = "JBFHX9CSUMMI2IFV";
    /// <summary>
    /// With AllowAutoRedirect off, the redirect response itself comes back, so its Location can be
    /// asserted. With HandleCookies off there is no cookie jar: every request is anonymous, and
    /// Set-Cookie stays visible on the response.
    /// </summary>
    private readonly HttpClient _client = host.CreateClient(new() { AllowAutoRedirect = false, HandleCookies = false });

    /// <summary>
    /// Sends a url-encoded form. With no pairs, as in the logout calls, the body is empty.
    /// </summary>
    private Task<HttpResponseMessage> Post(string path, params (string Key, string Value)[] form) =>
        _client.PostAsync(path, new FormUrlEncodedContent(form.Select(f => KeyValuePair.Create(f.Key, f.Value))));

    /// <summary>
    /// Always sends all six fields, using empty strings for unused ones. Register sets both
    /// register and termseula to "true", so a registration also accepts the terms in the same post.
    /// </summary>
    private Task<HttpResponseMessage> Login(string account, string password, bool register = false, string otp = "", string backup = "") =>
        Post("/api/login", ("account", account), ("password", password), ("register", register ? "true" : ""),
            ("termseula", register ? "true" : ""), ("otpuserdigitinput", otp), ("otpbackupcode", backup));

    /// <summary>The principal of the auth cookie a response sets, read as the host reads it.</summary>
    private ClaimsPrincipal Principal(HttpResponseMessage response)
    {
        // Keeps only the name=value part before the first ';' of each header and splits at the
        // first '=' only, because the protected value itself may contain '='. Single throws if the
        // auth cookie is missing or set twice.
        var cookie = response.Headers.GetValues("Set-Cookie").Select(c => c.Split(';')[0].Split('=', 2)).Single(c => c[0] == ".AspNetCore.Cookies");
        // Reads the named options of the cookie scheme, so TicketDataFormat unprotects with the
        // same setup the host used to write the cookie.
        var options = host.Services.GetRequiredService<IOptionsMonitor<CookieAuthenticationOptions>>().Get(CookieAuthenticationDefaults.AuthenticationScheme);
        // A cookie that cannot be read unprotects to null, and the null-forgiving access then
        // throws, failing the calling test.
        return options.TicketDataFormat.Unprotect(cookie[1])!.Principal;
    }

    /// <summary>Turns 2FA on for an account in a cloud store, as the 2FA setup leaves it.</summary>
    internal static void Enable2FA(CloudStore cloud, string account)
    {
        // Rows are matched on EmailHash holding the account string as posted. The backup code is
        // stored as a SHA-256 hash of "backup-" plus the account, so the plain backup code for
        // "otto" is "backup-otto".
        var row = cloud.Rows("AuthUsers").Single(r => r["EmailHash"] == account);
        (row["TwoFA"], row["OtpSecret"], row["OtpBackupCode"]) = ("1", Secret, SecurityHelp.ComputeSha256Hash("backup-" + account));
    }

    /// <summary>
    /// Uses OtpNet's defaults (six digits, 30-second step) for the current time, which match the
    /// codes the host accepts for this secret.
    /// </summary>
    internal static string CurrentCode() => new Totp(Base32Encoding.ToBytes(Secret)).ComputeTotp();

    [Fact]
    public async Task Register_then_login_signs_in_the_cookie_principal_that_the_app_reads()
    {
        // Registering also signs in and sets a cookie; its UnixTS claim is kept to compare with
        // the later login's.
        var registered = await Login("ann", "pw-ann", register: true);
        var signedIn = await Login("ann", "pw-ann");

        Assert.Equal("/", signedIn.Headers.Location?.OriginalString);
        var user = Principal(signedIn);
        // Matching UnixTS values show that the claim stays fixed for the account across sign-ins,
        // while IdP marks this sign-in path as "tpc".
        Assert.Equal(("ann", "tpc", Principal(registered).FindFirst("UnixTS")!.Value), (user.Identity!.Name!, user.FindFirst("IdP")!.Value, user.FindFirst("UnixTS")!.Value));
        // No stored column of any user row may hold the plain password.
        Assert.DoesNotContain(host.Services.GetRequiredService<CloudStore>().Rows("AuthUsers").SelectMany(r => r.Values), v => v == "pw-ann");
        // Logout answers with the auth cookie set to an empty value, which clears it in a browser.
        Assert.Contains(".AspNetCore.Cookies=;", (await Post("/api/logout")).Headers.GetValues("Set-Cookie").Single());

        await using var ctx = new AppTestContext();
        // The claims of the real cookie are handed to the component context, so Routes renders for
        // the same principal the host issued.
        ctx.Auth.SetAuthorized(user.Identity.Name!);
        ctx.Auth.SetClaims([.. user.Claims]);
        var routes = ctx.Render<Routes>();
        routes.WaitForAssertion(() => Assert.Contains("Successfully logged in!", routes.Markup));
        routes.WaitForAssertion(() => Assert.Equal("tpc", ctx.Services.GetRequiredService<IAppStateBase>().IdP));
    }

    [Fact]
    public async Task An_unknown_address_is_answered_with_the_app_so_that_its_router_sends_it_home()
    {
        var response = await _client.GetAsync("/NoSuchPage");

        // The status stays 404 while the body is still the app page with the Blazor script,
        // leaving the unknown path to the client router.
        Assert.Equal(System.Net.HttpStatusCode.NotFound, response.StatusCode);
        Assert.Contains("_framework/blazor.web.js", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task The_logout_script_ends_once_the_host_has_signed_out_then_goes_to_the_return_url()
    {
        HttpResponseMessage? logout = null;
        // TaskInterop lets script code await the .NET Task that fetch returns. The prelude gives
        // app.js a window global and a plain location object whose href it can set.
        var js = new Engine(o => o.ExperimentalFeatures = ExperimentalFeature.TaskInterop).Execute("var window = globalThis, location = {};");
        // Stands in for fetch: the URL is prefixed with "/" and posted to the host, and the
        // options argument is ignored. The response is captured for the assertions.
        js.SetValue("fetch", new Func<string, object, Task>(async (url, _) => logout = await Post("/" + url)));
        js.Execute(await _client.GetStringAsync("/_content/galteVio.Shared/js/app.js"));

        // The promise is unwrapped, so the assertions below run only after the script has
        // finished.
        await js.Evaluate("JaltetorModalJs.submitLogoutForm('/bye')").UnwrapIfPromiseAsync();

        // If fetch was never called, logout is null and the assertion fails.
        Assert.Contains(".AspNetCore.Cookies=;", logout?.Headers.GetValues("Set-Cookie").Single());
        Assert.Equal("/bye", js.Evaluate("location.href").AsString());
    }

    [Theory]
    [InlineData("bea", "wrong", false, "LOGIN_NO_ACCOUNT")]
    [InlineData("", "pw-bea", false, "LOGIN_MISSING_ACCOUNT_HASH_OR_PASSWORD_HASH")]
    [InlineData("bea", "pw-bea", true, "SQLITE_EXCEPTION_DATA_ALREADY_EXISTS")]
    public async Task Login_failures_go_to_the_error_page_with_their_code(string account, string password, bool register, string code)
    {
        // Registers bea in every case of the theory. Since the host is shared, only the first
        // registration succeeds, and this result is ignored on purpose.
        await Login("bea", "pw-bea", register: true);
        // A wrong password gets the same code as an unknown account, and registering an existing
        // account reports the store's duplicate error.
        var response = await Login(account, password, register);
        Assert.Equal("/AuthenticationError/" + code, response.Headers.Location?.OriginalString);
        // Failed logins must not set any cookie.
        Assert.False(response.Headers.Contains("Set-Cookie"));
    }

    [Theory]
    [InlineData("valid", "", "/", "1")]
    [InlineData("000000", "", "/AuthenticationError/LOGIN_2FA_FAILED", "1")]
    [InlineData("", "", "/AuthenticationError/LOGIN_2FA_MISSING", "1")]
    [InlineData("", "backup-", "/", "0")]
    [InlineData("", "wrong", "/AuthenticationError/LOGIN_2FA_DISABLED_FAILED", "1")]
    public async Task With_2FA_the_login_needs_the_current_code_or_the_backup_code(string otp, string backup, string location, string twoFAAfter)
    {
        // A fresh six-character name per case, because rows written to the shared host would
        // otherwise clash between cases.
        var account = "cid-" + Guid.NewGuid().ToString("N")[..6];
        await Login(account, "pw", register: true);
        var cloud = host.Services.GetRequiredService<CloudStore>();
        Enable2FA(cloud, account);

        // "valid" is replaced by the live code and "backup-" by this account's real backup code.
        // Every other value is posted as given.
        var response = await Login(account, "pw", otp: otp == "valid" ? CurrentCode() : otp, backup: backup == "backup-" ? backup + account : backup);

        Assert.Equal(location, response.Headers.Location?.OriginalString);
        // A successful backup-code login leaves TwoFA at "0", switching 2FA off. All other cases,
        // including a wrong backup code, keep it at "1".
        Assert.Equal(twoFAAfter, cloud.Rows("AuthUsers").Single(r => r["EmailHash"] == account)["TwoFA"]);
    }

    [Fact]
    public async Task The_login_dialog_asks_the_second_factor_then_posts_the_form()
    {
        await using var ctx = new AppTestContext();
        var cloud = ctx.Services.GetRequiredService<CloudStore>();
        // Writes the user row straight into the context's store with the Register command, without
        // the HTTP host.
        await cloud.Execute("Register>>AuthUsers", new Dictionary<string, string?> { ["@EmailHash"] = "otto", ["@PasswordHash"] = "pw", ["@Int__Registration"] = "1" });
        Enable2FA(cloud, "otto");
        var page = ctx.Render(b =>
        {
            b.OpenComponent<P11MessageBox>(0);
            b.CloseComponent();
            b.OpenComponent<AuthenticationLogin>(1);
            b.AddAttribute(2, "Visible", true);
            b.CloseComponent();
        });

        page.WaitForElement("#account").Input("otto");
        page.Find("#idPassword").Input("pw");
        // For a 2FA account, submitting opens six one-time-code inputs instead of posting at once.
        page.Find("#idLoginForm button").Click();
        var code = CurrentCode();
        page.WaitForAssertion(() => Assert.Equal(6, page.FindAll("input[autocomplete=one-time-code]").Count), TimeSpan.FromSeconds(5));
        Assert.Equal("otto", page.FindComponent<Shared.Pages.Common.Otp.Otp>().Instance.EmailHash);
        // Types one digit per input inside the renderer's dispatcher. The inputs are looked up
        // again for each digit so that no element from before a re-render is used.
        for (var i = 0; i < 6; i++) await page.InvokeAsync(() => page.FindAll("input[autocomplete=one-time-code]")[i].Input(code[i].ToString()));

        // After the sixth digit, the component hands the form to loginHelper.submitLoginForm
        // exactly once.
        page.WaitForAssertion(() => Assert.Single(ctx.JSInterop.Invocations["loginHelper.submitLoginForm"]), TimeSpan.FromSeconds(5));
        // The joined code lands in otpuserdigitinput, the same field that Login posts directly.
        Assert.Equal(code, page.Find("#otpuserdigitinput").GetAttribute("value"));
    }

    [Theory]
    [InlineData("LOGIN_NO_ACCOUNT", "User account and/or password not found.")]
    [InlineData("999", "An error has occurred. Description: 999")]
    public async Task The_error_page_shows_the_message_of_its_code(string code, string message)
    {
        await using var ctx = new AppTestContext();
        var page = ctx.Render(b =>
        {
            b.OpenComponent<P11MessageBox>(0);
            b.CloseComponent();
            b.OpenComponent<AuthenticationError>(1);
            b.AddAttribute(2, "ErrorCode", code);
            b.CloseComponent();
        });
        // A known code shows its own text, and an unknown one such as "999" falls back to a
        // generic message followed by the code.
        page.WaitForAssertion(() => Assert.Contains(message, page.Find(".modal-body").TextContent));
    }

    [Fact]
    public async Task The_cookie_list_masks_and_deletes_entries_and_logs_out_without_the_storage_location()
    {
        await using var ctx = new AppTestContext();
        // Values are preset before rendering, so the component lists them on its first load.
        foreach (var (key, value) in new[] { ("oauth_token", "token"), ("storagelocation", "2"), ("sqlitekey", "key"), ("language", "en") }) ctx.Storage[key] = value;
        var loggedOut = false;
        var page = ctx.Render(b =>
        {
            b.OpenComponent<P11MessageBox>(0);
            b.CloseComponent();
            b.OpenComponent<AuthenticationCookies>(1);
            b.AddAttribute(2, "OauthTokenEnableDeleteButton", true);
            b.AddAttribute(3, "OnLogout", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () => loggedOut = true));
            b.CloseComponent();
        });
        string[] Rows() => [.. page.FindAll("tbody td.text-break").Select(td => td.TextContent)];
        // Token and key values are shown only as asterisks, while the other entries show their
        // values.
        page.WaitForAssertion(() => Assert.Equal(["oauth_token : *****", "storagelocation : 2", "sqlitekey : ******", "language : en"], Rows()));

        // Deleting language takes effect at once, without a dialog.
        page.Find("button[aria-label='Delete cookie language']").Click();
        page.WaitForAssertion(() => Assert.DoesNotContain("language : en", Rows()));
        page.Find("button[aria-label='Delete cookie storagelocation']").Click();
        // Deleting storagelocation first asks in a dialog, and confirming it ends by invoking
        // OnLogout.
        page.WaitForElement(".modal-footer button").Click();

        page.WaitForAssertion(() => Assert.True(loggedOut));
        // Only the two deleted keys are gone. Order sorts the remaining keys so the comparison
        // does not depend on storage order.
        Assert.Equal(["oauth_token", "sqlitekey"], ctx.Storage.Keys.Order());
    }
}
