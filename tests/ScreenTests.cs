/*
 * Checks the loading, reload and accessibility screens through the routed app. LoadApp counts down
 * while the cloud is not connected and navigates home once it is, and its cancel button shows the
 * reload spinner and forces a reload. The Accessibility page rebuilds in a newly picked language,
 * saves its choices to local storage and reports a write that throws. Arabic is checked in a test
 * of its own for the right-to-left switch that follows its notice.
 */
using System.Reflection;
using BlazorCore.Services.AppState;
using BlazorCore.Services.EventAggregator;
using Bunit;
using Bunit.TestDoubles;
using galteVio.Shared.Global;
using galteVio.Shared.Pages.Common;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using p11.UI;
using p11.UI.Services;

namespace galteVio.Tests;

public class ScreenTests
{
    [Fact]
    public async Task LoadApp_counts_down_while_the_cloud_is_unreachable_then_shows_the_home_page()
    {
        await using var ctx = new AppTestContext();
        var routes = StartupTests.Boot(ctx);
        var nav = ctx.Services.GetRequiredService<NavigationManager>();
        nav.NavigateTo("/LoadApp");

        // The countdown shows 20 while the cloud is unreachable, along with the cancel text split
        // by a br tag.
        routes.WaitForAssertion(() => Assert.Contains("20", routes.Find("#cargandoApp").TextContent));
        Assert.Equal("It is taking too long.<br>Please check the application's connection.", routes.Find(".spinner-cancel-text").InnerHtml);
        // The connection is marked on the dispatcher via InvokeAsync. That ends the wait and
        // navigates to the root URL.
        await routes.InvokeAsync(() => ctx.Services.GetRequiredService<IAppStateBase>().UpdateIsCloudConnected(true));
        routes.WaitForAssertion(() => Assert.Equal("http://localhost/", nav.Uri));
    }

    [Fact]
    public async Task Try_again_shows_the_reload_spinner_and_reloads_the_page()
    {
        await using var ctx = new AppTestContext();
        var routes = StartupTests.Boot(ctx);
        ctx.Services.GetRequiredService<NavigationManager>().NavigateTo("/LoadApp");

        routes.WaitForAssertion(() => routes.Find(".spinner-cancel-btn").Click());
        Assert.Contains("Reloading application...", routes.Markup);
        // The first history entry is the forced reload.
        Assert.True(ctx.Services.GetRequiredService<BunitNavigationManager>().History.First().Options.ForceLoad);
    }

    [Fact]
    public async Task A_language_picked_on_Accessibility_rebuilds_the_page_in_it_and_Save_stores_the_choices()
    {
        await using var ctx = new AppTestContext();
        var routes = StartupTests.Boot(ctx);
        ctx.Services.GetRequiredService<NavigationManager>().NavigateTo("/Accessibility");
        routes.WaitForAssertion(() => routes.Find("button[title=Accessibility]").Click());
        // Keeps the instance from before the change, to show that the language change builds a new
        // one.
        var page = routes.FindComponent<Accessibility>().Instance;

        routes.Find("#fruitSelect").Change("DE");
        routes.WaitForAssertion(() => routes.Find("button[title=Barrierefreiheit]"));
        Assert.NotSame(page, routes.FindComponent<Accessibility>().Instance);
        // The page that the language change replaced no longer follows the language event.
        var languageEvent = (Action?)typeof(EventAggregator).GetField(nameof(EventAggregator.OnLanguageHasChanged), BindingFlags.NonPublic | BindingFlags.Instance)!
            .GetValue(ctx.Services.GetRequiredService<IEventAggregator>());
        // The event's private field is read through reflection. Its invocation list must hold no
        // handler whose target is the replaced page.
        Assert.DoesNotContain(languageEvent!.GetInvocationList(), h => h.Target == page);
        // Two enlarge buttons and a font choice change settings before the save.
        routes.FindAll("button[title=Vergrößern]")[0].Click();
        routes.FindAll("button[title=Vergrößern]")[1].Click();
        routes.FindAll("select")[1].Change("Georgia");
        routes.FindAll("button").Single(b => b.TextContent.Trim() == "Speichern").Click();

        routes.WaitForAssertion(() => Assert.Equal("Die Daten wurden erfolgreich gespeichert.", routes.Find(".toast-body").TextContent));
        // Save writes eight keys, compared in sorted order, and language holds DE.
        Assert.Equal(["fontfamily", "fontlineheight", "fontsize", "fontspacing", "fontweigh", "language", "ltrrtl", "thememode"], ctx.Storage.Keys.Order());
        Assert.Equal("DE", ctx.Storage["language"]);
        // The success toast must disappear by itself within five seconds before the failing write
        // is set up.
        routes.WaitForAssertion(() => Assert.Empty(routes.FindAll(".toast")), TimeSpan.FromSeconds(5));

        // A write that fails shows the error and leaves Save usable.
        ctx.JSInterop.SetupVoid("localStorage.setItem", _ => true).SetException(new JSException("storage full"));
        // The page is opened again through its German-titled button before the second save.
        routes.Find("button[title=Barrierefreiheit]").Click();
        routes.WaitForAssertion(() => routes.FindAll("button").Single(b => b.TextContent.Trim() == "Speichern").Click());
        routes.WaitForAssertion(() => Assert.Contains("storage full", routes.Find(".modal-body").TextContent));
        routes.Find(".modal-footer button").Click();
        routes.WaitForAssertion(() => Assert.False(routes.FindAll("button").Single(b => b.TextContent.Trim() == "Speichern").HasAttribute("disabled")));
    }

    [Fact]
    public async Task Arabic_turns_the_page_right_to_left_after_its_notice()
    {
        await using var ctx = new AppTestContext();
        var routes = StartupTests.Boot(ctx);
        ctx.Services.GetRequiredService<NavigationManager>().NavigateTo("/Accessibility");
        routes.WaitForAssertion(() => routes.Find("button[title=Accessibility]").Click());

        routes.Find("#fruitSelect").Change("AR");
        // AR first shows a notice, and pE_Web.setRtl has already been called with true. The page's
        // button appears under its Arabic title only after the notice is dismissed.
        routes.WaitForAssertion(() => Assert.Equal("ملاحظة مهمة", routes.Find(".modal-title").TextContent));
        Assert.Contains(ctx.JSInterop.Invocations, i => i.Identifier == "pE_Web.setRtl" && (bool)i.Arguments[0]!);
        routes.Find(".modal-footer button").Click();
        routes.WaitForAssertion(() => Assert.NotNull(routes.Find("button[title='إمكانية الوصول']")));
        // The app state ends at RTL.
        Assert.Equal(LTR_RTL.RTL, ctx.Services.GetRequiredService<IAppStateBase>().LtrRtl);
    }
}
