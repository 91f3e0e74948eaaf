/*
 * Exercises the native paths with the Android platform. It covers registration and PIN sign-in
 * against the local SQLite store, the provider sign-in opened through the JS open call and
 * completed on a TestHost over HTTP, the home-page logout, the local delete buttons and the
 * storage badge. Render hosts a component beside the message box and toast hosts so its dialogs
 * show in the same markup. SubmitLogin fills the login modal, while Until and WaitForReload wait
 * for effects that cause no render. The two extra collections change process-wide configuration,
 * so they run alone and restore it in finally.
 */
using AngleSharp.Dom;
using BlazorCore.Services.AppState;
using BlazorCore.Services.Dam;
using BlazorCore.Services.SqLite;
using Bunit;
using Bunit.Rendering;
using Bunit.TestDoubles;
using galteVio.Shared;
using galteVio.Shared.Global;
using galteVio.Shared.Pages.Common.Authentication;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR.Client;
using System.Reflection;
using p11.UI;
using p11.UI.Services;

namespace galteVio.Tests;

/// <summary>The native paths (Platform Android): own accounts with the local SQLite store and the PIN, the
/// system-browser sign-in, the account panel's local buttons and the footer badge.</summary>
public class NativeTests(TestHost host) : IClassFixture<TestHost>
{

    /// <summary>The app state as the start-up leaves it in a native app that reaches the cloud.</summary>
    private static async Task<IAppStateBase> Started(AppTestContext ctx, STORAGE_LOCATION location)
    {
        var app = ctx.Services.GetRequiredService<IAppStateBase>();
        app.GlobalInit(Catalog.Sections, Data.Dataset);
        await app.LoadTranslations(true, "EN");
        await app.UpdateIsNativeApp();
        app.UpdateStorageLocation(location);
        app.UpdateIsCloudConnected(true);
        return app;
    }

    /// <summary>
    /// The component is added after the message box and toast hosts, so anything it raises renders
    /// in the same tree. Every parameter is added with sequence number 3 inside the loop.
    /// </summary>
    private static IRenderedComponent<ContainerFragment> Render<TComponent>(AppTestContext ctx, params (string Name, object Value)[] parameters) where TComponent : IComponent =>
        ctx.Render(b =>
        {
            b.OpenComponent<P11MessageBox>(0);
            b.CloseComponent();
            b.OpenComponent<P11Toast>(1);
            b.CloseComponent();
            b.OpenComponent<TComponent>(2);
            foreach (var (name, value) in parameters) b.AddAttribute(3, name, value);
            b.CloseComponent();
        });

    /// <summary>
    /// For a registration the register box is ticked first. The test then waits for the terms
    /// checkbox, which may render only after that tick, before the modal's form is submitted.
    /// </summary>
    private static void SubmitLogin(IRenderedComponent<ContainerFragment> page, string account, string password, bool register = false)
    {
        page.WaitForElement("#idAccount").Input(account);
        page.Find("#idPassword").Input(password);
        if (register)
        {
            page.Find("input[name=register]").Change(true);
            page.WaitForElement("input[name=termseula]").Change(true);
        }
        page.Find(".modal form").Submit();
    }

    /// <summary>Polls for what no render need follow (a navigation, a script call).</summary>
    internal static async Task Until(Func<bool> condition)
    {
        // Polls every 50 ms up to 300 times, about 15 seconds. It then asserts the condition once
        // more, so a timeout fails the test instead of passing silently.
        for (var i = 0; i < 300 && !condition(); i++) await Task.Delay(50);
        Assert.True(condition());
    }

    /// <summary>The reload that ends a sign-in or sign-out.</summary>
    private static async Task WaitForReload(AppTestContext ctx)
    {
        // A reload is any history entry navigated with ForceLoad.
        var history = ctx.Services.GetRequiredService<BunitNavigationManager>().History;
        await Until(() => history.Any(h => h.Options.ForceLoad));
    }

    /// <summary>
    /// Runs the ExistsEmailHashPasswordHash case on AuthUsers with the given values and the
    /// cmd_no_cloud key, and returns the boolean result. A null result throws a
    /// NullReferenceException when out_value_bool is read; it does not read as false.
    /// </summary>
    private static async Task<bool> LocalAccountExists(AppTestContext ctx, string account, string password) =>
        (await ctx.Services.GetRequiredService<IDamBase>().Scalar(new()
        {
            ["@Case_"] = "ExistsEmailHashPasswordHash>>AuthUsers", ["@EmailHash"] = account, ["@PasswordHash"] = password, ["cmd_no_cloud"] = "",
        }))!.out_value_bool;

    [Fact]
    public async Task Registering_creates_the_cloud_and_the_local_account_and_the_next_start_is_signed_in()
    {
        // Both contexts share this folder, and the storage entries are carried across as well, so
        // together they make up what the second start finds.
        var folder = Directory.CreateTempSubdirectory().FullName;
        Dictionary<string, string> storage;
        await using (var ctx = new AppTestContext("Android", folder))
        {
            await Started(ctx, STORAGE_LOCATION.Local_CloudOrFallbackToLocal);
            var page = Render<AuthenticationLogin>(ctx, ("Visible", true));

            // One submit must create the account in the local store and in the CloudStore and
            // write a pin entry, all before the reload that ends the sign-in.
            SubmitLogin(page, "nina", "pw-nina", register: true);

            await WaitForReload(ctx);
            Assert.True(await LocalAccountExists(ctx, "nina", "pw-nina"));
            Assert.Single(ctx.Services.GetRequiredService<CloudStore>().Rows("AuthUsers"), r => r.GetValueOrDefault("EmailHash") == "nina");
            Assert.True(ctx.Storage.ContainsKey("pin"));
            // The entries are copied into a new dictionary, so the second context can be seeded
            // from them after the first is disposed.
            storage = new(ctx.Storage);
        }

        await using var again = new AppTestContext("Android", folder);
        foreach (var (key, value) in storage) again.Storage[key] = value;
        StartupTests.Boot(again);

        var app = again.Services.GetRequiredService<IAppStateBase>();
        // The second start signs in from the copied storage alone and reports tpc as the identity
        // provider.
        Assert.Equal((true, "tpc"), (app.IsAuthenticated, app.IdP));
    }

    [Fact]
    public async Task A_PIN_set_in_the_account_panel_signs_in_locally_and_a_wrong_PIN_is_refused()
    {
        await using var ctx = new AppTestContext("Android");
        var app = await Started(ctx, STORAGE_LOCATION.Local_CloudOrFallbackToLocal);
        // Registers the account through GetTokenTPC with the Register case and cmd_no_cloud, so
        // the PIN panel has an account whose password it can check.
        await ctx.Services.GetRequiredService<IDamBase>().GetTokenTPC(new()
        {
            ["@Case_"] = "Register>>AuthUsers", ["@EmailHash"] = "pia", ["@PasswordHash"] = "pw-pia", ["@Int__Registration"] = "1", ["cmd_no_cloud"] = "",
        });
        var panel = Render<AuthenticationChangePin>(ctx, ("Visible", true));
        // The panel's three form-control inputs are, in order, the account, the password and the
        // new PIN.
        var fields = panel.FindAll("input.form-control");
        fields[0].Input("pia");
        fields[1].Input("pw-pia");
        fields[2].Input("2468");
        panel.FindAll("button").Single(b => b.TextContent.Trim() == "Save").Click();
        // Success is read from the single toast held by IToastService.
        panel.WaitForAssertion(() => Assert.Equal("Your PIN has been changed successfully.", Assert.Single(ctx.Services.GetRequiredService<IToastService>().Toasts).Message));

        // The storage location is set to LOCAL and the panel is removed. A new login modal then
        // asks for the PIN after account and password are submitted.
        app.UpdateStorageLocation(STORAGE_LOCATION.LOCAL);
        await ctx.DisposeComponentsAsync();
        var page = Render<AuthenticationLogin>(ctx, ("Visible", true));
        SubmitLogin(page, "pia", "pw-pia");
        // Looked up again on each use, since the PIN input can be re-rendered between attempts.
        IElement Pin() => page.WaitForElement(".modal input[type=password][placeholder=PIN]");

        Pin().Input("1357");
        // KeyDown runs inside InvokeAsync, so the Enter handler runs on the renderer's dispatcher.
        await page.InvokeAsync(() => Pin().KeyDown("Enter"));
        // A wrong PIN shows the refusal and stores no token. The message then clears by itself
        // within five seconds, which frees the field for the next attempt.
        page.WaitForAssertion(() => Assert.Contains("Pin incorrect, please try again.", page.Markup), TimeSpan.FromSeconds(5));
        Assert.False(ctx.Storage.ContainsKey("oauth_token"));
        page.WaitForAssertion(() => Assert.DoesNotContain("Pin incorrect", page.Markup), TimeSpan.FromSeconds(5));

        // The PIN saved in the panel signs in: a reload follows and the token is stored.
        Pin().Input("2468");
        await page.InvokeAsync(() => Pin().KeyDown("Enter"));
        await WaitForReload(ctx);
        Assert.True(ctx.Storage.ContainsKey("oauth_token"));
    }

    [Fact]
    public async Task A_provider_sign_in_in_the_system_browser_reaches_the_app_and_signs_in()
    {
        // The CloudStore is taken from the served TestHost, so the AuthUsers row the host creates
        // on the callback is visible to this context.
        await using var ctx = new AppTestContext("Android", cloud: host.Services.GetRequiredService<CloudStore>());
        await Started(ctx, STORAGE_LOCATION.CLOUD);
        var page = Render<AuthenticationLogin>(ctx, ("Visible", true));

        page.FindAll("button").Single(b => b.TextContent.Trim() == "Google").Click();
        // Clicking the provider button calls JS open with the sign-in URL, which the test reads
        // from the recorded invocation.
        await Until(() => ctx.JSInterop.Invocations["open"].Count == 1);
        var url = new Uri((string)ctx.JSInterop.Invocations["open"][0].Arguments[0]!);
        // The query must begin with ?state=, so the rest after that prefix, unescaped, is the
        // state. For example ?state=a%2Bb yields a+b.
        var state = Uri.UnescapeDataString(url.Query["?state=".Length..]);
        var client = host.CreateClient();
        // The page at that URL must carry a state form field. Posting the state and a user to
        // /auth/external completes the sign-in, and the login modal shows success within 15
        // seconds.
        Assert.Contains("name=\"state\"", await client.GetStringAsync(url.PathAndQuery));
        await client.PostAsync("/auth/external", new FormUrlEncodedContent([new("state", state), new("user", "gwen")]));

        page.WaitForAssertion(() => Assert.Contains("You have successfully logged in via an external identity provider.", page.Markup), TimeSpan.FromSeconds(15));
        page.Find(".modal-footer button").Click();
        await WaitForReload(ctx);
        Assert.Equal("2", ctx.Storage["idp"]);
        // The stored token must contain the UnixTS of the host's AuthUsers row for that provider
        // user.
        Assert.Contains(host.Services.GetRequiredService<CloudStore>().Rows("AuthUsers"), r => r.GetValueOrDefault("IdPUser") == "gwen" && ctx.Storage["oauth_token"].Contains(r["UnixTS"]!));
    }

    [Fact]
    public async Task A_provider_sign_in_whose_system_browser_fails_shows_the_error_and_frees_the_login_button()
    {
        await using var ctx = new AppTestContext("Android");
        await Started(ctx, STORAGE_LOCATION.CLOUD);
        // Every open call throws a JSException with the message no browser.
        ctx.JSInterop.SetupVoid("open", _ => true).SetException(new Microsoft.JSInterop.JSException("no browser"));
        var page = Render<AuthenticationLogin>(ctx, ("Visible", true));

        page.FindAll("button").Single(b => b.TextContent.Trim() == "Google").Click();
        page.WaitForAssertion(() => Assert.Contains("no browser", page.Markup));
        page.FindAll(".modal-footer button").Single(b => b.TextContent == "OK").Click();
        // Once the error is dismissed with OK, the login form's submit button must no longer be
        // disabled.
        page.WaitForAssertion(() => Assert.False(page.Find(".modal form button[type=submit]").HasAttribute("disabled")));
    }

    [Fact]
    public async Task The_home_page_logout_ends_a_provider_session_with_its_identity_provider()
    {
        await using var ctx = new AppTestContext("Android");
        // Creates a provider user in the CloudStore and seeds storage with its token, UnixTS and
        // the idp entry 2, so the boot starts already signed in with google as the IdP.
        var gwen = (await ctx.Services.GetRequiredService<CloudStore>().Execute("SignInExternal>>AuthUsers", new Dictionary<string, string?> { ["@IdP"] = "google", ["@IdPUser"] = "gwen" })).Rows[0];
        ctx.Storage["oauth_token"] = System.Text.Json.JsonSerializer.Serialize(new BlazorCore.Services.SqlClient.ClientStorageModel { WebApiToken = gwen["WebApiToken"]!, UnixTS = gwen["UnixTS"]!, Email = "gwen" });
        ctx.Storage["idp"] = "2";
        ctx.Auth.SetAuthorized("gwen");
        var routes = StartupTests.Boot(ctx);
        Assert.Equal("google", ctx.Services.GetRequiredService<IAppStateBase>().IdP);

        // The click is retried inside WaitForAssertion until exactly one Logout button is
        // rendered.
        routes.WaitForAssertion(() => routes.FindAll("button").Single(b => b.TextContent.Trim() == "Logout").Click());

        await WaitForReload(ctx);
        // The logout ends with both the token and the idp entry removed.
        Assert.DoesNotContain(ctx.Storage.Keys, k => k is "oauth_token" or "idp");
    }

    [Fact]
    public async Task The_local_delete_buttons_empty_the_SQLite_store_or_name_the_file_that_cannot_be_removed()
    {
        await using var ctx = new AppTestContext("Android");
        // With storagelocation 2 the start shows the footer badge as Local.
        ctx.Storage["storagelocation"] = "2";
        ctx.Auth.SetAuthorized("lea");
        var routes = StartupTests.Boot(ctx);
        Assert.Equal("Local", routes.Find("footer .badge.text-bg-secondary").TextContent);
        ctx.Services.GetRequiredService<NavigationManager>().NavigateTo("/AuthenticationForm");
        void Confirm(string button)
        {
            routes.WaitForAssertion(() => routes.FindAll("button").Single(b => b.TextContent.Trim() == button).Click());
            routes.WaitForElement(".modal-footer button").Click();
        }

        var app = ctx.Services.GetRequiredService<IAppStateBase>();
        // Initializes the SQLite store, then replaces its file with a directory that holds a
        // subfolder. The delete then cannot remove the path, and the dialog must name it.
        await ctx.Services.GetRequiredService<ISqLiteBase>().InitializeAsync(true, "");
        File.Delete(app.LocalSqLiteDbPath);
        Directory.CreateDirectory(Path.Combine(app.LocalSqLiteDbPath, "in-use"));
        Confirm("Delete local account");
        routes.WaitForAssertion(() => Assert.Contains("Delete the database manually in the directory: " + app.LocalSqLiteDbPath, routes.Find(".modal-body").TextContent));
        routes.Find(".modal-footer button").Click();
        // Removes the directory again so the next step finds the database path free.
        Directory.Delete(app.LocalSqLiteDbPath, true);

        // Creates a local account for the second delete button to remove.
        await ctx.Services.GetRequiredService<IDamBase>().GetTokenTPC(new()
        {
            ["@Case_"] = "Register>>AuthUsers", ["@EmailHash"] = "lea", ["@PasswordHash"] = "pw", ["@Int__Registration"] = "1", ["cmd_no_cloud"] = "",
        });
        Confirm("Delete local data");
        // Deleting local data turns the badge to Cloud and reloads. Afterwards the account is gone
        // and storagelocation holds 1.
        routes.WaitForAssertion(() => Assert.Equal("Cloud", routes.Find("footer .badge.text-bg-secondary").TextContent));
        await WaitForReload(ctx);
        Assert.False(await LocalAccountExists(ctx, "lea", "pw"));
        Assert.Equal("1", ctx.Storage["storagelocation"]);

        // A change raised off the renderer's thread (as the hub's handlers raise theirs) reaches the badge too.
        await Task.Run(() => app.UpdateStorageLocation(STORAGE_LOCATION.LOCAL));
        // WaitForAssertion retries until the change made on the background thread has re-rendered
        // the badge.
        routes.WaitForAssertion(() => Assert.Equal("Local", routes.Find("footer .badge.text-bg-secondary").TextContent));
    }

    [Fact]
    public async Task Registering_while_local_offers_cloud_local_as_the_storage_location()
    {
        await using var ctx = new AppTestContext("Android");
        // Started with LOCAL, the login modal shows a Local badge. Choosing Cloud/Local after
        // registering removes the badge and sets storagelocation 0 and
        // Local_CloudOrFallbackToLocal.
        var app = await Started(ctx, STORAGE_LOCATION.LOCAL);
        var page = Render<AuthenticationLogin>(ctx, ("Visible", true));
        Assert.Equal("Local", page.Find(".modal .badge").TextContent);

        SubmitLogin(page, "ole", "pw", register: true);
        page.WaitForAssertion(() => page.FindAll(".modal-footer button").Single(b => b.TextContent == "Cloud/Local").Click());

        page.WaitForAssertion(() => Assert.Empty(page.FindAll(".modal .badge")));
        Assert.Equal(("0", STORAGE_LOCATION.Local_CloudOrFallbackToLocal), (ctx.Storage["storagelocation"], app.StorageLocation));
        // The registration answered with Cloud/Local creates no AuthUsers row in the CloudStore.
        Assert.Empty(ctx.Services.GetRequiredService<CloudStore>().Rows("AuthUsers"));
    }

}

/// <summary>A native sign-in in the system browser while the auth hub is served (its URL is shared by the whole
/// process, hence alone).</summary>
[CollectionDefinition(nameof(AuthHubTests), DisableParallelization = true)]
public class AuthHubCollection;

[Collection(nameof(AuthHubTests))]
public class AuthHubTests
{
    [Fact]
    public async Task Closing_the_login_while_a_provider_sign_in_waits_on_the_hub_ends_that_sign_in()
    {
        // The host is served by Kestrel on a free port, so the app's hub client connects to it
        // over HTTP.
        var port = AppTestContext.FreePort();
        // Saved so that finally can put the process-wide hub URL back after the context is pointed
        // at this server.
        var closedHub = Configuration.ConfigWebapi.url_AuthHub;
        await using var server = new TestHost();
        server.UseKestrel(port);
        server.StartServer();
        await using var ctx = new AppTestContext("Android", hub: $"http://127.0.0.1:{port}/hubs/auth");
        try
        {
            var routes = StartupTests.Boot(ctx);
            routes.WaitForAssertion(() => routes.FindAll("button").Single(b => b.TextContent.Trim() == "Login").Click());
            routes.WaitForAssertion(() => routes.FindAll("button").Single(b => b.TextContent.Trim() == "Google").Click());
            var login = routes.FindComponent<AuthenticationLogin>().Instance;
            // The hub connection is a private field, read through reflection to wait until the
            // provider sign-in has connected before the modal is closed.
            var hub = typeof(AuthenticationLogin).GetField("_hubConnection", BindingFlags.NonPublic | BindingFlags.Instance)!;
            await NativeTests.Until(() => (hub.GetValue(login) as HubConnection)?.State == HubConnectionState.Connected);

            // Closes the login modal with the close button in its header. The pending sign-in then
            // ends with no_token shown in the dialog.
            routes.Find("#modalTitleLogin").ParentElement!.QuerySelector<AngleSharp.Html.Dom.IHtmlElement>(".btn-close")!.Click();
            routes.WaitForAssertion(() => Assert.Contains("no_token", routes.Find(".modal-body").TextContent));
        }
        finally
        {
            Configuration.ConfigWebapi.url_AuthHub = closedHub;
        }
    }
}

/// <summary>The start of a native app that keeps its data in SQLite (ConfigGeneral.LocalStorageType, shared by
/// the whole process, hence alone).</summary>
[CollectionDefinition(nameof(SqLiteStartTests), DisableParallelization = true)]
public class SqLiteStartCollection;

[Collection(nameof(SqLiteStartTests))]
public class SqLiteStartTests
{
    [Fact]
    public async Task The_start_copies_the_store_links_of_the_cloud_into_the_local_store()
    {
        // Switches the process-wide local storage type to SqLite for this start. finally sets it
        // back to JSON_HYBRID even when an assertion fails.
        Configuration.ConfigGeneral.LocalStorageType = LOCAL_STORAGE_TYPE.SqLite;
        try
        {
            await using var ctx = new AppTestContext("Android");
            StartupTests.Boot(ctx);

            // The start writes the store links to storage as JSON and copies the three store-link
            // parameters into the local store. The database file then exists on disk.
            Assert.Contains("\"Url\":\"https://play.google.com/store/apps\"", ctx.Storage["storeurls"]);
            var local = await ctx.Services.GetRequiredService<IDamBase>().ReadData<BlazorCore.Models.AppParameterModel>(new() { ["@Case_"] = "Select>>AppParameter", ["cmd_no_cloud"] = "" });
            Assert.Equal(["url_store_android", "url_store_ios", "url_store_windows"], local!.out_list!.Select(p => p.ParameterName));
            Assert.True(File.Exists(ctx.Services.GetRequiredService<IAppStateBase>().LocalSqLiteDbPath));
        }
        finally
        {
            Configuration.ConfigGeneral.LocalStorageType = LOCAL_STORAGE_TYPE.JSON_HYBRID;
        }
    }
}
