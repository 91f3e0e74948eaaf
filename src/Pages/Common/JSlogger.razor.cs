/*
 * Passes the JavaScript runtime to the app state's Initialize once, after the first render, when
 * interop is usable; it renders no markup.
 */
using BlazorCore.Services.AppState;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace galteVio.Shared.Pages.Common
{
    public class JSlogger : ComponentBase
    {
        [Inject] IJSRuntime JSRuntime { get; set; }
        [Inject] private IAppStateBase? _appState { get; set; }

        protected override void OnAfterRender(bool firstRender)
        {

            if (firstRender)
            {
                _appState.Initialize(JSRuntime);
            }
        }
    }
}
