/*
 * Checks the signed-in account panel by rendering its components in a fresh AppTestContext per
 * test and driving them with bUnit inputs and clicks. Each test first signs a user in: it
 * registers the user through the cloud store's "Register>>AuthUsers" command and copies the
 * account into the app state. It then checks the markup, the queued toasts, the recorded JS
 * invocations and the store's rows. Tests that need a confirmation render P11MessageBox beside the
 * component, so its dialogs show up in the same markup. Routing tests boot the whole app with
 * StartupTests.Boot and follow NavigationManager.Uri.
 */
using BlazorCore.Services.AppState;
using BlazorCore.Services.Dam;
using BlazorCore.Services.Otp;
using Bunit;
using galteVio.Shared.Pages.Common.Authentication;
using galteVio.Shared.Pages.Common.Otp;
using OtpNet;
using p11.UI;
using p11.UI.Services;

namespace galteVio.Tests;

/// <summary>The account panel of a signed-in user: its sections, alias and picture, password, 2FA setup, deletions.</summary>
public class AccountPanelTests
{
    /// <summary>An account in the context's cloud store, signed in as the app state holds it.</summary>
    private static async Task<string> SignIn(AppTestContext ctx, string account, string idp = "tpc")
    {
        var cloud = ctx.Services.GetRequiredService<CloudStore>();
        // The register command's Value is used as the user's id and handed to
        // InitializeUnixTSUser, so rows saved later with AuthUsers_UnixTS point at this user. The
        // stored password is "pw-" plus the account, which is why the password cases pass "pw-lea"
        // as the right old password.
        var id = (await cloud.Execute("Register>>AuthUsers", new Dictionary<string, string?>
            { ["@EmailHash"] = account, ["@PasswordHash"] = "pw-" + account, ["@Int__Registration"] = "1", ["@IdP"] = idp })).Value!;
        var appState = ctx.Services.GetRequiredService<IAppStateBase>();
        appState.UpdateUserAccount(account);
        appState.InitializeUnixTSUser(id);
        appState.UpdateIdP(idp);
        appState.UpdateStorageLocation(STORAGE_LOCATION.CLOUD);
        return id;
    }

    /// <summary>
    /// Renders the message box host first and the component second in one fragment, so dialogs the
    /// component opens appear in the returned markup, where tests can find and click their buttons.
    /// </summary>
    private static IRenderedComponent<Microsoft.AspNetCore.Components.IComponent> RenderWithMessageBox<T>(AppTestContext ctx) where T : Microsoft.AspNetCore.Components.IComponent =>
        ctx.Render(b =>
        {
            b.OpenComponent<P11MessageBox>(0);
            b.CloseComponent();
            b.OpenComponent<T>(1);
            b.CloseComponent();
        });

    /// <summary>
    /// A "tpc" account must show both "Change Password" and "2FA-Setup", and a "google" account
    /// neither; "User info" must appear in both cases.
    /// </summary>
    [Theory]
    [InlineData("tpc", true)]
    [InlineData("google", false)]
    public async Task The_form_shows_password_and_2FA_only_for_an_own_account(string idp, bool shown)
    {
        await using var ctx = new AppTestContext();
        await SignIn(ctx, "ida", idp);

        var form = ctx.Render<AuthenticationForm>();

        Assert.Equal(shown, form.Markup.Contains("Change Password"));
        Assert.Equal(shown, form.Markup.Contains("2FA-Setup"));
        Assert.Contains("User info", form.Markup);
    }

    [Fact]
    public async Task Alias_and_picture_are_saved_for_the_user_and_an_alias_is_one_users_only()
    {
        await using var ctx = new AppTestContext();
        var cloud = ctx.Services.GetRequiredService<CloudStore>();
        var appState = ctx.Services.GetRequiredService<IAppStateBase>();
        await SignIn(ctx, "jo");
        var extend = ctx.Render<AuthenticationExtend>();
        // Sets the picture by raising the Media child's ThumbnailDataUrlChanged callback inside
        // the renderer's dispatcher. The text is expected back unchanged in AliasImg and in
        // imgJpegThumbnail.
        await extend.InvokeAsync(() => extend.FindComponent<galteVio.Shared.Pages.Common.Media.Media>().Instance.ThumbnailDataUrlChanged.InvokeAsync("/9j/4AAQ"));
        // The selector skips the Media component's file input and reaches the alias text box.
        extend.Find("input:not([type=file])").Input("Jojo");
        extend.FindAll("button").Single(b => b.TextContent.Contains("Save")).Click();

        extend.WaitForAssertion(() => Assert.Equal(("Jojo", "/9j/4AAQ"), (appState.Alias, appState.AliasImg)));
        var row = Assert.Single(cloud.Rows("AuthUsersExtend"));
        Assert.Equal(("Jojo", "/9j/4AAQ", appState.UnixTS), (row["DisplayName"], row["imgJpegThumbnail"], row["AuthUsers_UnixTS"]));

        // Signing in as "kim" in the same context replaces the app-state user, while jo's row
        // stays in the store. The test expects "jojo" to be refused as a duplicate of "Jojo": an
        // "already in use" toast, a cleared input and no second row. So it expects the check to
        // ignore letter case.
        await SignIn(ctx, "kim");
        var other = ctx.Render<AuthenticationExtend>();
        other.Find("input:not([type=file])").Input("jojo");
        other.FindAll("button").Single(b => b.TextContent.Contains("Save")).Click();

        other.WaitForAssertion(() => Assert.Contains(ctx.Services.GetRequiredService<IToastService>().Toasts, t => t.Message.Contains("already in use")));
        // A missing value attribute counts as empty here.
        other.WaitForAssertion(() => Assert.Equal("", other.Find("input:not([type=file])").GetAttribute("value") ?? ""));
        Assert.Single(cloud.Rows("AuthUsersExtend"));

        other.Find("input:not([type=file])").Input("Kim");
        other.FindAll("button").Single(b => b.TextContent.Contains("Save")).Click();
        other.WaitForAssertion(() => Assert.Equal(2, cloud.Rows("AuthUsersExtend").Count));
        // Delete must remove only kim's row, leaving jo's "Jojo" row as the single one.
        other.FindAll("button").Single(b => b.TextContent.Trim() == "Delete").Click();
        other.WaitForAssertion(() => Assert.Equal("Jojo", Assert.Single(cloud.Rows("AuthUsersExtend"))["DisplayName"]));
    }

    /// <summary>
    /// Each case's message must show up either in a toast or in the page markup, since the two are
    /// joined before the check. validAfter is the password that must still match afterwards: only
    /// the success case changes it, to "new".
    /// </summary>
    [Theory]
    [InlineData("tpc", "pw-lea", "new", "other", "New passwords do not match.", "pw-lea")]
    [InlineData("tpc", "pw-lea", "", "", "Please fill in all fields.", "pw-lea")]
    [InlineData("tpc", "wrong", "new", "new", "Password change failed.", "pw-lea")]
    [InlineData("google", "pw-lea", "new", "new", "external ID provider", "pw-lea")]
    [InlineData("tpc", "pw-lea", "new", "new", "changed successfully", "new")]
    public async Task A_password_change_needs_both_new_ones_equal_and_the_right_old_one(string idp, string old, string @new, string repeat, string message, string validAfter)
    {
        await using var ctx = new AppTestContext();
        var cloud = ctx.Services.GetRequiredService<CloudStore>();
        await SignIn(ctx, "lea", idp);
        var page = RenderWithMessageBox<AuthenticationChangePassword>(ctx);
        // The first button opens the change form. Zip pairs the inputs in order with account, old,
        // new and repeat, and any input past the fourth is left untouched.
        page.Find("button").Click();

        var inputs = page.FindAll("input");
        foreach (var (input, value) in inputs.Zip(["lea", old, @new, repeat])) input.Input(value);
        page.FindAll("button").Single(b => b.TextContent == "Save").Click();

        var toasts = ctx.Services.GetRequiredService<IToastService>();
        page.WaitForAssertion(() => Assert.Contains(message, string.Join(" ", toasts.Toasts.Select(t => t.Message).Append(page.Markup))));
        // Only a successful change may call the logout script; every failing case must not.
        Assert.Equal(message == "changed successfully", ctx.JSInterop.Invocations.Any(i => i.Identifier == "JaltetorModalJs.submitLogoutForm"));
        // The stored hash is checked only for "tpc", because the "google" case expects the change
        // to be refused before any store write.
        if (idp == "tpc") Assert.True(StoreCommands.PasswordMatches(cloud.Rows("AuthUsers").Single(), validAfter));
    }

    [Fact]
    public async Task The_panels_2FA_Setup_opens_the_setup_page_through_its_host_and_Close_returns_to_the_panel()
    {
        await using var ctx = new AppTestContext();
        var routes = StartupTests.Boot(ctx);
        await SignIn(ctx, "uma");
        var nav = ctx.Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>();
        nav.NavigateTo("/AuthenticationForm");

        routes.WaitForAssertion(() => routes.FindAll("button").Single(b => b.TextContent == "2FA-Setup").Click());
        var setup = routes.WaitForComponent<OtpSetup>();
        Assert.Equal("http://localhost/OtpSetup", nav.Uri);
        setup.FindAll("button").Single(b => b.TextContent.Trim() == "Close").Click();
        routes.WaitForAssertion(() => Assert.Equal("http://localhost/AuthenticationForm", nav.Uri));
    }

    [Fact]
    public async Task The_cookie_lists_Close_leaves_the_panel_for_home_while_No_on_its_confirmation_brings_the_panel_back()
    {
        await using var ctx = new AppTestContext();
        var routes = StartupTests.Boot(ctx);
        await SignIn(ctx, "ivy");
        var nav = ctx.Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>();
        nav.NavigateTo("/AuthenticationForm");

        routes.WaitForAssertion(() => routes.FindAll("button").Single(b => b.TextContent.Trim() == "Delete all cookies").Click());
        routes.WaitForAssertion(() => routes.FindAll(".modal button").Single(b => b.TextContent.Trim() == "No").Click());
        // The fixed wait lets timed UI work finish. The checks below then see the settled panel:
        // its "Delete all cookies" button must not sit inside a hidden div, and the URI must still
        // be the panel's.
        await Task.Delay(700);
        Assert.DoesNotContain(routes.FindAll("div[hidden] button"), b => b.TextContent.Trim() == "Delete all cookies");
        Assert.Equal("http://localhost/AuthenticationForm", nav.Uri);

        // First rather than Single is used because more than one Close button may be rendered;
        // this Close must leave for the home route.
        routes.FindAll("button").First(b => b.TextContent.Trim() == "Close").Click();
        routes.WaitForAssertion(() => Assert.Equal("http://localhost/", nav.Uri));
    }

    [Fact]
    public async Task The_2FA_setup_shows_a_QR_code_whose_secret_passes_the_next_sign_in()
    {
        await using var ctx = new AppTestContext();
        var cloud = ctx.Services.GetRequiredService<CloudStore>();
        await SignIn(ctx, "max");

        var setup = ctx.Render<OtpSetup>();
        // Waits up to five seconds for the QR code's SVG path. The first input's value is taken as
        // the otpauth URI that Copy URI must write to the clipboard.
        setup.WaitForElement("svg path", TimeSpan.FromSeconds(5));
        var uri = setup.FindAll("input")[0].GetAttribute("value")!;
        setup.Find("button[aria-label='Copy URI']").Click();

        setup.WaitForAssertion(() => Assert.Equal(uri, ctx.JSInterop.Invocations.Single(i => i.Identifier == "navigator.clipboard.writeText").Arguments[0]));
        Assert.True(await ctx.Services.GetRequiredService<IOtpBase>().CheckServerLoginState(new() { Account = "max" }));
        // Reads the secret from the URI's query and computes the current TOTP code from it with
        // OtpNet. A registration call carrying that code under "tmp_userinputiode" must then
        // return no Error.
        var secret = System.Web.HttpUtility.ParseQueryString(new Uri(uri).Query)["secret"]!;
        Assert.Null((await cloud.Execute("Register>>AuthUsers", new Dictionary<string, string?>
            { ["@EmailHash"] = "max", ["@PasswordHash"] = "pw-max", ["tmp_userinputiode"] = new Totp(Base32Encoding.ToBytes(secret)).ComputeTotp() })).Error);
    }

    /// <summary>
    /// Both buttons must remove the AuthUsersExtend row and log out. "Delete cloud data" keeps the
    /// AuthUsers row (1 left), while "Delete cloud/local account" removes it too (0 left).
    /// </summary>
    [Theory]
    [InlineData("Delete cloud data", 1)]
    [InlineData("Delete cloud/local account", 0)]
    public async Task The_GDPR_buttons_delete_the_users_data_or_account_after_Yes_and_log_out(string button, int accountsLeft)
    {
        await using var ctx = new AppTestContext();
        var cloud = ctx.Services.GetRequiredService<CloudStore>();
        var id = await SignIn(ctx, "ned");
        // Saves a display-name row for the user first, so the deletion has an AuthUsersExtend row
        // to remove.
        await cloud.Execute("Save>>AuthUsersExtend", new Dictionary<string, string?> { ["@UnixTS"] = "1", ["@AuthUsers_UnixTS"] = id, ["@DisplayName"] = "Ned" });
        var page = RenderWithMessageBox<AuthenticationForm>(ctx);

        page.FindAll("button").Single(b => b.TextContent == button).Click();
        // WaitForElement returns the first footer button, which the test takes as Yes.
        page.WaitForElement(".modal-footer button").Click();

        page.WaitForAssertion(() => Assert.Contains(ctx.JSInterop.Invocations, i => i.Identifier == "JaltetorModalJs.submitLogoutForm"));
        Assert.Empty(cloud.Rows("AuthUsersExtend"));
        Assert.Equal(accountsLeft, cloud.Rows("AuthUsers").Count);
    }
}
