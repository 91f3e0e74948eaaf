/*
 * Re-renders the root routing component whenever the event aggregator raises
 * OnRoutesStateHasChanged. It subscribes on init and unsubscribes on dispose, and both steps sit
 * behind the same _appState null check so they stay paired.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using BlazorCore.Services.EventAggregator;
using BlazorCore.Services.AppState;
using System;
using galteVio.Shared.Pages.Common;

namespace galteVio.Shared
{
    public partial class Routes : ComponentBase, IDisposable
    {
        [Inject] NavigationManager _navigationManager { get; set; }
        [Inject] IEventAggregator _eventAggregator { get; set; }
        [Inject] IAppStateBase _appState { get; set; }

        protected override void OnInitialized()
        {
            if (_appState != null)
            {
                _eventAggregator.OnRoutesStateHasChanged += HandleStateChange;
            }
        }

        private void HandleStateChange()
        {
            // InvokeAsync moves the re-render onto the renderer's context, since the event may be
            // raised elsewhere.
            _ = InvokeAsync(() => StateHasChanged());
        }

        public void Dispose()
        {
            if (_appState != null)
            {
                _eventAggregator.OnRoutesStateHasChanged -= HandleStateChange;
            }
        }
    }
}
