/*
 * Drives the demo pages through bUnit and checks only what they render or write. It covers four
 * pages: the speech page answering an utterance read from a folder named by an environment
 * variable, the parameter table across a storage-backend switch and a restart over the same
 * folder, the chart's type switches and randomization, and the PEdemo page's notification and
 * translation select. Each test builds its own AppTestContext and disposes it with await using.
 * AddParameter is the shared step that fills the two inputs, saves and waits for the new row.
 */
using BlazorCore.Services.Dam;
using BlazorCore.Services.GlobalState;
using Bunit;
using galteVio.Shared;
using galteVio.Shared.Pages.Common;
using galteVio.Shared.Pages.Components;

namespace galteVio.Tests;

public class DemoPagesTests
{
    [Fact]
    public async Task SpeechDemo_answers_the_recognized_utterance_and_says_when_nothing_was_heard()
    {
        // The environment variable points the speech page at a new temporary folder: input.txt
        // holds the line to recognize, and spoken.txt is read afterwards for what was said back.
        var folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(folder, "input.txt"), "Wie spät ist es\n");
        Environment.SetEnvironmentVariable("SPEECH_STANDIN_DIR", folder);
        await using var ctx = new AppTestContext();
        var page = ctx.Render<SpeechDemo>();

        await page.Find("button").ClickAsync(new());
        // The count of 4 comes from the four words of the line. The trailing newline written to
        // input.txt does not appear inside the quoted text.
        page.WaitForAssertion(() => Assert.Contains("„Wie spät ist es“ (4 Wörter)", page.Markup));
        Assert.Contains("Wie spät ist es", File.ReadAllText(Path.Combine(folder, "spoken.txt")));

        // input.txt holds a single line, so the second click has nothing left to recognize and the
        // page reports that.
        await page.Find("button").ClickAsync(new());
        page.WaitForAssertion(() => Assert.Contains("Keine Sprache erkannt.", page.Markup));
    }

    /// <summary>
    /// Types the name and the value "v-" plus the name into the two inputs found by their
    /// placeholders, then clicks the first Speichern button. It returns only once a cell holds
    /// exactly the name, so callers can assert on the table right away.
    /// </summary>
    private static void AddParameter(IRenderedComponent<Routes> home, string name)
    {
        home.Find("input[placeholder='z.B. AppTheme']").Input(name);
        home.Find("input[placeholder='z.B. DarkMode']").Input("v-" + name);
        home.FindAll("button").First(b => b.TextContent.Contains("Speichern")).Click();
        home.WaitForAssertion(() => Assert.Contains(home.FindAll("td"), td => td.TextContent == name));
    }

    [Fact]
    public async Task Demo_parameter_table_keeps_JSON_rows_across_a_restart_while_RAM_rows_go()
    {
        // Both contexts use this folder, so whatever the JSON backend keeps in it is what the
        // second start finds.
        var folder = Directory.CreateTempSubdirectory().FullName;
        await using (var ctx = new AppTestContext(folder: folder))
        {
            var home = StartupTests.Boot(ctx);
            AddParameter(home, "kept");
            // The radio input sits just before its label, hence PreviousElementSibling. After
            // switching to RAM the JSON row is no longer listed, so the two backends show separate
            // tables.
            home.FindAll("label").First(l => l.TextContent.Contains("RAM (Memory)")).PreviousElementSibling!.Change(true);
            home.WaitForAssertion(() => Assert.DoesNotContain(home.FindAll("td"), td => td.TextContent == "kept"));
            AddParameter(home, "volatile");
            // The RAM row is deleted again before switching back, so only the JSON row can
            // reappear.
            home.FindAll("button").First(b => b.TextContent.Contains("Löschen")).Click();
            home.WaitForAssertion(() => Assert.DoesNotContain(home.FindAll("td"), td => td.TextContent == "volatile"));
            home.FindAll("label").First(l => l.TextContent.Contains("Disk (JSON Hybrid)")).PreviousElementSibling!.Change(true);
            home.WaitForAssertion(() => Assert.Contains(home.FindAll("td"), td => td.TextContent == "kept"));
        }
        // The second context over the same folder is the next start, and the row saved under JSON
        // must be listed again.
        await using var restarted = new AppTestContext(folder: folder);
        var again = StartupTests.Boot(restarted);
        again.WaitForAssertion(() => Assert.Contains(again.FindAll("td"), td => td.TextContent == "kept"));
    }

    [Fact]
    public async Task Demo_chart_switches_to_radar_and_line_and_randomizes_its_values()
    {
        await using var ctx = new AppTestContext();
        var home = StartupTests.Boot(ctx);
        // Joins the markup of every polygon, polyline and rect in the chart SVG into one string,
        // so a change to any point or bar yields a different string.
        string Points() => string.Join("|", home.FindAll("svg polygon, svg polyline, svg rect").Select(e => e.OuterHtml));

        home.FindAll("button").First(b => b.TextContent.Contains("Switch to Radar")).Click();
        home.WaitForAssertion(() => Assert.NotEmpty(home.FindAll("svg polygon")));
        var radar = Points();
        home.FindAll("button").First(b => b.TextContent.Contains("Randomize Values")).Click();
        // Randomizing must change at least one shape. Comparing whole OuterHtml avoids knowing
        // which attribute carries the values.
        home.WaitForAssertion(() => Assert.NotEqual(radar, Points()));
        home.FindAll("button").First(b => b.TextContent.Contains("Switch to Line")).Click();
        home.WaitForAssertion(() => Assert.NotEmpty(home.FindAll("svg polyline")));
    }

    [Fact]
    public async Task PEdemo_schedules_a_notification_and_its_translation_select_reloads_the_texts()
    {
        await using var ctx = new AppTestContext();
        // Authorization is set before the boot, so the start already sees a signed-in user when
        // the route changes to /PEdemo.
        ctx.Auth.SetAuthorized("pe");
        var app = StartupTests.Boot(ctx);
        ctx.Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>().NavigateTo("/PEdemo");
        app.WaitForAssertion(() => Assert.Contains("Storage location", app.Markup));

        // Send with an empty textarea is refused with a message, and only the filled one schedules
        // the notification.
        app.FindAll("button").First(b => b.TextContent == "Send").Click();
        app.WaitForAssertion(() => Assert.Contains("Bitte geben Sie eine lokale Benachrichtigung ein!", app.Markup));
        app.Find("textarea").Input("Tee kochen");
        app.FindAll("button").First(b => b.TextContent == "Send").Click();
        app.WaitForAssertion(() => Assert.Contains("Lokale Benachrichtigung erfolgreich geplant!", app.Markup));

        // Picking de-DE reloads the texts in German, and the app state keeps DE as the selected
        // language.
        app.Find("select[name=languageTranslation]").Change("de-DE");
        app.WaitForAssertion(() => Assert.Contains("Hallo, wie geht es dir!", app.Markup));
        Assert.Equal("DE", ctx.Services.GetRequiredService<BlazorCore.Services.AppState.IAppStateBase>().SelectedLanguage);
    }
}
