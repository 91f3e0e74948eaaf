/*
 * Renders a card with an optional header and a body built from plain text, where each Body line
 * becomes a heading, list or plain block. OnParametersSetAsync resolves Language and then splits
 * Body into BodyBlocks. It tries the selected language first, then the stored value, then the
 * configured default. BuildRenderTree draws nothing until Language is set, then picks each block's
 * element by looking at the line after it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using p11.UI;
using p11.UI.Services;
using System;
using System.Threading.Tasks;

namespace galteVio.Shared.Pages.Common;

public class TextToHtml : ComponentBase
{
    [Parameter]
    public string Header { get; set; } = string.Empty;

    [Parameter]
    public string Body { get; set; } = string.Empty;

    [Parameter]
    public string[] BodyBlocks { get; set; }

    [Parameter]
    public bool IsHeaderHidden { get; set; }

    [Inject]
    protected BlazorCore.Services.Platform.IPlatformBase _platform { get; set; }

    [Inject]
    private BlazorCore.Services.Platform.IPlatformStorageBase _platformStorage { get; set; }

    [Inject]
    private BlazorCore.Services.GlobalState.IGlobalStateBase _globalState { get; set; }

    [Inject]
    private BlazorCore.Services.AppState.IAppStateBase _appState { get; set; }

    [Inject]
    private IMessageBoxService _messageBoxService { get; set; }
    /// <summary>
    /// Not a parameter: OnParametersSetAsync fills it, and once it is non-blank it is not looked up
    /// again.
    /// </summary>
    public string Language { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The awaited delay makes the first render happen before Language is resolved, so that
        // pass is empty. ComponentBase renders again when OnParametersSetAsync completes. If no
        // language is ever found, nothing is shown.
        if (Language is null)
            return;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "card");
        builder.AddAttribute(2, "role", "region");
        builder.AddAttribute(3, "aria-labelledby", IsHeaderHidden ? null : "policy-header");
        // "SRL" becomes "sr-Latn", "SRC" becomes "sr-Cyrl", and any other code is lower-cased,
        // e.g. "EN" becomes "en".
        builder.AddAttribute(4, "lang", Language switch { "SRL" => "sr-Latn", "SRC" => "sr-Cyrl", _ => Language.ToLower() });
        builder.AddAttribute(5, "tabindex", "0");

        if (!IsHeaderHidden)
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "card-header");
            builder.OpenElement(8, "h2");
            builder.AddAttribute(9, "id", "policy-header");
            builder.AddContent(10, Header);
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "card-body");
        builder.AddAttribute(13, "aria-live", "polite");
        builder.AddAttribute(14, "role", "article");

        if (BodyBlocks is not null)
        {
            var index = 0;
            // Example: ["Title", "", "Intro:", "- a", "- b", "End"] gives an h4 "Title"; the empty
            // line is skipped. "Intro:" becomes a div followed by a ul with "a" and "b", and
            // "End", as the last element, becomes a p.
            while (index < BodyBlocks.Length)
            {
                var block = BodyBlocks[index];
                if (string.IsNullOrEmpty(block))
                {
                    index++;
                    continue;
                }

                // Empty elements are skipped before this check, so if Body ends with a line break,
                // ["Text", ""], the last text line is judged by its empty successor and renders as
                // h4, not p.
                if (index + 1 >= BodyBlocks.Length)
                {
                    //The last block is rendered as a paragraph
                    builder.OpenElement(24, "p");
                    builder.AddContent(25, block);
                    builder.CloseElement();
                }
                else if (string.IsNullOrEmpty(BodyBlocks[index + 1]))
                {
                    //A block followed by an empty line is a heading
                    builder.OpenElement(15, "h4");
                    builder.AddContent(16, block);
                    builder.CloseElement();
                }
                else if (BodyBlocks[index + 1].StartsWith("-"))
                {
                    //A block followed by lines starting with "-" introduces a list
                    builder.OpenElement(17, "div");
                    builder.AddContent(18, block);
                    builder.CloseElement();

                    builder.OpenElement(19, "ul");
                    index++;
                    while (index < BodyBlocks.Length && BodyBlocks[index].StartsWith("-"))
                    {
                        builder.OpenElement(20, "li");
                        builder.AddContent(21, BodyBlocks[index].Substring(1).Trim());
                        builder.CloseElement();
                        index++;
                    }
                    builder.CloseElement();
                    // The inner loop already moved index past the list, and an empty or non-dash
                    // line ends it. Skipping the index++ below keeps that line from being dropped.
                    continue;
                }
                else
                {
                    builder.OpenElement(22, "div");
                    builder.AddContent(23, block);
                    builder.CloseElement();
                }

                index++;
            }
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    protected override async Task OnParametersSetAsync()
    {
        await Task.Delay(30);
        if (string.IsNullOrWhiteSpace(Language))
        {
            // If either is null, Language stays unset and the card never renders.
            if (_appState.Catalog.LocalStorage is not null && _platformStorage is not null)
            {
                if (_appState.HasSelectedLanguage())
                    Language = _appState.SelectedLanguage;
                else
                {
                    var getLanguageRes = await _platformStorage.GetAsync(_appState.Catalog.LocalStorage.language);
                    if (getLanguageRes != null && string.IsNullOrEmpty(getLanguageRes.out_err) && !string.IsNullOrEmpty(getLanguageRes.out_value_str))
                        Language = getLanguageRes.out_value_str;
                    else
                    {
                        // A storage error is shown and awaited before falling back to the default.
                        // A missing or empty value without an error falls back without a message.
                        if (getLanguageRes != null && !string.IsNullOrEmpty(getLanguageRes.out_err))
                            await _messageBoxService.ShowOkAsync(_appState?.T("Error") ?? "Error", _appState?.T(_globalState != null ? _globalState.ConfigGeneral.ErrorText : "We’re sorry, but an error occurred!") + " " + getLanguageRes.out_err);

                        //Default language is displayed when the value is NULL or ""
                        Language = _globalState.ConfigGeneral.DefaultLanguage;
                    }
                }
            }
        }
        // Runs on every parameter set and replaces any BodyBlocks a parent passed. "\r\n" is
        // listed first so a Windows line ending counts as one break. Otherwise "a\r\nb" would give
        // ["a", "", "b"] and turn "a" into a heading.
        BodyBlocks = Body.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
    }
}
