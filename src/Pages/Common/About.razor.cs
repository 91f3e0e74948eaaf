using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using BlazorCore.Constants;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.CommonDB;
using BlazorCore.Services.Platform;
using BlazorCore.Services.AppState;
using BlazorCore.Services.SignalR;
using BlazorCore.Models.BaseComponent;
using BlazorCore.Models.Common;
using BlazorCore.Models.Common.KeyValue;
using BlazorCore.Models.Common.SignalR;
using BlazorCore.Models.Common.UserSettings;
using BlazorCore.Models.Custom;
using BlazorCore.Models.CustomPage;
using BlazorCore.Models.Request;
using BlazorCore.Models.Response;
using BlazorCore.Models.Table;
using BlazorCore.Models.Validations;
using BlazorCore.Pages.Common.QuickActionsUI;
using p11.UTIL.Common.Password;
using galteVio.Shared.Pages.Common;
using p11.UI;
using System;
using System.Threading.Tasks;

namespace galteVio.Shared.Pages.Common
{
    /// <summary>
    /// The component has no markup file of its own, and all output comes from BuildRenderTree. Each
    /// sequence number is a fixed literal per call site, which the renderer uses to diff one render
    /// against the next, so new calls need numbers not already used here.
    /// </summary>
    public class About : ComponentBase
    {
        /// <summary>
        /// In this component the only value ever sent is false, from HandleCancel. A parent using
        /// two-way binding on a Visible flag therefore sees it switch off when the user closes the
        /// panel.
        /// </summary>
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
        [Parameter] public EventCallback OnClose { get; set; }
        [Inject] private IPlatformBase _platform { get; set; }
        [Inject] private IGlobalStateBase _globalState { get; set; }
        [Inject] private IAppStateBase _appState { get; set; }
        [Parameter] public string CssClassModalContent { get; set; } = string.Empty;

        /// <summary>
        /// The outer container div wraps both hover cards and is closed before the Close button is
        /// added, so the button sits below the container rather than inside it.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container py-2");

            // Application info and version history
            builder.OpenComponent<P11HoverEffect>(2);
            // Both cards use the Lift variant, so they behave the same when hovered.
            builder.AddComponentParameter(3, "HoverEffectVariant", HoverEffectVariant.Lift);
            // The card markup is handed over as a ChildContent fragment, so it is built only when
            // the hover component renders its child content, and it reads the injected state at
            // that moment.
            builder.AddAttribute(4, "ChildContent", new RenderFragment(card =>
            {
                card.OpenElement(5, "div");
                card.AddAttribute(6, "class", "card shadow-sm mb-4");
                // The name, version and description block is skipped when _appState is null, while
                // the card frame and the history accordion below are still emitted.
                if (_appState != null)
                {
                    card.OpenElement(7, "div");
                    card.AddAttribute(8, "class", "card-body text-center");
                    card.OpenElement(9, "h2");
                    card.AddAttribute(10, "class", "h5 card-title mb-2");
                    // The application name and version are printed verbatim. Only the description
                    // goes through T, so the configured description acts as a translation key.
                    card.AddContent(11, _globalState.ConfigGeneral.ApplicationName);
                    card.CloseElement();
                    // Whitespace markup keeps the spacing between inline elements the same as in
                    // hand-written markup.
                    card.AddMarkupContent(12, "\r\n                    ");
                    card.OpenElement(13, "p");
                    card.AddAttribute(14, "class", "text-muted mb-2");
                    card.AddContent(15, _globalState.ConfigGeneral.AppVersion);
                    card.CloseElement();
                    card.AddMarkupContent(16, "\r\n                    ");
                    card.OpenElement(17, "p");
                    card.AddAttribute(18, "class", "card-text");
                    card.AddContent(19, _appState.T(_globalState.ConfigGeneral.ApplicationDescription));
                    card.CloseElement();
                    card.CloseElement();
                }

                // The history accordion sits inside the card div after the body block. Its Title
                // and ChildContent are separate fragments that the accordion decides when to
                // render.
                card.OpenComponent<P11AccordionNative>(20);
                card.AddAttribute(21, "Title", new RenderFragment(title =>
                {
                    title.OpenElement(22, "span");
                    title.AddContent(23, _appState.T("Version history"));
                    title.CloseElement();
                }));
                card.AddAttribute(24, "ChildContent", new RenderFragment(history =>
                {
                    history.OpenElement(25, "div");
                    history.AddAttribute(26, "class", "container");
                    history.OpenElement(27, "div");
                    history.AddAttribute(28, "class", "card shadow-sm");
                    history.OpenElement(29, "div");
                    history.AddAttribute(30, "class", "card-body p-0");
                    history.OpenElement(31, "div");
                    history.AddAttribute(32, "class", "small");
                    // The height cap of 300px makes long change logs scroll inside the accordion.
                    // The sticky-top class on the header row keeps the column titles visible while
                    // scrolling.
                    history.AddAttribute(33, "style", "max-height: 300px; overflow-y: auto;");
                    // When _appState or its VersionChangeLog is null, the whole table is left out,
                    // but the scroll box and the current-version footer are still rendered.
                    if (_appState?.Data.VersionChangeLog != null)
                    {
                        history.OpenElement(34, "table");
                        history.AddAttribute(35, "class", "table table-hover mb-0 align-middle");
                        history.OpenElement(36, "thead");
                        history.AddAttribute(37, "class", "table-light sticky-top");
                        history.OpenElement(38, "tr");
                        history.OpenElement(39, "th");
                        history.AddAttribute(40, "style", "width: 25%;");
                        history.AddContent(41, _appState.T("Details"));
                        history.CloseElement();
                        history.AddMarkupContent(42, "\r\n                                                    ");
                        history.OpenElement(43, "th");
                        history.AddContent(44, _appState.T("Changes"));
                        history.CloseElement();
                        history.CloseElement();
                        history.CloseElement();
                        history.AddMarkupContent(45, "\r\n                                            ");
                        history.OpenElement(46, "tbody");
                        // Rows appear in the order the list holds them, with no sorting or
                        // filtering applied here.
                        foreach (VersionChangeLog entry in _appState.Data.VersionChangeLog)
                        {
                            // An entry whose Version equals the configured AppVersion gets a green
                            // badge, and every other entry gets a grey one. For example, with
                            // AppVersion "2.1", the entry "2.1" is green and "2.0" is grey. The
                            // comparison is exact string equality.
                            string badgeClass = entry.Version == _globalState.ConfigGeneral.AppVersion ? "bg-success" : "bg-secondary";
                            // Every loop iteration reuses sequence numbers 47 to 58. The diff then
                            // matches rows by position, which is the normal pattern for loops in
                            // hand-built render trees.
                            history.OpenElement(47, "tr");
                            history.OpenElement(48, "td");
                            // An entry with an empty Version gets no badge line, but its date cell
                            // and change text are still shown.
                            if (entry.Version != string.Empty)
                            {
                                history.OpenElement(49, "div");
                                history.OpenElement(50, "span");
                                history.AddAttribute(51, "class", "badge " + badgeClass + " rounded-pill");
                                history.AddContent(52, entry.Version);
                                history.CloseElement();
                                history.CloseElement();
                            }
                            history.OpenElement(53, "div");
                            history.AddAttribute(54, "class", "text-muted small");
                            // Date and ChangeLog are added as plain content, so the renderer shows
                            // any markup in them as text.
                            history.AddContent(55, entry.Date);
                            history.CloseElement();
                            history.CloseElement();
                            history.AddMarkupContent(56, "\r\n                                                        ");
                            history.OpenElement(57, "td");
                            history.AddContent(58, entry.ChangeLog);
                            history.CloseElement();
                            history.CloseElement();
                        }
                        // These two calls close tbody and table, which are opened only inside the
                        // null check, so they have to stay inside it.
                        history.CloseElement();
                        history.CloseElement();
                    }
                    // This closes the scroll box and the card body. The footer that follows is
                    // therefore inside the card but outside the scrolling area.
                    history.CloseElement();
                    history.CloseElement();
                    history.AddMarkupContent(59, "\r\n                            ");
                    history.OpenElement(60, "div");
                    history.AddAttribute(61, "class", "card-footer text-muted text-end");
                    // The label is translated, the space is a separate content node, and the
                    // version comes from ConfigGeneral. This is the same value the badge
                    // comparison uses.
                    history.AddContent(62, _appState.T("Current version:"));
                    history.AddContent(63, " ");
                    history.OpenElement(64, "strong");
                    history.AddContent(65, _globalState.ConfigGeneral.AppVersion);
                    history.CloseElement();
                    history.CloseElement();
                    history.CloseElement();
                    history.CloseElement();
                }));
                card.CloseComponent();
                card.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(66, "\r\n\r\n    \r\n    ");

            // Developer, contact and legal sections
            builder.OpenComponent<P11HoverEffect>(67);
            builder.AddComponentParameter(68, "HoverEffectVariant", HoverEffectVariant.Lift);
            builder.AddAttribute(69, "ChildContent", new RenderFragment(card =>
            {
                card.OpenElement(70, "div");
                card.AddAttribute(71, "class", "card shadow-sm mb-4");
                card.OpenElement(72, "div");
                card.AddAttribute(73, "class", "card-body");
                card.OpenElement(74, "div");
                card.AddAttribute(75, "class", "row");

                card.OpenElement(76, "div");
                // The Bootstrap classes stack the two columns below the md breakpoint. The bottom
                // margin applies only in that stacked layout.
                card.AddAttribute(77, "class", "col-md-6 mb-4 mb-md-0");
                card.OpenElement(78, "h3");
                card.AddAttribute(79, "class", "h6 card-title mb-3");
                card.AddContent(80, _appState.T("Developed by"));
                card.CloseElement();
                card.AddMarkupContent(81, "\r\n\r\n                        ");
                card.OpenElement(82, "div");
                card.AddAttribute(83, "class", "d-flex align-items-center mb-3");
                card.OpenElement(84, "div");
                // The company name is fixed markup and is not translated, unlike the subtitle
                // below it.
                card.AddMarkupContent(85, "<strong>Example Software</strong>\r\n                                ");
                card.OpenElement(86, "p");
                card.AddAttribute(87, "class", "text-muted mb-0");
                card.AddContent(88, _appState.T("Family business – father and sons"));
                card.CloseElement();
                card.CloseElement();
                card.CloseElement();
                card.CloseElement();
                card.AddMarkupContent(89, "\r\n\r\n                    \r\n                    ");

                card.OpenElement(90, "div");
                card.AddAttribute(91, "class", "col-md-6");
                card.OpenElement(92, "h3");
                card.AddAttribute(93, "class", "h6 card-title mb-3");
                card.AddContent(94, _appState.T("Contact"));
                card.CloseElement();
                card.AddMarkupContent(95, "\r\n\r\n                        ");
                card.OpenElement(96, "div");
                card.AddAttribute(97, "class", "mb-2");
                // The E-Mail and Webseite labels are fixed markup strings and are not passed
                // through T.
                card.AddMarkupContent(98, "<strong>E-Mail:</strong>\r\n                            ");
                card.OpenElement(99, "a");
                // The mail target and the visible address are both built from
                // ConfigGeneral.Company with a fixed .ch suffix, so changing Company changes the
                // link and its text together.
                card.AddAttribute(100, "href", "mailto:support@" + _globalState.ConfigGeneral.Company + ".ch");
                card.AddAttribute(101, "class", "text-decoration-none");
                card.AddContent(102, "support@" + _globalState.ConfigGeneral.Company + ".ch");
                card.CloseElement();
                card.CloseElement();
                card.AddMarkupContent(103, "\r\n\r\n                        ");
                card.OpenElement(104, "div");
                card.AddAttribute(105, "class", "mb-2");
                card.AddMarkupContent(106, "<strong>Webseite:</strong>\r\n                            ");
                card.OpenElement(107, "a");
                // The website link is built from the same Company value and opens in a new tab
                // because of target _blank.
                card.AddAttribute(108, "href", "https://" + _globalState.ConfigGeneral.Company + ".ch");
                card.AddAttribute(109, "class", "text-decoration-none");
                card.AddAttribute(110, "target", "_blank");
                card.AddContent(111, _globalState.ConfigGeneral.Company + ".ch");
                card.CloseElement();
                card.CloseElement();
                card.CloseElement();
                // These two calls close the contact column and then the row. The footer below
                // therefore stays inside the card body but spans its full width.
                card.CloseElement();
                card.AddMarkupContent(113, "\r\n\r\n                \r\n                ");

                card.OpenElement(114, "div");
                card.AddAttribute(115, "class", "card-footer border-0 text-center mt-2");
                // The team block is one static markup string with image paths under
                // _content/BlazorCore, the static asset root of that library. It is not translated
                // and not driven by any data.
                card.AddMarkupContent(116,
                    "<div class=\"row justify-content-center gap-5 mt-4\">" +
                    "<div class=\"col-12 col-sm-4 col-md-3 col-lg-2 mb-4\"><div class=\"d-flex flex-column align-items-center\"><img class=\"img-thumbnail rounded-circle mb-2\" src=\"_content/BlazorCore/img/member-a.jpeg\" alt=\"Alex\">\r\n                                <p class=\"mb-0 fw-bold\">Alex</p></div></div>\r\n\r\n                        " +
                    "<div class=\"col-12 col-sm-4 col-md-3 col-lg-2 mb-4\"><div class=\"d-flex flex-column align-items-center\"><img class=\"img-thumbnail rounded-circle mb-2\" src=\"_content/BlazorCore/img/member-b.jpeg\" alt=\"Sam\">\r\n                                <p class=\"mb-0 fw-bold\">Sam</p></div></div>\r\n\r\n                        " +
                    "<div class=\"col-12 col-sm-4 col-md-3 col-lg-2 mb-4\"><div class=\"d-flex flex-column align-items-center\"><img class=\"img-thumbnail rounded-circle mb-2\" src=\"_content/BlazorCore/img/member-c.jpeg\" alt=\"Robin\">\r\n                                <p class=\"mb-0 fw-bold\">Robin</p></div></div>" +
                    "</div>\r\n\r\n                    ");
                card.OpenElement(117, "p");
                card.AddAttribute(118, "class", "small text-muted my-3");
                card.AddContent(119, _appState.T("© 2026 Example Software. All rights reserved."));
                card.CloseElement();
                card.CloseElement();
                // This closes the card body. The EULA and privacy accordions below therefore sit
                // in the card after its body, in the same way as the version history.
                card.CloseElement();
                card.AddMarkupContent(120, "\r\n\r\n            \r\n            ");

                card.OpenComponent<P11AccordionNative>(121);
                card.AddAttribute(122, "Title", new RenderFragment(title =>
                {
                    title.OpenElement(123, "span");
                    title.AddContent(124, _appState.T("EULA"));
                    title.CloseElement();
                }));
                card.AddAttribute(125, "ChildContent", new RenderFragment(content =>
                {
                    content.OpenElement(126, "div");
                    content.AddAttribute(127, "style", "max-height: 300px; overflow-y: auto;");
                    // The EULA and privacy components are each wrapped in a 300px scroll box and
                    // get IsHeaderHidden set to true, leaving the accordion title as the visible
                    // heading.
                    content.OpenComponent<Eula>(128);
                    content.AddComponentParameter(129, "IsHeaderHidden", true);
                    content.CloseComponent();
                    content.CloseElement();
                }));
                card.CloseComponent();
                card.AddMarkupContent(130, "\r\n            ");

                card.OpenComponent<P11AccordionNative>(131);
                card.AddAttribute(132, "Title", new RenderFragment(title =>
                {
                    title.OpenElement(133, "span");
                    title.AddContent(134, _appState.T("Privacy"));
                    title.CloseElement();
                }));
                card.AddAttribute(135, "ChildContent", new RenderFragment(content =>
                {
                    content.OpenElement(136, "div");
                    content.AddAttribute(137, "style", "max-height: 300px; overflow-y: auto;");
                    content.OpenComponent<PrivacyCommon>(138);
                    content.AddComponentParameter(139, "IsHeaderHidden", true);
                    content.CloseComponent();
                    content.CloseElement();
                }));
                card.CloseComponent();
                card.CloseElement();
            }));
            builder.CloseComponent();
            // This closes the outer container opened at the start of the method.
            builder.CloseElement();

            // The Close button is rendered only when _appState exists and reports that the device
            // is not a phone. On phones no button is rendered here.
            if (_appState != null && !_appState.IsPhone)
            {
                builder.OpenElement(140, "div");
                builder.AddAttribute(141, "class", "d-flex w-100 mt-1");
                builder.OpenComponent<P11Button>(142);
                builder.AddComponentParameter(143, "Text", _appState.T("Close"));
                // Creating the callback with this as receiver makes the component re-render after
                // HandleCancel completes.
                builder.AddComponentParameter(144, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCancel));
                builder.AddComponentParameter(145, "ButtonVariant", ButtonVariant.Secondary);
                builder.AddComponentParameter(146, "CssClass", "flex-fill");
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// On the first render only, one more render is requested so the tree is rebuilt with
        /// whatever the injected state holds by then. Later renders request nothing, which prevents
        /// a render loop.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                StateHasChanged();
            }
        }

        /// <summary>
        /// Each callback is invoked only when a parent bound a handler, so an unbound parameter is
        /// silently skipped. VisibleChanged is always awaited before OnClose starts.
        /// </summary>
        private async Task HandleCancel()
        {
            if (VisibleChanged.HasDelegate)
            {
                await VisibleChanged.InvokeAsync(false);
            }

            if (OnClose.HasDelegate) await OnClose.InvokeAsync();

        }


    }

}
