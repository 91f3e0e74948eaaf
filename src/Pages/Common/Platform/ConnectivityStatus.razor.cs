/*
 * Shows whether the app state reports a cloud connection: either a green globe with a "Connected"
 * badge or a red slashed circle with an "Offline" badge. A matching tooltip is set as well, and
 * all text goes through the app state's translator. The component subscribes to the app state's
 * change event when initialized and re-renders whenever it fires. Disposal removes that handler
 * and calls a JavaScript dispose function.
 */
namespace galteVio.Shared.Pages.Common.Platform;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;

public class ConnectivityStatus : ComponentBase, IDisposable
{
    [Inject] private BlazorCore.Services.AppState.IAppStateBase _appState { get; set; }
    [Inject] private IJSRuntime _jsRuntime { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "title", GetStatusTitle());
        builder.AddAttribute(2, "class", "d-inline-flex align-items-center");

        if (_appState.IsCloudConnected)
        {
            builder.AddMarkupContent(3, "<i class=\"bi bi-globe-americas text-success fs-6\"></i>\r\n        ");
            builder.OpenElement(4, "span");
            // The d-none d-lg-inline classes hide the text badge below the large breakpoint,
            // leaving only the icon and its tooltip.
            builder.AddAttribute(5, "class", "ms-2 badge text-bg-success d-none d-lg-inline");
            builder.AddContent(6, _appState.T("Connected"));
            builder.CloseElement();
        }
        else
        {
            builder.AddMarkupContent(7, "<i class=\"bi bi-slash-circle-fill text-danger fs-6\"></i>\r\n        ");
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", "ms-2 badge text-bg-danger d-none d-lg-inline");
            builder.AddContent(10, _appState.T("Offline"));
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    protected override void OnInitialized()
    {
        _appState.OnChange += HandleStateChange;
    }

    /// <summary>
    /// InvokeAsync runs the re-render on the component's renderer context, whichever thread raises
    /// OnChange.
    /// </summary>
    private void HandleStateChange() => InvokeAsync(() => StateHasChanged());

    private string GetStatusTitle()
    {
        return _appState.IsCloudConnected
            ? _appState.T("Cloud Reachable")
            : _appState.T("Cloud Offline");
    }

    public void Dispose()
    {
        _appState.OnChange -= HandleStateChange;
        if (_jsRuntime != null)
        {
            // The returned task is not awaited, and a synchronous exception is ignored, so
            // disposal finishes either way.
            try { _jsRuntime.InvokeVoidAsync("pE_Web.cloudConnectivity.dispose"); } catch { }
        }
    }
}
