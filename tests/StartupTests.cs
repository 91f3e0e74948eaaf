/*
 * Tests the app's start by rendering Routes in an AppTestContext whose storage, auth and script
 * calls are preset before the render, so the start reads them. Boot renders and waits until app
 * state reports READY; it is internal static so other test classes can reuse it. The tests check
 * what the start restores or asks for: language and theme, the terms prompt for a signed-in user,
 * a bad native token, the footer, and the native back button. Where a step writes storage or calls
 * a script without a following render, the test polls with short delays instead of
 * WaitForAssertion, which only retries on renders.
 */
using BlazorCore.Services.AppState;
using BlazorCore.Services.Dam;
using Bunit;
using galteVio.Shared;
using galteVio.Shared.Layout;
using p11.UI.Services;

namespace galteVio.Tests;

public class StartupTests
{
    /// <summary>
    /// WaitForAssertion re-checks after each render, so this relies on reaching READY being
    /// followed by a render.
    /// </summary>
    internal static IRenderedComponent<Routes> Boot(AppTestContext ctx)
    {
        var routes = ctx.Render<Routes>();
        routes.WaitForAssertion(() => Assert.Equal(APP_LOADING_STATUS.READY, ctx.Services.GetRequiredService<IAppStateBase>().AppLoadingStatus));
        return routes;
    }

    [Fact]
    public async Task Routes_shows_the_landing_spinner_then_the_home_page()
    {
        await using var ctx = new AppTestContext();
        var routes = ctx.Render<Routes>();
        // The first synchronous render shows the landing header and spinner before loading
        // completes.
        Assert.Equal("galteVio", routes.Find(".tpc-landing-container h1").TextContent);
        Assert.NotNull(routes.Find(".tpc-landing-container .spinner-border"));

        routes.WaitForAssertion(() => Assert.Equal("Blazor-Cross Host", routes.Find("h1").TextContent));
    }

    [Fact]
    public async Task A_start_restores_the_stored_language_and_font_settings()
    {
        await using var ctx = new AppTestContext();
        ctx.Storage["language"] = "DE";
        // The Scale of 1.2 is expected back as font-size:120%.
        ctx.Storage["fontsize"] = "{\"Scale\":1.2}";
        ctx.Storage["fontfamily"] = "Georgia";
        // Mono is expected to become a grayscale filter and the monochrome accessibility flag.
        ctx.Storage["thememode"] = "Mono";
        var routes = Boot(ctx);

        // German text confirms that the stored DE language was applied, and no dialog may be open
        // at start.
        routes.WaitForAssertion(() => Assert.Contains("Nicht angemeldet!", routes.Markup));
        Assert.Empty(routes.FindAll(".modal"));
        var css = ctx.Services.GetRequiredService<IThemeService>().BuildCss();
        Assert.Contains("font-size:120%", css);
        Assert.Contains("font-family:Georgia", css);
        Assert.Contains("filter:grayscale(1)", css);
        Assert.True(ctx.Services.GetRequiredService<IAppStateBase>().AccessibilityConfig.IsActivatedMonochrome);
    }

    [Theory]
    [InlineData("Accept", "1")]
    [InlineData("Reject", "0")]
    public async Task A_signed_in_user_who_has_not_accepted_the_terms_accepts_them_at_start_or_is_signed_out(string button, string stored)
    {
        await using var ctx = new AppTestContext();
        var cloud = ctx.Services.GetRequiredService<CloudStore>();
        // Execute returns the new row's id, which the UnixTS claim uses to tie the signed-in user
        // to that row.
        var id = (await cloud.Execute("Register>>AuthUsers", new Dictionary<string, string?> { ["@EmailHash"] = "eva", ["@PasswordHash"] = "pw", ["@Int__Registration"] = "1" })).Value!;
        ctx.Auth.SetAuthorized("eva");
        ctx.Auth.SetClaims(new System.Security.Claims.Claim("UnixTS", id));
        // No hub is served here: the cloud turns connected while the start waits on its last script call, before the terms check.
        var rtl = ctx.JSInterop.SetupVoid("pE_Web.setRtl", _ => true);
        var routes = ctx.Render<Routes>();
        // Waits up to 500 × 20 ms, 10 seconds, for the start to reach the setRtl call.
        for (var i = 0; i < 500 && rtl.Invocations.Count == 0; i++) await Task.Delay(20);
        ctx.Services.GetRequiredService<IAppStateBase>().UpdateIsCloudConnected(true);
        // Releasing the call lets the start continue to the terms check with the cloud now
        // connected.
        rtl.SetVoidResult();

        // Clicks inside the wait because the terms dialog appears only after later renders.
        routes.WaitForAssertion(() => routes.FindAll(".modal button").Single(b => b.TextContent.Trim() == button).Click());
        if (button == "Reject")
        {
            routes.WaitForAssertion(() => Assert.Equal("Terms/Conditions/EULA rejected", routes.Find(".modal-title").TextContent));
            routes.Find(".modal-footer button").Click();
            // Polled: no render follows the logout's script call.
            await NativeTests.Until(() => ctx.JSInterop.Invocations.Any(c => c.Identifier == "JaltetorModalJs.submitLogoutForm"));
        }
        // Accepting stores "1"; rejecting stores "0" and also signs out.
        routes.WaitForAssertion(() => Assert.Equal(stored, cloud.Rows("AuthUsers").Single()["TermsAccepted"]));
    }

    [Theory]
    [InlineData("not a token")]
    [InlineData("{\"WebApiToken\":\"AB12\",\"UnixTS\":\"999\",\"Email\":\"nobody\"}")]
    public async Task A_native_token_unreadable_or_unknown_to_the_store_asks_for_the_storage_location_and_signs_out(string token)
    {
        // "Android" makes the context act as a native platform, where the start reads the
        // oauth_token entry.
        await using var ctx = new AppTestContext("Android");
        ctx.Storage["oauth_token"] = token;
        var routes = ctx.Render<Routes>();

        routes.WaitForAssertion(() => Assert.Equal("Cloud token is invalid", routes.Find(".modal-title").TextContent));
        routes.FindAll(".modal-footer button").Single(b => b.TextContent == "Local").Click();

        // Polled: no render follows the write, so a wait for the next render would not see it.
        for (var i = 0; i < 100 && ctx.Storage.GetValueOrDefault("storagelocation") != "2"; i++) await Task.Delay(20);
        // Choosing Local stores "2" as the storage location.
        Assert.Equal("2", ctx.Storage.GetValueOrDefault("storagelocation"));
        var nav = ctx.Services.GetRequiredService<Bunit.TestDoubles.BunitNavigationManager>();
        for (var i = 0; i < 100 && nav.History.Count == 0; i++) await Task.Delay(20);
        // The start ends with a forced reload, drops the token, and never reaches READY.
        Assert.True(nav.History.Single().Options.ForceLoad);
        Assert.False(ctx.Storage.ContainsKey("oauth_token"));
        Assert.NotEqual(APP_LOADING_STATUS.READY, ctx.Services.GetRequiredService<IAppStateBase>().AppLoadingStatus);
    }

    [Fact]
    public async Task Signed_in_the_footer_shows_both_badges_and_its_logo_opens_About_on_the_home_page()
    {
        await using var ctx = new AppTestContext();
        ctx.Auth.SetAuthorized("tester");
        var routes = Boot(ctx);

        // Signed in with no cloud connection, the footer shows both the Offline and the Cloud
        // badge.
        routes.WaitForAssertion(() => Assert.Contains("Offline", routes.Find("footer").TextContent));
        Assert.Contains("Cloud", routes.Find("footer").TextContent);
        routes.Find("footer .tpc-logo").Click();
        routes.WaitForAssertion(() => Assert.NotNull(routes.Find("#modalTitleAbout")));
    }

    [Fact]
    public async Task Native_back_closes_the_top_layer_else_goes_back_else_asks_then_exits()
    {
        await using var ctx = new AppTestContext("Android");
        var routes = Boot(ctx);
        var toasts = ctx.Services.GetRequiredService<IToastService>();
        // Calls the layout's back handler inside the renderer's dispatcher, as a press of the
        // native back button would.
        Task Back() => routes.InvokeAsync(() => routes.FindComponent<MainLayout>().Instance.HandleNativeBack(true));

        routes.FindAll("button").First(b => b.TextContent.Trim() == "About").Click();
        await Back();
        // With a dialog open, back only closes it and shows no toast.
        routes.WaitForAssertion(() => Assert.Empty(routes.FindAll("#modalTitleAbout")));
        Assert.Empty(toasts.Toasts);

        ctx.Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>().NavigateTo("/Accessibility");
        await Back();
        // On a page other than home, back is passed to history.back.
        Assert.Contains(ctx.JSInterop.Invocations, i => i.Identifier == "history.back");

        ctx.Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>().NavigateTo("/");
        await Back();
        // On home, the first back asks by toast before exiting.
        Assert.Equal("Press back again to exit the app.", Assert.Single(toasts.Toasts).Message);
        await Back();
        // The second back adds no new toast.
        Assert.Single(toasts.Toasts);
    }
}
