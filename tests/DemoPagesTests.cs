using Bunit;
using galteVio.Shared.Pages.Components;

namespace galteVio.Tests;

public class DemoPagesTests
{
    [Fact]
    public async Task SpeechDemo_answers_the_recognized_utterance_and_says_when_nothing_was_heard()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(folder, "input.txt"), "Wie spät ist es\n");
        Environment.SetEnvironmentVariable("SPEECH_STANDIN_DIR", folder);
        await using var ctx = new AppTestContext();
        var page = ctx.Render<SpeechDemo>();

        await page.Find("button").ClickAsync(new());
        page.WaitForAssertion(() => Assert.Contains("„Wie spät ist es“ (4 Wörter)", page.Markup));
        Assert.Contains("Wie spät ist es", File.ReadAllText(Path.Combine(folder, "spoken.txt")));

        await page.Find("button").ClickAsync(new());
        page.WaitForAssertion(() => Assert.Contains("Keine Sprache erkannt.", page.Markup));
    }
}
