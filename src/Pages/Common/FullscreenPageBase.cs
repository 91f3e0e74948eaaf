using BlazorCore.Services.AppState;
using Microsoft.AspNetCore.Components;

namespace galteVio.Shared.Pages.Common;

/// <summary>Base of the full-screen pages shown outside the layout (AppLoading).</summary>
public abstract class FullscreenPageBase : ComponentBase
{
    [Inject] protected IAppStateBase _appState { get; set; } = default!;
    [Inject] protected NavigationManager Navigation { get; set; } = default!;
}
