/*
 * Serves as the app's root layout and as the handler for native back presses. On initialization it
 * reads the platform, derives the device kind and native flag, sets a footer offset CSS variable,
 * subscribes to app-state and event-state events, and creates a .NET reference for JavaScript.
 * After the first render it initializes the event service and registers that reference with the
 * platform. A back press first tries to close the topmost layer; otherwise ProcessGlobalBackLogic
 * goes back or home on inner pages, and on the root page needs two presses within two seconds to
 * exit. Dispose undoes the subscriptions.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using p11.UI.Services;
using p11.UI;
using System;
using System.Threading.Tasks;
using BlazorCore.Services;
using BlazorCore.Services.Platform;
using BlazorCore.Services.AppState;
using BlazorCore.Services.EventAggregator;
using BlazorCore.Services.GlobalState;
using galteVio.Shared.Pages.Common.Platform;
using static BlazorCore.Services.AppState.AppState;
using System.Collections.Generic;

namespace galteVio.Shared.Layout;
public partial class MainLayout : LayoutComponentBase, IDisposable
{
    [Inject] private IEventStateService _eventState { get; set; }
    [Inject] private NavigationManager Navigation { get; set; } = default!;
    [Inject] private IJSRuntime JS { get; set; } = default!;
    [Inject] private IPlatformBase _platform { get; set; } = default!;
    [Inject] private IToastService _toastService { get; set; } = default!;
    [Inject] private NavigationManager _navigationManager { get; set; } = default!;
    [Inject] private IThemeService ThemeService { get; set; }

    /// <summary>
    /// Created in OnInitialized and handed to the platform after the first render so native code
    /// can call HandleNativeBack; disposed and cleared in Dispose.
    /// </summary>
    private DotNetObjectReference<MainLayout>? _dotNetRef;
    [Inject]
    private IEventAggregator _eventAggregator { get; set; } = default!;
    [Inject]
    private IAppStateBase _appState { get; set; } = default!;
    [Inject]
    private IGlobalStateBase _globalState { get; set; } = default!;

    /// <summary>
    /// Time of the last unconsumed back press on the root page; null means no exit confirmation is
    /// pending, and every other back outcome resets it.
    /// </summary>
    private DateTime? _lastBackPressTime = null;
    private bool _isNative = false;
    private PLATFORMS _currentPlatform;
    private NativeDevice device;

    protected override void OnInitialized()
    {
        _currentPlatform = _platform.GetCurrPlatform();
        device = (_currentPlatform == PLATFORMS.ANDROID)
            ? NativeDevice.ANDROID_PHONE
            : (_currentPlatform == PLATFORMS.IOS)
                ? NativeDevice.IOS_PHONE
                : NativeDevice.UNKNOWN;
        _isNative = (_currentPlatform == PLATFORMS.ANDROID || _currentPlatform == PLATFORMS.IOS);
        // Each subscription here is removed in Dispose; an event left subscribed keeps its
        // delegate, and so this component, referenced by the publisher.
        _appState.OnChange += HandleStateChange;
        if (_eventState != null)
        {
            _eventState.OnStackChanged += HandleModalStackChanged;
            _eventState.OnGlobalBackNavigationRequested += HandleIOSGlobalBack;
        }
        _dotNetRef = DotNetObjectReference.Create(this);
        // Footer offset in pixels: IOS_PHONE gets 20, while ANDROID_PHONE and UNKNOWN keep 0, so
        // the variable becomes "20px" or "0px".
        var h = 0;
        switch (device)
        {
            case NativeDevice.ANDROID_PHONE: h = 0; break;
            case NativeDevice.IOS_PHONE: h = 20; break;
        }
        ThemeService.SetScopedVariables(":root", new Dictionary<string, string>
        {
            { "--p11-height-footer-fix", $"{h}px" }
        });

        _ = _appState.Log($"[MainLayout OnAfterRenderAsync] _currentPlatform: {_currentPlatform.ToString()}, is native: {_isNative}");
    }
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            try
            {
                // Only the concrete EventStateService receives the NavigationManager; other
                // implementations of the interface skip this step.
                if (_eventState is EventStateService eventService)
                {
                    eventService.SetNavigationManager(Navigation);
                }
                await _eventState.SetDebugModeAsync(false);
                await _eventState.InitializeAsync(device);

                await _appState.Log("[MainLayout OnAfterRenderAsync] First render: P11 & Native Bridge registering.");
                // JavaScript interop runs here, after the first render, and not in OnInitialized;
                // it registers the reference created there.
                await _platform.RegisterNativeNavigationAsync<MainLayout>(_dotNetRef);
                await _appState.Log("[MainLayout OnAfterRenderAsync] First render completed successfully.");
            }
            catch (Exception ex)
            {
                // An exception stops the remaining steps of the sequence and is only logged, so
                // the layout keeps rendering.
                await _appState.Error("[MainLayout OnAfterRenderAsync] CRITICAL: " + ex.Message);
            }
        }
    }

    /// <summary>
    /// Runs as an event handler, so it is async void; the catch keeps exceptions from escaping,
    /// since no caller awaits it.
    /// </summary>
    private async void HandleModalStackChanged()
    {
        try
        {
            await _appState.Log("[MainLayout HandleModalStackChanged] Modal stack changed.");
            await InvokeAsync(StateHasChanged);
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine($"[MainLayout] HandleModalStackChanged error: {ex.Message}");
        }
    }

    /// <summary>
    /// Exported to JavaScript under this name; canGoBack comes from the native side and decides
    /// between platform back and home navigation on inner pages.
    /// </summary>
    [JSInvokable("HandleNativeBack")]
    public async Task HandleNativeBack(bool canGoBack)
    {
        if (_eventState == null)
        {
            await _appState.Error("[MainLayout HandleNativeBack] _eventState is null, cannot handle back button.");
            return;
        }

        // Pausa mínima Anti-Race Condition (150ms)
        await Task.Delay(150);

        // A closed layer consumes the press: back with a dialog open closes the dialog, clears any
        // pending exit and leaves the page as it is.
        bool wasModalClosed = await _eventState.TryCloseTopLayerAsync();
        await _appState.Log($"[MainLayout HandleNativeBack] Modal closed: {wasModalClosed}");

        if (wasModalClosed)
        {
            _lastBackPressTime = null;
            return;
        }

        await ProcessGlobalBackLogic(canGoBack);
    }

    /// <summary>
    /// Example on the root page: a press at 0 s stores the time and shows the toast; a press at 1.5
    /// s gives 1500 ms, under 2000, and exits; a press at 2.5 s instead restarts the wait and shows
    /// the toast again.
    /// </summary>
    private async Task ProcessGlobalBackLogic(bool canGoBack)
    {
        bool isRootPage = _appState.IsRootPageLoaded;
        await _appState.Log($"[MainLayout ProcessGlobalBackLogic] Is root page: {isRootPage}");

        if (!isRootPage)
        {
            if (canGoBack)
            {
                await _platform.NavigateBackAsync();
            }
            else
            {
                _navigationManager!.NavigateTo("/", replace: false);
            }

            _lastBackPressTime = null;
        }
        else
        {
            DateTime now = DateTime.Now;

            if (_lastBackPressTime.HasValue && (now - _lastBackPressTime.Value).TotalMilliseconds < 2000)
            {
                await _platform.ExitAppAsync();
            }
            else
            {
                _lastBackPressTime = now;
                await _toastService.ShowInfoAsync(
                    _appState.T("Press back again to exit the app."),
                    _appState.T("Exit"),
                    5000,
                    true,
                    ToastPosition.BOTTOM_CENTER
                );
            }
        }
    }

    /// <summary>
    /// The global back event carries no flag, so true is passed and non-root pages always use the
    /// platform's NavigateBackAsync.
    /// </summary>
    private async Task HandleIOSGlobalBack()
    {
        try
        {
            await _appState.Log("[MainLayout HandleIOSGlobalBack] P11 event OnGlobalBackNavigationRequested received");

            await ProcessGlobalBackLogic(canGoBack: true);
        }
        catch (Exception ex)
        {
            await _appState.Error("[MainLayout HandleIOSGlobalBack] Failed: " + ex.Message);
        }
    }

    /// <summary>
    /// Removes the handlers added in OnInitialized; the log task is discarded because Dispose is
    /// synchronous.
    /// </summary>
    public void Dispose()
    {
        _ = _appState.Log("[MainLayout Dispose] Cleaning up event subscriptions.");

        try
        {
            _appState.OnChange -= HandleStateChange;

            if (_eventState != null)
            {
                _eventState.OnStackChanged -= HandleModalStackChanged;
                _eventState.OnGlobalBackNavigationRequested -= HandleIOSGlobalBack;
            }

            _dotNetRef?.Dispose();
            _dotNetRef = null;
        }
        catch (Exception ex)
        {
            _ = _appState.Error("[MainLayout Dispose] ERROR: " + ex.Message);
        }
    }

    private void HandleStateChange()
    {
        _ = InvokeAsync(StateHasChanged);
    }
}
