/*
 * Renders legal texts, About, help pages and Donate in an AppTestContext, with the language chosen
 * by app state, by the stored "language" entry or by a component parameter. RenderOf renders a
 * component given as a Type, which lets theories pass component types through InlineData. The
 * checks cover the lang attribute on each card, the markup the text converters produce, error
 * dialogs when storage fails, and the donate link built for the web and for native platforms.
 */
using BlazorCore.Services.AppState;
using Bunit;
using Bunit.Rendering;
using galteVio.Shared;
using galteVio.Shared.Pages.Common;
using galteVio.Shared.Pages.Help;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Reflection;
using p11.UI;
using p11.UI.Services;

namespace galteVio.Tests;

/// <summary>Legal texts, About, help pages and Donate.</summary>
public class TextsTests
{
    private static IRenderedComponent<ContainerFragment> RenderOf(AppTestContext ctx, Type component, Dictionary<string, object?>? parameters = null) =>
        ctx.Render(b => { b.OpenComponent(0, component); foreach (var p in parameters ?? []) b.AddComponentParameter(1, p.Key, p.Value); b.CloseComponent(); });

    [Theory]
    [InlineData(typeof(Eula), "Geltungsbereich dieses Vertrags")]
    [InlineData(typeof(PrivacyCommon), "Erhobene Daten")]
    [InlineData(typeof(TermsCommon), "Allgemeine Bestimmungen")]
    [InlineData(typeof(ImprintCommon), "E-Mail: galtevio@northwind.example")]
    public async Task Legal_text_renders_its_card_in_the_stored_language(Type component, string text)
    {
        await using var ctx = new AppTestContext();
        ctx.Storage["language"] = "DE";
        var cut = RenderOf(ctx, component);

        // The stored "DE" is written to the card as lowercase lang=de.
        cut.WaitForAssertion(() => Assert.Contains(text, cut.Find(".card[lang=de] .card-body").TextContent));
        // A normal load raises no message dialog.
        Assert.Empty(ctx.Services.GetRequiredService<IMessageBoxService>().Dialogs);
    }

    [Theory]
    [InlineData(typeof(Eula), "FR", "DE", "fr")]
    [InlineData(typeof(Eula), null, null, "en")]
    public async Task Language_is_the_selected_one_else_the_stored_one_else_the_default_without_a_message(Type component, string? selected, string? stored, string expected)
    {
        await using var ctx = new AppTestContext();
        // The selected language wins over the stored one: FR selected and DE stored gives fr, and
        // neither set gives en.
        if (selected != null) ctx.Services.GetRequiredService<IAppStateBase>().UpdateSelectedLanguage(selected);
        if (stored != null) ctx.Storage["language"] = stored;
        // IsHeaderHidden removes the h2 heading, as the empty h2 check confirms.
        var cut = RenderOf(ctx, component, new() { ["IsHeaderHidden"] = true });

        cut.WaitForAssertion(() => Assert.Equal(expected, cut.Find(".card").GetAttribute("lang")));
        Assert.Empty(cut.FindAll("h2"));
        Assert.Empty(ctx.Services.GetRequiredService<IMessageBoxService>().Dialogs);
    }

    [Theory]
    [InlineData(typeof(TermsCommon), 2)] // TermsCommon, then its TextToHtml
    [InlineData(typeof(ImprintCommon), 1)]
    public async Task Storage_error_shows_the_error_box_then_the_default_language(Type component, int boxes)
    {
        await using var ctx = new AppTestContext();
        // Every localStorage.getItem call throws, so each component that reads the language raises
        // an error dialog.
        ctx.JSInterop.Setup<string?>("localStorage.getItem", _ => true).SetException(new JSException("storage locked"));
        var cut = ctx.Render(b => { b.OpenComponent(0, component); b.CloseComponent(); b.OpenComponent<P11MessageBox>(1); b.CloseComponent(); });

        // TermsCommon shows two dialogs because it and its inner TextToHtml each read storage, and
        // ImprintCommon shows one.
        for (var i = 0; i < boxes; i++)
        {
            // Clicked inside the wait: a render between finding the button and clicking it replaces its handler.
            cut.WaitForAssertion(() =>
            {
                Assert.Contains("storage locked", cut.Find(".modal-body").TextContent);
                cut.Find(".modal-footer button").Click();
            });
        }
        // Once the dialogs are dismissed, the card falls back to en.
        cut.WaitForAssertion(() => Assert.Equal("en", cut.Find(".card").GetAttribute("lang")));
        Assert.Empty(cut.FindAll(".modal"));
    }

    [Fact]
    public async Task TextToHtml_makes_headings_lists_and_paragraphs_of_the_body()
    {
        await using var ctx = new AppTestContext();
        ctx.Storage["language"] = "EN";
        // Traced through the assertions: "Title" before the blank line becomes the h4, "Items:"
        // and "Middle" become divs, "- a" and "-b" become list items without the dash, and the
        // final "Last" becomes a paragraph. The body mixes CRLF and LF line breaks.
        var cut = ctx.Render<TextToHtml>(p => p.Add(c => c.Header, "Terms").Add(c => c.Body, "Title\r\n\r\nItems:\n- a\n-b\nMiddle\nLast"));

        cut.WaitForAssertion(() => Assert.Equal("Terms", cut.Find("h2#policy-header").TextContent));
        Assert.Equal("Title", cut.Find("h4").TextContent);
        Assert.Equal(["Items:", "Middle"], cut.FindAll(".card-body > div").Select(e => e.TextContent));
        Assert.Equal(["a", "b"], cut.FindAll("ul li").Select(e => e.TextContent));
        Assert.Equal("Last", cut.Find("p").TextContent);
    }

    [Fact]
    public async Task About_on_the_home_page_shows_app_versions_contact_and_legal_texts_then_closes()
    {
        await using var ctx = new AppTestContext();
        ctx.Storage["language"] = "AR";
        var routes = ctx.Render<Routes>();
        var appState = ctx.Services.GetRequiredService<IAppStateBase>();
        // The label is looked up through appState.T because, with AR stored, the button text is
        // translated.
        routes.WaitForAssertion(() => routes.FindAll("button").First(b => b.TextContent.Trim() == appState.T("About")).Click());

        // Two separate cards in Arabic must each contain list items.
        routes.WaitForAssertion(() => Assert.Equal(2, routes.FindAll(".modal .card[lang=ar] .card-body li").Select(li => li.Closest(".card")).Distinct().Count()));
        var modal = routes.Find(".modal");
        Assert.Equal("galteVio", modal.QuerySelector(".card-title")!.TextContent);
        // The app version appears as a green badge in the table.
        Assert.Equal("1.0.0", modal.QuerySelector("tbody .badge.bg-success")!.TextContent);
        Assert.Contains(modal.QuerySelectorAll("a"), a => a.GetAttribute("href") == "mailto:support@galteVio.ch");
        routes.FindAll(".modal button").First(b => b.TextContent.Trim() == "Close").Click();
        routes.WaitForAssertion(() => Assert.Empty(routes.FindAll(".modal")));
    }

    [Theory]
    [InlineData(typeof(Help2FA), null, "FR")]
    [InlineData(typeof(HelpAccount), "DE", "DE")]
    public async Task Help_page_renders_headings_lists_and_its_manual_link_in_the_stored_or_given_language(Type page, string? given, string shown)
    {
        await using var ctx = new AppTestContext();
        ctx.Storage["language"] = "FR";
        var cut = RenderOf(ctx, page, given is null ? null : new() { ["Language"] = given });

        // Help2FA gets no parameter and uses the stored FR, while HelpAccount is given DE. Either
        // way, an h5 must be followed directly by a list.
        cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll($".card[lang={shown.ToLower()}] h5 + ul li")));
        // The manual link names the PDF with the upper-case language code.
        Assert.Contains($"UserGuide_{shown}.pdf", cut.Markup);
    }

    [Fact]
    public async Task Help_thumbnail_opens_the_full_size_overlay_and_back_closes_it()
    {
        await using var ctx = new AppTestContext();
        ctx.Storage["language"] = "FR";
        var cut = ctx.Render<Help2FA>();

        // Clicked inside the wait because the thumbnail appears only after the language has
        // loaded.
        cut.WaitForAssertion(() => cut.Find("img[src='_content/Shared/img/video_2FA.gif']").Click());
        cut.WaitForAssertion(() => Assert.Equal("_content/Shared/img/video_2FA.gif", cut.Find("[role=dialog] img").GetAttribute("src")));
        cut.Find("[role=dialog] button").Click();
        cut.WaitForAssertion(() => Assert.Empty(cut.FindAll("[role=dialog]")));
    }

    [Theory]
    [InlineData("设置流程：")]
    public async Task Help_makes_a_heading_and_list_of_a_line_ending_in_a_colon(string heading)
    {
        await using var ctx = new AppTestContext();
        // The heading line ends in a full-width colon, which must count as a colon too. The markup
        // inside a list item is kept, as the b element shows.
        var cut = ctx.Render<Help>(p => p.Add(c => c.Language, "ZH").Add(c => c.DocumentBody, heading + "\n- <b>a</b>\n-b\nEnd"));

        cut.WaitForAssertion(() => Assert.Equal(heading, cut.Find("h5").TextContent));
        Assert.Equal(["a", "b"], cut.FindAll("ul li").Select(e => e.TextContent));
        Assert.Equal("a", cut.Find("li b").TextContent);
        Assert.Equal("End", cut.Find("p").TextContent);
    }

    [Fact]
    public async Task Donate_on_the_web_is_a_new_tab_link_to_the_chosen_method_and_amount()
    {
        await using var ctx = new AppTestContext();
        var cut = ctx.Render<Donate>();
        // The link is looked up again on each use because a render replaces the element.
        var link = () => cut.Find("a.btn");
        // With nothing chosen, the link points to "#" and is marked disabled both by aria-disabled
        // and by its class.
        Assert.Equal(("#", "true"), (link().GetAttribute("href"), link().GetAttribute("aria-disabled")));
        Assert.Contains("disabled", link().ClassList);

        cut.FindAll("input[type=radio]")[1].Change("stripe");
        cut.FindAll("input[type=radio]")[4].Change("10");
        // The second radio sets the method and the fifth the amount, and the href is built from
        // both.
        Assert.Equal("https://buy.stripe.com/STRIPE_PAYMENT_LINK_10", link().GetAttribute("href"));
        Assert.Equal(("_blank", "false"), (link().GetAttribute("target"), link().GetAttribute("aria-disabled")));
        Assert.DoesNotContain("disabled", link().ClassList);
    }

    [Fact]
    public async Task Donate_on_a_native_platform_hands_the_link_to_the_system_browser()
    {
        await using var ctx = new AppTestContext("Android");
        var cut = ctx.Render<Donate>();
        // On a native platform a button replaces the link, and it stays disabled until an amount
        // is chosen.
        Assert.True(cut.Find("button").HasAttribute("disabled"));

        cut.FindAll("input[type=radio]")[3].Change("5");
        cut.Find("button").Click();
        var opened = ctx.JSInterop.Invocations["open"];
        // Only the amount radio is changed, yet the opened link carries a method, so a method is
        // already set here. The link goes to the script open call instead of a new tab.
        Assert.Equal("https://www.paypal.com/ncp/payment/PAYPAL_PAYMENT_LINK_5", Assert.Single(opened).Arguments[0]);
    }
}
