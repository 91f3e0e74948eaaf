/*
 * Picks the root content from _appState.AppLoadingStatus on every render. READY mounts the router
 * with MainLayout as the default layout, plus the theme, toast and message box hosts.
 * RELOADING_APP shows a centered spinner with a translated message, and any other status renders
 * AppStartup. The JSlogger follows in all three cases. Routes re-renders on
 * OnRoutesStateHasChanged, so changing the status and raising that event switches between these
 * screens.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using galteVio.Shared.Pages.Common;
using BlazorCore.Services.EventAggregator;
using BlazorCore.Services.AppState;
using System;
using System.Reflection;
using galteVio.Shared.Layout;

namespace galteVio.Shared
{
    public partial class Routes : IDisposable
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            switch (_appState.AppLoadingStatus)
            {
                case BlazorCore.Services.AppState.APP_LOADING_STATUS.READY:
                    __builder.OpenComponent<Router>(0);
                    // Routes are discovered in the assembly that contains MainLayout.
                    __builder.AddComponentParameter(1, "AppAssembly", typeof(Layout.MainLayout).Assembly);
                    __builder.AddAttribute(2, "Found", (RenderFragment<RouteData>)((routeData) => (__builder2) =>
                    {
                        __builder2.OpenComponent<RouteView>(3);
                        __builder2.AddComponentParameter(4, "RouteData", routeData);
                        __builder2.AddComponentParameter(5, "DefaultLayout", typeof(Layout.MainLayout));
                        // Keying the RouteView on SelectedLanguage means a language change
                        // discards and recreates the whole page subtree instead of updating it, so
                        // the current page initializes again.
                        __builder2.SetKey(_appState.SelectedLanguage);
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(6, "\r\n                ");
                        __builder2.OpenComponent<FocusOnNavigate>(7);
                        __builder2.AddComponentParameter(8, "RouteData", routeData);
                        // After each navigation, focus moves to the first h1 on the page.
                        __builder2.AddComponentParameter(9, "Selector", "h1");
                        __builder2.CloseComponent();
                    }));
                    // Unmatched URLs render MainLayout, whose content immediately navigates to
                    // "/". forceLoad false keeps this a client-side navigation, and the null check
                    // skips it when no NavigationManager was injected.
                    __builder.AddAttribute(10, "NotFound", (RenderFragment)((__builder2) =>
                    {
                        __builder2.OpenComponent<LayoutView>(11);
                        __builder2.AddComponentParameter(12, "Layout", typeof(Layout.MainLayout));
                        __builder2.AddAttribute(13, "ChildContent", (RenderFragment)((__builder3) =>
                        {
                            if (_navigationManager != null)
                            {
                                _navigationManager.NavigateTo("/", false);
                            }
                        }));
                        __builder2.CloseComponent();
                    }));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(14, "\r\n        ");
                    // These hosts are rendered only in the READY branch, so within this component
                    // no toast or message box host exists during startup or reload.
                    __builder.OpenComponent<p11.UI.P11ThemeStyle>(15);
                    __builder.CloseComponent();
                    __builder.OpenComponent<p11.UI.P11Toast>(16);
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(17, "\r\n        ");
                    __builder.OpenComponent<p11.UI.P11MessageBox>(18);
                    __builder.CloseComponent();
                    break;

                case BlazorCore.Services.AppState.APP_LOADING_STATUS.RELOADING_APP:
                    __builder.OpenElement(19, "div");
                    __builder.AddAttribute(20, "class", "d-flex justify-content-center align-items-center vh-100 bg-light");
                    __builder.OpenElement(21, "div");
                    __builder.AddAttribute(22, "class", "text-center");
                    __builder.OpenElement(23, "div");
                    __builder.AddAttribute(24, "class", "spinner-border text-secondary");
                    __builder.AddAttribute(25, "role", "status");
                    __builder.AddAttribute(26, "style", "width: 3rem; height: 3rem;");
                    __builder.OpenElement(27, "span");
                    __builder.AddAttribute(28, "class", "visually-hidden");
                    // Text goes through _appState.T, the same translation call MainLayout uses.
                    __builder.AddContent(29, _appState.T("Loading..."));
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(30, "\r\n                ");
                    __builder.OpenElement(31, "div");
                    __builder.AddAttribute(32, "class", "mt-3 text-secondary fw-semibold");
                    __builder.AddContent(33, _appState?.T("Reloading application..."));
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    break;

                // Every status other than READY and RELOADING_APP lands here, so the startup
                // screen is the fallback.
                default:
                    __builder.OpenComponent<AppStartup>(34);
                    // AppStartup receives the Routes assembly as its Assembly parameter.
                    __builder.AddComponentParameter(35, "Assembly", typeof(Routes).Assembly);
                    __builder.CloseComponent();
                    break;
            }

            // Universal component for JSLogger is always present
            __builder.OpenComponent<galteVio.Shared.Pages.Common.JSlogger>(36);
            __builder.CloseComponent();
        }
    }
}
