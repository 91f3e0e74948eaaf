/*
 * Logs the current app loading status once when this full-screen page initializes; the returned
 * log task is not awaited.
 */
using Microsoft.AspNetCore.Components;
using BlazorCore.Services.Platform;
using static BlazorCore.Services.AppState.AppState;

namespace galteVio.Shared.Pages.Common
{
    public partial class AppLoading :FullscreenPageBase
    {

        override protected void OnInitialized()
        {
            _appState.Log($"[AppLoading OnInitialized] AppLoadingStatus: {_appState.AppLoadingStatus.ToString()}");
        }
    }
}
