/*
 * Tests sharing between two users, the per-item sharing info, the user settings, the contact form
 * and the input box, all against a CloudStore whose rows the tests seed and read directly.
 * SignedIn brings the app state to the first user with cloud storage and adds display-name rows
 * for both users. The tests switch the current user with InitializeUnixTSUser to act as each side
 * in turn. Show renders a component beside the message box host, so confirmation and error dialogs
 * appear in the same markup, and Search types an alias and presses Enter.
 */
using BlazorCore.Models;
using BlazorCore.Services.AppInitializer;
using BlazorCore.Services.AppState;
using BlazorCore.Services.Dam;
using Bunit;
using Bunit.TestDoubles;
using galteVio.Shared.Global;
using galteVio.Shared.Pages.Common;
using galteVio.Shared.Pages.Common.AppState;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using p11.UI;
using p11.UI.Services;

namespace galteVio.Tests;

/// <summary>Sharing, sharing info, the user settings, the contact form and the input box.</summary>
public class SharingSettingsTests
{
    /// <summary>
    /// The UnixTS values of the two users, used as keys in AuthUsers_UnixTS and the sharing
    /// columns.
    /// </summary>
    private const string Anna = "100", Bert = "200";

    /// <summary>A signed-in user (Anna) as the start leaves her, with aliases for both users in the cloud.</summary>
    private static AppTestContext SignedIn(out IAppStateBase appState, out CloudStore cloud)
    {
        // The caller owns the returned context and disposes it with await using.
        var ctx = new AppTestContext();
        appState = ctx.Services.GetRequiredService<IAppStateBase>();
        appState.GlobalInit(Catalog.Sections, Data.Dataset);
        appState.UpdateStorageLocation(STORAGE_LOCATION.CLOUD);
        appState.InitializeUnixTSUser(Anna);
        appState.UpdateAlias("Anna");
        cloud = ctx.Services.GetRequiredService<CloudStore>();
        // Each AuthUsersExtend row links a user's UnixTS to a display name, which the alias search
        // then looks up.
        cloud.Rows("AuthUsersExtend").AddRange([
            new() { ["UnixTS"] = "1", ["AuthUsers_UnixTS"] = Anna, ["DisplayName"] = "Anna", ["imgJpegThumbnail"] = "" },
            new() { ["UnixTS"] = "2", ["AuthUsers_UnixTS"] = Bert, ["DisplayName"] = "Bert", ["imgJpegThumbnail"] = "" }]);
        return ctx;
    }

    /// <summary>The component with the message box host beside it, as the layout shows them.</summary>
    private static IRenderedComponent<IComponent> Show<T>(AppTestContext ctx, params (string Name, object? Value)[] parameters) where T : IComponent =>
        ctx.Render(b =>
        {
            b.OpenComponent<P11MessageBox>(0);
            b.CloseComponent();
            b.OpenComponent<T>(1);
            // Every parameter is added with sequence number 2 inside the loop.
            foreach (var (name, value) in parameters) b.AddAttribute(2, name, value);
            b.CloseComponent();
        });

    private static void Search(IRenderedComponent<IComponent> page, string alias)
    {
        // The search starts on Enter in the field, without any button click.
        page.Find("fieldset input").Input(alias);
        page.Find("fieldset input").KeyDown("Enter");
    }

    [Fact]
    public async Task Two_users_send_accept_and_delete_a_sharing_request()
    {
        await using var ctx = SignedIn(out var appState, out var cloud);
        var anna = Show<Sharing>(ctx);
        Search(anna, "bert");
        // The found card's accept button sends the request, and the sender's row then reads To,
        // the partner's name, Request.
        anna.WaitForElement(".card button[aria-label='Accept sharing']").Click();
        anna.WaitForAssertion(() => Assert.Matches(@"^\s*To\s+Bert\s+Request\s*$", anna.Find("tbody tr").TextContent));

        // The same context now acts as the second user. A new page lists the incoming request with
        // its own accept button.
        appState.InitializeUnixTSUser(Bert);
        var bert = Show<Sharing>(ctx);
        bert.WaitForElement("tbody button[aria-label='Accept sharing']").Click();
        bert.WaitForAssertion(() => Assert.Contains("From", bert.Find("tbody tr").TextContent));
        // Accepting sets SharingStatus of the single row to 1.
        Assert.Equal("1", cloud.Rows("SharingUsers").Single()["SharingStatus"]);

        appState.InitializeUnixTSUser(Anna);
        anna = Show<Sharing>(ctx);
        // Rejecting asks for confirmation. Confirming removes the row from the page, leaving only
        // the emptyState row, and from the store.
        anna.WaitForElement("tbody button[aria-label='Reject sharing']").Click();
        anna.WaitForElement(".modal-footer button").Click();
        anna.WaitForAssertion(() => Assert.Empty(anna.FindAll("tbody tr:not(#emptyState)")));
        Assert.Empty(cloud.Rows("SharingUsers"));
    }

    /// <summary>
    /// The own alias is refused in upper case too. A partner already listed is refused even while
    /// the request is pending with status 0, and an alias with no row is not found.
    /// </summary>
    [Theory]
    [InlineData("ANNA", "You cannot add your own alias to the sharing list!")]
    [InlineData("Bert", "The alias is already in your sharing list.")]
    [InlineData("Carl", "No alias found.")]
    public async Task A_search_refuses_the_own_alias_and_a_listed_one_and_tells_of_an_unknown_one(string alias, string message)
    {
        await using var ctx = SignedIn(out _, out var cloud);
        cloud.Rows("SharingUsers").Add(new() { ["UnixTS"] = "9", ["AuthUsers_UnixTS"] = Bert, ["AuthUsers_ShareTo_UnixTS"] = Anna, ["SharingStatus"] = "0" });
        var page = Show<Sharing>(ctx);
        page.WaitForAssertion(() => Assert.Contains("Bert", page.Find("tbody").TextContent));

        Search(page, alias);

        page.WaitForAssertion(() => Assert.Contains(message, page.Markup));
        // In no case is a card offered for sending a request.
        Assert.Empty(page.FindAll(".card button[aria-label='Accept sharing']"));
    }

    [Fact]
    public async Task Sharing_info_saves_the_ticked_partners_and_shares_the_item_text()
    {
        await using var ctx = SignedIn(out _, out var cloud);
        cloud.Rows("SharingUsers").Add(new() { ["UnixTS"] = "9", ["AuthUsers_UnixTS"] = Anna, ["AuthUsers_ShareTo_UnixTS"] = Bert, ["SharingStatus"] = "1" });
        cloud.Rows("Todo").Add(new() { ["UnixTS"] = "777", ["Title"] = "Buy milk", ["Text"] = "two liters" });
        bool? noneTicked = null;
        // OnClickSave reports whether no partner was ticked, so false is expected after one is
        // ticked.
        var page = Show<SharingInfo>(ctx, ("UnixTS", "777"), ("ShareExternally", true),
            ("OnClickSave", EventCallback.Factory.Create<bool>(this, b => noneTicked = b)));

        await page.WaitForElement("tbody input[type=checkbox]").ChangeAsync(new ChangeEventArgs { Value = true });
        await page.FindAll("button").First(b => b.TextContent.Contains("Save")).ClickAsync(new());
        // Saving creates one AuthUsersTodo row that gives item 777 to the partner, shared from the
        // current user.
        Assert.Equal(("777", Bert, Anna), cloud.Rows("AuthUsersTodo").Select(r => (r["Todo_UnixTS"], r["AuthUsers_UnixTS"], r["AuthUsers_ShareFrom_UnixTS"])).Single());
        Assert.False(noneTicked);
        // Saving also puts title, colon and text on the clipboard, here "Buy milk: two liters".
        Assert.Equal("Buy milk: two liters", ctx.JSInterop.Invocations["navigator.clipboard.writeText"].Last().Arguments[0]);

        page.FindAll("button").First(b => b.TextContent.Contains("Share Externally")).Click();
        // Share Externally passes the title and the text as two separate arguments.
        Assert.Equal(["Buy milk", "two liters"], ctx.JSInterop.Invocations["pE_Web.shareText"].Single().Arguments);
    }

    [Fact]
    public async Task Sharing_info_ticks_the_partners_that_have_the_item_and_unticking_unshares_it()
    {
        await using var ctx = SignedIn(out _, out var cloud);
        cloud.Rows("SharingUsers").Add(new() { ["UnixTS"] = "9", ["AuthUsers_UnixTS"] = Anna, ["AuthUsers_ShareTo_UnixTS"] = Bert, ["SharingStatus"] = "1" });
        cloud.Rows("AuthUsersTodo").Add(new() { ["UnixTS"] = "5", ["Todo_UnixTS"] = "777", ["AuthUsers_UnixTS"] = Bert, ["AuthUsers_ShareFrom_UnixTS"] = Anna });
        var page = Show<SharingInfo>(ctx, ("UnixTS", "777"));

        // An existing AuthUsersTodo row renders the partner's box ticked. Unticking it and saving
        // deletes that row.
        page.WaitForAssertion(() => Assert.True(page.Find("tbody input[type=checkbox]").HasAttribute("checked")));
        await page.Find("tbody input[type=checkbox]").ChangeAsync(new ChangeEventArgs { Value = false });
        await page.FindAll("button").First(b => b.TextContent.Contains("Save")).ClickAsync(new());
        Assert.Empty(cloud.Rows("AuthUsersTodo"));
    }

    [Fact]
    public async Task Saved_settings_are_written_to_the_cloud_and_loaded_at_the_next_start()
    {
        await using var ctx = SignedIn(out _, out var cloud);
        var page = Show<AppStateSettings>(ctx);
        // The first text input is the signature and the switch is reminders. Save writes both as
        // rows with scope set, the bool as 1.
        page.Find("input.form-control").Input("Greetings");
        page.Find("input[role=switch]").Change(true);
        page.FindAll("button").First(b => b.TextContent == "Save").Click();
        page.WaitForAssertion(() => Assert.Equal(["Signature=Greetings", "Reminders=1"], cloud.Rows("AppParameter").Where(r => r.GetValueOrDefault("Scope") == "set").Select(r => r["ParameterName"] + "=" + r["ParameterValue"])), TimeSpan.FromSeconds(5));

        // The new scope's AppState is set up as a start would leave it, before AppInitializeAsync
        // loads the saved settings back.
        using var next = ctx.Services.CreateScope();
        var appState = next.ServiceProvider.GetRequiredService<AppState>();
        appState.GlobalInit(Catalog.Sections, Data.Dataset);
        appState.InitializeUnixTSUser(Anna);
        appState.UpdateStorageLocation(STORAGE_LOCATION.CLOUD);
        await next.ServiceProvider.GetRequiredService<IAppInitializerBase>().AppInitializeAsync(typeof(Data).Assembly, false, false, true, false);
        // Reminders=1 comes back as ValBool true.
        Assert.Equal(("Greetings", true), (appState.SettingsMeta.Single(s => s.ParaName == "Signature").ValStr, appState.SettingsMeta.Single(s => s.ParaName == "Reminders").ValBool));
    }

    [Theory]
    [InlineData("Yes", true)]
    [InlineData("No", false)]
    public async Task A_storage_mode_change_asks_first_then_saves_locally_and_logs_out(string answer, bool saved)
    {
        await using var ctx = SignedIn(out var appState, out var cloud);
        var page = Show<AppStateSettings>(ctx);
        // LOCAL is picked by its numeric enum value as a string.
        page.Find("select").Change(((int)STORAGE_LOCATION.LOCAL).ToString());
        page.FindAll("button").First(b => b.TextContent == "Save").Click();
        page.WaitForAssertion(() => Assert.Contains("You have changed your storage location!", page.Find(".modal-body").TextContent));
        // Yes stores StorageMode=2 locally, switches to LOCAL, submits the logout form and
        // reloads. No keeps CLOUD and stores nothing, and neither answer writes to the cloud.
        page.FindAll(".modal-footer button").Single(b => b.TextContent == answer).Click();

        page.WaitForAssertion(() => Assert.Equal(saved, ctx.JSInterop.Invocations["JaltetorModalJs.submitLogoutForm"].Any()), TimeSpan.FromSeconds(5));
        var local = await ctx.Services.GetRequiredService<IDamBase>().ReadData<AppParameterModel>(new()
            { ["@Case_"] = "Select>>AppParameter", ["@AuthUsers_UnixTS"] = Anna, ["@Scope"] = "set", ["cmd_no_cloud"] = "" });
        Assert.Equal(saved ? ["StorageMode=2"] : [], local!.out_list.Select(r => r.ParameterName + "=" + r.ParameterValue));
        Assert.Empty(cloud.Rows("AppParameter").Where(r => r.GetValueOrDefault("Scope") == "set"));
        Assert.Equal(saved ? STORAGE_LOCATION.LOCAL : STORAGE_LOCATION.CLOUD, appState.StorageLocation);
        // No keeps the page and its edits: no reload follows (the wait gives one the time to come).
        var history = ctx.Services.GetRequiredService<BunitNavigationManager>().History;
        if (!saved) await Task.Delay(300);
        page.WaitForAssertion(() => Assert.Equal(saved, history.Any(h => h.Options.ForceLoad)));
    }

    [Fact]
    public async Task Cancel_with_unsaved_changes_asks_whether_to_save()
    {
        await using var ctx = SignedIn(out _, out var cloud);
        var cancelled = false;
        var page = Show<AppStateSettings>(ctx, ("OnClickCancel", EventCallback.Factory.Create(this, () => cancelled = true)));
        // The plain checkbox, not the switch, is unticked to make the unsaved change.
        page.Find("input[type=checkbox]:not([role=switch])").Change(false);
        page.FindAll("button").First(b => b.TextContent == "Cancel").Click();

        page.WaitForAssertion(() => Assert.Contains("Would you like to save them before exiting?", page.Find(".modal-body").TextContent));
        // No skips the save but still raises OnClickCancel, and nothing is written.
        page.FindAll(".modal-footer button").Single(b => b.TextContent == "No").Click();
        page.WaitForAssertion(() => Assert.True(cancelled));
        Assert.Empty(cloud.Rows("AppParameter").Where(r => r.GetValueOrDefault("Scope") == "set"));
    }

    [Fact]
    public async Task The_contact_form_sends_its_message_to_the_mail_drop_and_clears_the_fields()
    {
        await using var ctx = SignedIn(out _, out _);
        bool? sent = null;
        // ToEmail is the recipient. The first input is the reply address and the second the
        // subject.
        var page = Show<ContactformEmail>(ctx, ("ToEmail", "office@company.example"), ("OnSendCompleted", EventCallback.Factory.Create<bool>(this, b => sent = b)));
        page.FindAll("input")[0].Input("anna@example.org");
        page.FindAll("input")[1].Input("Hello");
        page.Find("textarea").Input("The text.");
        page.Find("button").Click();

        // The confirmation dialog is dismissed before OnSendCompleted reports true.
        page.WaitForElement(".modal-footer button").Click();
        page.WaitForAssertion(() => Assert.True(sent));
        // The mail is a single JSON file in the configured MailDropFolder. Its subject is the
        // form's prefix followed by two spaces and the entered subject.
        var folder = ctx.Services.GetRequiredService<IConfiguration>()["MailDropFolder"]!;
        var mail = System.Text.Json.JsonSerializer.Deserialize<BlazorCore.Services.Email.EmailMessageModel>(File.ReadAllText(Directory.GetFiles(folder).Single()))!;
        Assert.Equal(("office@company.example", "anna@example.org", "Website contact form:  Hello", "The text."), (mail.ToEmail, mail.ReplyTo, mail.Subject, mail.Body));
        // Every input is emptied after the send.
        Assert.All(page.FindAll("input"), i => Assert.Equal("", i.GetAttribute("value")));
    }

    /// <summary>
    /// Each row fails a single check: a reply address without a domain, an empty recipient, an
    /// empty subject, and a body of 2001 characters, which the null body is replaced with.
    /// </summary>
    [Theory]
    [InlineData("office@company.example", "anna@", "Hello", "The text.", "Reply email is not valid.")]
    [InlineData("", "anna@example.org", "Hello", "The text.", "Target email is empty.")]
    [InlineData("office@company.example", "", "", "The text.", "Title or message is empty.")]
    [InlineData("office@company.example", "", "Hello", null, "Message too long.")]
    public async Task The_contact_form_refuses_a_message_that_fails_a_check(string to, string reply, string subject, string? body, string message)
    {
        await using var ctx = SignedIn(out _, out _);
        var page = Show<ContactformEmail>(ctx, ("ToEmail", to));
        page.FindAll("input")[0].Input(reply);
        page.FindAll("input")[1].Input(subject);
        page.Find("textarea").Input(body ?? new string('x', 2001));
        page.Find("button").Click();

        page.WaitForAssertion(() => Assert.Equal(message, page.Find(".modal-body").TextContent.Trim()));
        // A refused message never creates the drop folder.
        Assert.False(Directory.Exists(ctx.Services.GetRequiredService<IConfiguration>()["MailDropFolder"]));
    }

    [Theory]
    [InlineData("Ok", "my text")]
    [InlineData("Cancel", "")]
    public async Task The_input_box_returns_the_typed_text_or_nothing_on_cancel(string button, string result)
    {
        await using var ctx = SignedIn(out _, out _);
        var host = ctx.Render<P11MessageBox>();
        // Opens InputBox with a Label parameter in the message box host. The returned task
        // completes with the typed text on Ok and an empty string on Cancel.
        var answer = ctx.Services.GetRequiredService<IMessageBoxService>().ShowAsync<InputBox, string>(new { Label = "Name" }, "Input", null, false);

        host.WaitForElement(".modal-body input").Input("my text");
        host.FindAll(".modal-body button").Single(b => b.TextContent == button).Click();

        // WaitAsync limits the wait to five seconds, so a dialog that never closes fails the test.
        Assert.Equal(result, await answer.WaitAsync(TimeSpan.FromSeconds(5)));
    }
}
