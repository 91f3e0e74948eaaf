/*
 * Renders a help document passed in as lines of text, turning each line into a line break, a media
 * row, a heading with a list, or a paragraph, and shows a full-size image preview in an overlay.
 * OnParametersSetAsync splits DocumentBody into BodyBlocks, and BuildRenderTree walks those blocks
 * on every render. Nothing inside the card renders until Language is set. Clicking a media
 * thumbnail stores its path in imgUrl, hides the native header and footer through app state and
 * opens the overlay, whose close handler shows them again. The overlay is always added to the
 * tree; only its Visible value changes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using p11.UI;
using System;
using System.IO;
using System.Threading.Tasks;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.AppState;
using BlazorCore.Services.Platform;
using BlazorCore.Services.SqlClient;
using p11.UI.Services;

namespace galteVio.Shared.Pages.Common
{
    /// <summary>
    /// Displays help documents in the selected language.
    /// The HTML content is supposed to be provided by the calling component.
    /// </summary>
    public class Help : ComponentBase
    {
        /// <summary>
        /// Path of the thumbnail last clicked; the overlay's child image reads it, so it is set
        /// before isPreviewOpen turns true.
        /// </summary>
        private string imgUrl = string.Empty;

        /// <summary>
        /// Passed, together with _iconForDevice, to the overlay as its device and its close-button
        /// icon.
        /// </summary>
        private NativeDevice _nativeDevice = NativeDevice.Offline;
        // Point to NativeDevice icon in the Shared project.
        private string _iconForDevice = string.Empty;

        // Is the preview is open?
        private bool isPreviewOpen = false;

        /// <summary>
        /// The language that will be used for header and body text.
        /// </summary>
        [Parameter]
        public string? Language { get; set; }

        /// <summary>
        /// The Title of the Help page (optional).
        /// </summary>
        [Parameter]
        public string? Title { get; set; }

        /// <summary>
        /// The Body of the Help page.
        /// </summary>
        [Parameter]
        public string? DocumentBody { get; set; }

        [Inject] protected IPlatformBase? _platform { get; set; }
        [Inject] private IGlobalStateBase? _globalState { get; set; }
        [Inject] private IAppStateBase? _appState { get; set; }

        /// <summary>
        /// Lines of DocumentBody, empty ones included; null until a non-blank body arrives, and the
        /// body is skipped while it is null.
        /// </summary>
        private string[] BodyBlocks { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Language != null)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "card h-100");
                builder.AddAttribute(2, "role", "region");
                builder.AddAttribute(3, "aria-labelledby", "terms-header");
                // Maps the app's codes to language tags: SRL gives sr-Latn, SRC gives sr-Cyrl, and
                // any other code is lowercased, so DE becomes de.
                builder.AddAttribute(4, "lang", Language switch { "SRL" => "sr-Latn", "SRC" => "sr-Cyrl", _ => Language.ToLower() });
                builder.AddAttribute(5, "tabindex", "0");

                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "card-body mt-0 h-100");
                builder.AddAttribute(8, "style", "overflow-y: auto;");
                builder.AddAttribute(9, "aria-live", "polite");
                builder.AddAttribute(10, "role", "article");

                if (BodyBlocks != null)
                {
                    // A for loop is used because the list branch advances index itself to consume
                    // the dash lines.
                    for (int index = 0; index < BodyBlocks.Length; index++)
                    {
                        string block = BodyBlocks[index];

                        if (string.IsNullOrEmpty(block))
                        {
                            // Empty lines, kept by the split, render as line breaks, so two blank
                            // lines in a row give two breaks.
                            builder.AddMarkupContent(11, "<br>");
                        }
                        else if (block.StartsWith("_content/") || block.StartsWith("https://"))
                        {
                            // A media line holds an image path and/or a link, separated by ';'
                            string[] parts = block.Split(";", StringSplitOptions.RemoveEmptyEntries);
                            // Later parts overwrite earlier ones, so if one line holds two images
                            // only the last is shown.
                            string img = string.Empty;
                            string link = string.Empty;
                            foreach (string part in parts)
                            {
                                string item = part.Trim();
                                if (item.StartsWith("_content/") || item.EndsWith(".gif", StringComparison.OrdinalIgnoreCase))
                                {
                                    img = item;
                                }
                                else if (!string.IsNullOrEmpty(item))
                                {
                                    link = item;
                                }
                            }

                            builder.OpenElement(12, "div");
                            builder.AddAttribute(13, "class", "my-4");

                            builder.OpenElement(14, "h6");
                            builder.AddAttribute(15, "class", "mb-3");
                            // Picks one of three heading texts: both parts present, image only, or
                            // otherwise link only.
                            builder.AddContent(16, img.Length > 0 && link.Length > 0
                                ? _appState.T("Add.-infos (Video, link):")
                                : img.Length > 0 ? _appState.T("Video:") : _appState.T("Link:"));
                            builder.CloseElement();

                            builder.OpenElement(18, "div");
                            builder.AddAttribute(19, "class", "d-flex align-items-center");

                            if (!string.IsNullOrEmpty(img))
                            {
                                builder.OpenElement(20, "img");
                                builder.AddAttribute(21, "src", img);
                                builder.AddAttribute(22, "alt", _appState.T("Video"));
                                builder.AddAttribute(23, "class", "me-4 rounded");
                                // Captures this line's img, so each thumbnail opens its own image;
                                // the native header and footer are hidden before the overlay
                                // opens.
                                builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                                {
                                    imgUrl = img;
                                    _appState.HideModalNativeHeaderFooter(true);
                                    isPreviewOpen = true;
                                }));
                                builder.AddAttribute(25, "style", "width: 60px; height: 60px; cursor: pointer;");
                                builder.CloseElement();
                            }

                            if (!string.IsNullOrEmpty(link))
                            {
                                builder.OpenElement(26, "a");
                                builder.AddAttribute(27, "href", link);
                                builder.AddAttribute(28, "target", "_blank");
                                builder.AddAttribute(29, "class", "btn btn-outline-secondary d-flex align-items-center justify-content-center p-0");
                                builder.AddAttribute(30, "style", "width: 60px; height: 60px; font-size: 1.5rem;");
                                builder.AddAttribute(31, "aria-label", _appState.T("Link"));
                                builder.AddMarkupContent(32, "<i class=\"bi bi-link-45deg\"></i>");
                                builder.CloseElement();
                            }

                            builder.CloseElement();
                            builder.CloseElement();
                            // Each media line ends with a rule that separates it from the next
                            // block.
                            builder.AddMarkupContent(33, "<hr>");
                        }
                        else if (index + 1 < BodyBlocks.Length)
                        {
                            // A line ending with ':' or '：' followed by lines starting with '-' becomes a list
                            if (!string.IsNullOrEmpty(block) && (block.EndsWith(":") || block.EndsWith("：")) && BodyBlocks[index + 1].StartsWith("-"))
                            {
                                builder.OpenElement(34, "h5");
                                // Blocks are cast to MarkupString, so HTML inside a line is
                                // rendered as HTML rather than shown as text.
                                builder.AddContent(35, (MarkupString)block);
                                builder.CloseElement();

                                builder.OpenElement(37, "ul");
                                // Steps past the heading line; the inner loop then writes one li
                                // for each following line that starts with '-', dropping that
                                // first character and trimming the rest.
                                index++;
                                for (; index < BodyBlocks.Length && BodyBlocks[index].StartsWith("-"); index++)
                                {
                                    builder.OpenElement(38, "li");
                                    builder.AddContent(39, (MarkupString)BodyBlocks[index].Substring(1).Trim());
                                    builder.CloseElement();
                                }
                                // Steps back one so that the outer loop's increment lands on the
                                // first line after the list. For 'Steps:', '-a', '-b', 'End' at
                                // index 0, the inner loop stops at 3, this sets 2, and the outer
                                // loop resumes at 3 with 'End'.
                                index--;
                                builder.CloseElement();
                            }
                            else
                            {
                                builder.OpenElement(40, "p");
                                builder.AddContent(41, (MarkupString)block);
                                builder.CloseElement();
                            }
                        }
                        else
                        {
                            // A last line that is neither empty nor media has no next line to
                            // start a list, so it becomes a paragraph.
                            builder.OpenElement(42, "p");
                            builder.AddContent(43, (MarkupString)block);
                            builder.CloseElement();
                        }
                    }
                }

                builder.CloseElement();
                builder.CloseElement();
            }

            // Overlay for the image preview. Visible follows isPreviewOpen and VisibleChanged
            // writes it back, so closing from inside the overlay keeps the field in step.
            builder.OpenComponent<P11OverlayNative>(44);
            builder.AddComponentParameter(45, "OnClose", EventCallback.Factory.Create(this, () =>
            {
                // Shows the native header and footer again; they were hidden when the thumbnail
                // was clicked.
                _appState.HideModalNativeHeaderFooter(false);
            }));
            builder.AddComponentParameter(46, "NativeDevice", _nativeDevice);
            // Uses the translated 'Help' when no Title is given.
            builder.AddComponentParameter(47, "Title", Title ?? _appState.T("Help"));
            builder.AddComponentParameter(48, "CloseButtonText", _appState.T("back"));
            builder.AddComponentParameter(49, "CloseButtonIconCss", _iconForDevice);
            builder.AddComponentParameter(50, "ShowHeaderSeparator", false);
            builder.AddComponentParameter(51, "CssClassContent", "p-0");
            builder.AddComponentParameter(52, "Visible", isPreviewOpen);
            builder.AddComponentParameter(53, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => isPreviewOpen = value));
            builder.AddComponentParameter(54, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenElement(55, "img");
                childBuilder.AddAttribute(56, "src", imgUrl);
                childBuilder.AddAttribute(57, "class", "w-100 h-100");
                childBuilder.AddAttribute(58, "style", "object-fit: contain;");
                childBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }

        protected override async Task OnParametersSetAsync()
        {
            // Awaiting lets Blazor render once with the current BodyBlocks, and it renders again
            // when this method finishes.
            await Task.Delay(30);
            if (!string.IsNullOrWhiteSpace(DocumentBody))
            {
                // Listing \r\n before \r and \n makes a Windows line break count once, and None
                // keeps empty lines so they render as breaks. A null or whitespace-only body
                // leaves BodyBlocks as it was.
                BodyBlocks = DocumentBody.Split(["\r\n", "\r", "\n"], StringSplitOptions.None);
            }
        }
    }
}
