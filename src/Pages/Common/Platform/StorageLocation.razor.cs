/*
 * Shows where app data is stored (cloud, local, or both) as icons, a translated badge and a
 * tooltip. Two injected app state properties share the work: AppState supplies StorageLocation and
 * the OnChange event, while _appState supplies translation and the IsNativeApp flag. The component
 * subscribes to OnChange only when IsNativeApp is true. Dispose checks the same flag before
 * unsubscribing, so the two checks must stay in step or a handler could be left attached.
 */
namespace galteVio.Shared.Pages.Common.Platform;

using BlazorCore.Services.AppState;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;

public class StorageLocation : ComponentBase, IDisposable
{
    [Inject] private BlazorCore.Services.AppState.IAppStateBase _appState { get; set; }
    [Inject] private BlazorCore.Services.AppState.IAppStateBase? AppState { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "id", "internet-status-wrapper");
        builder.AddAttribute(2, "title", GetStorageStatus());
        builder.AddAttribute(3, "class", "d-inline-flex align-items-center");

        // A StorageLocation outside these three cases matches no branch, so only the empty outer
        // span is rendered, with the "Unknown" tooltip from GetStorageStatus.
        switch (AppState.StorageLocation)
        {
            // Each case keeps its own sequence numbers (4–7, 8–11, 12–15), so when the location
            // changes the renderer's diff sees different content rather than edits to the same
            // elements.
            case STORAGE_LOCATION.CLOUD_LOCAL:
                builder.AddMarkupContent(4, "<i class=\"bi-cloud text-secondary fs-6\"></i>\r\n            <i class=\"bi bi-phone text-secondary fs-6\"></i>\r\n            ");
                builder.OpenElement(5, "span");
                builder.AddAttribute(6, "class", "ms-2 badge text-bg-secondary d-none d-lg-inline");
                builder.AddContent(7, _appState.T("Cloud/Local"));
                builder.CloseElement();
                break;
            case STORAGE_LOCATION.CLOUD:
                builder.AddMarkupContent(8, "<i class=\"bi-cloud text-secondary fs-6\"></i>\r\n            ");
                builder.OpenElement(9, "span");
                builder.AddAttribute(10, "class", "ms-2 badge text-bg-secondary d-none d-lg-inline");
                builder.AddContent(11, _appState.T("Cloud"));
                builder.CloseElement();
                break;
            case STORAGE_LOCATION.LOCAL:
                builder.AddMarkupContent(12, "<i class=\"bi bi-phone text-secondary fs-6\"></i>\r\n            ");
                builder.OpenElement(13, "span");
                builder.AddAttribute(14, "class", "ms-2 badge text-bg-secondary d-none d-lg-inline");
                builder.AddContent(15, _appState.T("Local"));
                builder.CloseElement();
                break;
        }

        builder.CloseElement();
    }

    protected override void OnInitialized()
    {
        // Outside the native app no handler is attached, so a later change of storage location is
        // not shown until the component re-renders for some other reason.
        if (_appState.IsNativeApp == true)
            AppState.OnChange += HandleStateChange;
    }

    private void HandleStateChange() => InvokeAsync(StateHasChanged);

    private string GetStorageStatus()
    {
        return AppState.StorageLocation switch
        {
            STORAGE_LOCATION.CLOUD_LOCAL => _appState.T("Storage location: CLOUD/LOCAL"),
            STORAGE_LOCATION.CLOUD => _appState.T("Storage location: CLOUD"),
            STORAGE_LOCATION.LOCAL => _appState.T("Storage location: LOCAL"),
            _ => _appState.T("Storage location: Unknown")
        };
    }

    public void Dispose()
    {
        if (_appState.IsNativeApp == true)
            AppState.OnChange -= HandleStateChange;
    }
}
