/*
 * Builds the layout markup inside an AuthorizeView. Authorized users get a full-height flex column
 * holding the main section and a fixed footer, while others get only the main section. Both
 * branches render nothing inside when _appState is null. The footer shows connectivity and storage
 * indicators and, on small screens, a logo button that opens the About view through the event
 * aggregator.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using p11.UI.Services;
using p11.UI;
using System;
using BlazorCore.Services;
using BlazorCore.Services.Platform;
using galteVio.Shared.Pages.Common.Platform;

namespace galteVio.Shared.Layout;
public partial class MainLayout : LayoutComponentBase, IDisposable
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Sequence numbers are fixed literals per source position so the renderer can diff
        // updates; keep them unique and unchanged when editing.
        __builder.OpenComponent<AuthorizeView>(0);
        __builder.AddAttribute(1, "Authorized", (RenderFragment<AuthenticationState>)((context) => (__builder2) =>
        {
            __builder2.OpenElement(2, "div");
            __builder2.AddAttribute(3, "class", "page d-flex flex-column");
            __builder2.AddAttribute(4, "style", "min-height: 90vh;");
            if (_appState != null)
            {
                __builder2.AddContent(5, mainSection());
                __builder2.AddContent(6, footerSection());
            }
            __builder2.CloseElement();
        }));
        __builder.AddAttribute(7, "NotAuthorized", (RenderFragment<AuthenticationState>)((context) => (__builder2) =>
        {
            if (_appState != null)
            {
                __builder2.AddContent(8, mainSection());
            }
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Wraps Body, the routed page content, in main and article elements; both authorization
    /// branches use it.
    /// </summary>
    private RenderFragment mainSection()
    {
        return (__builder) =>
        {
            __builder.OpenElement(9, "main");

            __builder.OpenElement(10, "article");
            __builder.AddAttribute(11, "class", "content px-2");
            __builder.AddContent(12, Body);
            __builder.CloseElement();

            __builder.CloseElement();
        };
    }
    private RenderFragment footerSection()
    {
        return (__builder) =>
        {
            __builder.OpenElement(13, "footer");
            __builder.AddAttribute(14, "class", "border-top footer text-muted p-1 bg-body shadow-sm mt-auto");
            // Fixed positioning keeps the footer in place while the page scrolls.
            __builder.AddAttribute(15, "style", "position: fixed;");
            __builder.OpenElement(16, "div");
            __builder.AddAttribute(17, "class", "container-fluid d-flex justify-content-between align-items-center");
            __builder.OpenElement(18, "div");
            __builder.AddAttribute(19, "class", "d-flex justify-content-start gap-4");

            __builder.OpenComponent<ConnectivityStatus>(20);
            __builder.CloseComponent();
            __builder.AddMarkupContent(21, "\r\n                    ");
            __builder.OpenComponent<StorageLocation>(22);
            __builder.CloseComponent();

            __builder.CloseElement();
            __builder.AddMarkupContent(23, "\r\n                ");

            __builder.OpenElement(24, "div");
            // d-md-none hides the logo from the medium breakpoint up, so it shows only on narrow
            // screens.
            __builder.AddAttribute(25, "class", "d-md-none");

            __builder.OpenElement(26, "div");
            __builder.AddAttribute(27, "class", "tpc-logo");
            __builder.AddAttribute(28, "style", "transform: scale(0.7);");
            // Clicking the logo asks the event aggregator to open the About view; role, tabindex
            // and the translated aria-label expose the div as a focusable button to assistive
            // tools.
            __builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                _eventAggregator.OpenAboutHome();
            }));
            __builder.AddAttribute(30, "role", "button");
            __builder.AddAttribute(31, "tabindex", "0");
            __builder.AddAttribute(32, "aria-label", _appState.T("About app"));

            __builder.OpenElement(33, "span");
            __builder.AddAttribute(34, "class", "tpc-logo-text");
            // The label text is the application name from the general configuration in global
            // state.
            __builder.AddContent(35, _globalState.ConfigGeneral.ApplicationName);

            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        };
    }
}
