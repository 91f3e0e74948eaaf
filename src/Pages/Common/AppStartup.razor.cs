/*
 * Runs the app startup once the first interactive render has happened. It registers a .NET
 * callback with JavaScript and waits up to five seconds for the webview ready signal. It then
 * initializes the platform JS, the global state and the debug mode, and queues InitializeAppSafe
 * on the renderer's dispatcher. InitializeApp runs under a non-blocking semaphore. It starts the
 * SignalR cloud monitor, resolves the device and storage location, prepares the hybrid JSON
 * storage and, if configured, SQLite, and then runs the app initializer. After a failure it resets
 * the storage location and logs out. After success it applies RTL, checks the EULA and marks
 * loading Finished unless the EULA was rejected. Shared flags such as _isDisposed, _started,
 * _jsReady and _termsEulaRejected coordinate these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using galteVio.Shared.Pages.Common.Authentication;

namespace galteVio.Shared.Pages.Common
{
    public partial class AppStartup : ComponentBase
    {
        /// <summary>
        /// Services filled in by dependency injection before OnInitialized runs, so every lifecycle
        /// method below can use them.
        /// </summary>
        [Inject]
        private BlazorCore.Services.GlobalState.IGlobalStateBase _globalState { get; set; }

        [Inject]
        private BlazorCore.Services.GlobalState.IGlobalStateInitializer _globalStateInitializer { get; set; }

        [Inject]
        private BlazorCore.Services.AppInitializer.IAppInitializerBase _appInitializer { get; set; }
        [Inject]
        private BlazorCore.Services.EventAggregator.IEventAggregator _eventAggregator { get; set; }
        [Inject]
        private BlazorCore.Services.AppState.IAppStateBase _appState { get; set; }
        [Inject]
        private BlazorCore.Services.Platform.IPlatformBase _platform { get; set; }
        [Inject]
        private BlazorCore.Services.Platform.IPlatformStorageBase _platformStorage { get; set; }
        [Inject]
        private BlazorCore.Services.JsonHybridStorage.IJsonHybridStorageBase _jsonHybridStorage { get; set; }
        [Inject]
        private p11.UI.Services.IMessageBoxService _messageBoxService { get; set; }
        [Inject]
        private BlazorCore.Services.Dam.IDamBase _dam { get; set; }
        [Inject]
        private p11.UI.Services.IToastService _toastService { get; set; }
        [Inject]
        private BlazorCore.Services.Authentication.IAuthenticationBase _authentication { get; set; }
        [Inject]
        private NavigationManager _navigationManager { get; set; }
        [Inject]
        private IJSRuntime _jsRuntime { get; set; }
        [Inject]
        private IServiceProvider ServiceProvider { get; set; }

        /// <summary>
        /// Assembly supplied by the host; InitializeApp returns without doing anything while it is
        /// null, and otherwise passes it to AppInitializeAsync.
        /// </summary>
        [Parameter]
        public Assembly Assembly { get; set; }

        /// <summary>
        /// Initial and maximum count are both 1. InitializeApp takes it with WaitAsync(0), so a
        /// second concurrent call gets false at once and returns instead of queuing.
        /// </summary>
        private readonly SemaphoreSlim _initLock = new SemaphoreSlim(1, 1);
        private bool _isDisposed;
        /// <summary>
        /// Set on the first qualifying render so the startup sequence in OnAfterRenderAsync runs at
        /// most once per component instance.
        /// </summary>
        private bool _started;
        /// <summary>
        /// Set by ProcessEulaCheck when the user declines; InitializeApp then skips the steps that
        /// mark loading Finished.
        /// </summary>
        private bool _termsEulaRejected;
        /// <summary>
        /// Empty until the first interactive render sets it to "tpc-ready".
        /// </summary>
        private string _fadeClass = "";

        /// <summary>
        /// Both the initialization-failure path and the EULA-rejection path call TriggerLogoutAsync
        /// on this only when it is non-null.
        /// </summary>
        private AuthenticationLogout? _logoutComponent;
        /// <summary>
        /// Created once by InitializeCloudMonitorAsync; a non-null value makes later calls skip
        /// building a second connection.
        /// </summary>
        private HubConnection? _hubConnection;


        /// <summary>
        /// Called from JavaScript through the reference registered in OnAfterRenderAsync; setting
        /// _jsReady ends the polling loop there.
        /// </summary>
        [JSInvokable]
        public void OnWebViewReady()
        {
            _jsReady = true;
        }

        /// <summary>
        /// Subscribes HandleStateChange so RoutesStateHasChanged events re-render this component,
        /// and Dispose removes the same handler. InitializeAccessibility stays true until
        /// InitializeApp reaches its Finished steps and turns it off.
        /// </summary>
        protected override void OnInitialized()
        {
            if (_appState != null)
            {
                _eventAggregator.OnRoutesStateHasChanged += HandleStateChange;
            }
            _appState.AccessibilityConfig.InitializeAccessibility = true;
        }
        /// <summary>
        /// Read by the polling loop; set by OnWebViewReady, or forced true when registration fails.
        /// </summary>
        private bool _jsReady;
        /// <summary>
        /// The guard combines firstRender, interactivity and _started, so prerendering never
        /// reaches JS interop and the sequence cannot start twice.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender && RendererInfo.IsInteractive && !_started && _appState != null)
            {
                _started = true;

                await Task.Delay(50);

                _fadeClass = "tpc-ready"; 
                // Kept in a field so Dispose can release it; JavaScript uses it to call
                // OnWebViewReady.
                _dotNetRef = DotNetObjectReference.Create(this);
                await Task.Delay(100);
                try
                {
                    // Registrierung mit Retry
                    bool registered = false;
                    int retryCount = 0;
                    // Up to five attempts with growing back-off. After the nth failure it waits
                    // 100 × n ms, giving 100, 200, 300, 400 and 500 ms, or 1.5 s in total before
                    // giving up.
                    while (!registered && retryCount < 5)
                    {
                        try
                        {
                            await _jsRuntime.InvokeVoidAsync("pE_Web.registerWebViewReadyCallback", _dotNetRef);
                            registered = true;
                        }
                        catch (Exception ex)
                        {
                            retryCount++;
                            await _appState.Log($"JS callback registration failed (retry {retryCount}/5): {ex.Message}");
                            await Task.Delay(100 * retryCount);
                        }
                    }

                    // When all five attempts failed no callback can arrive, so _jsReady is forced
                    // true instead of waiting out the full timeout.
                    if (!registered)
                    {
                        await _appState.Log("JS-Ready Callback failed after retries, forcing ready...");
                        _jsReady = true;
                    }
                }
                catch (Exception ex)
                {
                    await _appState.Log("Critical JS Error: " + ex.Message);
                    _jsReady = true; // Fallback bei kritischem Fehler
                }

                // Polls every 16 ms for at most five seconds. On timeout it just continues, so the
                // later steps run whether or not JavaScript reported ready.
                DateTime timeout = DateTime.UtcNow.AddSeconds(5);
                while (!_jsReady)
                {
                    if (DateTime.UtcNow > timeout)
                    {
                        break;
                    }
                    await Task.Delay(16);
                }
                // Platform Services extern initialisieren
                try
                {
                    // Wasm skips InitializeJSAsync while every other platform runs it; an
                    // exception here is only logged and startup goes on.
                    if (_platform != null && _platform.GetCurrPlatform() != BlazorCore.Services.Platform.PLATFORMS.Wasm)
                    {
                        await _platform.InitializeJSAsync();
                    }
                }
                catch (Exception ex)
                {
                    await _appState.Log("Platform Init Error: " + ex.Message);
                }

                // App state and global state are seeded from the static Global catalog, data and
                // configuration before the project type is initialized; setDebugMode below reads
                // ConfigGeneral, which GlobalInit receives here.
                _appState.GlobalInit(Global.Catalog.Sections, Global.Data.Dataset);
                _globalState.GlobalInit(Global.Configuration.ConfigGeneral, Global.Configuration.ConfigWebapi, Global.Catalog.Sections);

                // Initialize ProjectType after GlobalInit
                Global.ProjectTypeInitializer.Initialize();

                // Debug-Mode vom C#-Default an JS übertragen (sobald Platform init abgeschlossen und Globals verfuegbar)
                try
                {
                    await _jsRuntime.InvokeVoidAsync("pE_Common.setDebugMode", _globalState.ConfigGeneral.IsDebugEnabled);
                }
                catch (Exception ex)
                {
                    await _appState.Log("Failed to sync Debug Mode: " + ex.Message);
                }

                // Jetzt erst die eigentliche Logik triggern, NACHDEM der erste Frame gerendert wurde
                _ = InvokeAsync(InitializeAppSafe);
            }
        }

        /// <summary>
        /// Target of the discarded InvokeAsync call at the end of OnAfterRenderAsync. Because
        /// nothing awaits that task, exceptions from InitializeApp are caught here and passed to
        /// HandleGlobalError. It first sets loading status to Running and re-renders.
        /// </summary>
        private async Task InitializeAppSafe()
        {
            // Frühe Prüfung: Wenn die Komponente schon weg ist, sofort abbrechen
            if (_isDisposed) return;

            try
            {
                _appState.UpdateAppLoadingStatus(BlazorCore.Services.AppState.APP_LOADING_STATUS.Running);
                StateHasChanged();

                await InitializeApp();
            }
            catch (Exception ex)
            {
                await HandleGlobalError(ex);
            }
        }
        /// <summary>
        /// A missing prerequisite or a lock already held makes it return silently, leaving loading
        /// status at Running. The early return comes before the try, so the finally releases the
        /// lock only on the path that acquired it.
        /// </summary>
        private async Task InitializeApp()
        {
            if (_isDisposed || Assembly == null || _appState == null || _jsonHybridStorage == null || _platform == null || !await _initLock.WaitAsync(0))
            {
                return;
            }

            try
            {
                // Global initialization via dedicated initializer service
                if (_globalStateInitializer != null)
                {
                    await _globalStateInitializer.InitializeAsync();
                }

                // The cloud monitor starts before storage and EULA handling, so IsCloudConnected
                // already has a value when IsAcceptedTermsEula reads it.
                await InitializeCloudMonitorAsync();

                await _appState.UpdateIsNativeApp();
                _appState.UpdateIsPhoneOrDesktop();
                _appState.UpdateNativeDeviceType();

                // A stored location wins; only when the loaded value is none does the configured
                // default from ConfigGeneral apply.
                await _appState.LoadStorageLocation();
                if (_appState.StorageLocation == BlazorCore.Services.AppState.STORAGE_LOCATION.none)
                {
                    _appState.UpdateStorageLocation(_globalState.ConfigGeneral.StorageLocation);
                }

                var platform = _platform.GetCurrPlatform();
                // For the listed platforms the hybrid JSON storage is initialized with a prefix
                // that is the user account when one exists and UnixTS otherwise.
                if (platform == BlazorCore.Services.Platform.PLATFORMS.Maui ||
                    platform == BlazorCore.Services.Platform.PLATFORMS.Windows ||
                    platform == BlazorCore.Services.Platform.PLATFORMS.Linux ||
                    platform == BlazorCore.Services.Platform.PLATFORMS.MacOS ||
                    platform == BlazorCore.Services.Platform.PLATFORMS.Wasm)
                {

                    string prefixKey = _appState.HasUserAccount() ? _appState.UserAccount : _appState.UnixTS;
                    await _jsonHybridStorage.InitializeAsync(true, prefixKey);
                }
                // SQLite is only available on native platforms
                if (_globalState.ConfigGeneral.LocalStorageType == BlazorCore.Services.Dam.LOCAL_STORAGE_TYPE.SqLite)
                {
                    // InitSqLite returns at once unless IsNativeApp is true, so on non-native apps
                    // the SqLite setting has no effect here.
                    await InitSqLite();
                }

                // A false result leads to HandleInitializationFailure, whose dialog reports an
                // invalid cloud token, and ends this run without reaching Finished.
                bool appInitializeResult = await _appInitializer.AppInitializeAsync(Assembly, true, true, true, true);

                if (!appInitializeResult)
                {
                    await HandleInitializationFailure();
                    return;
                }

                // Text direction is sent to JavaScript only in interactive rendering and after
                // AppInitializeAsync, so it uses LtrRtl as it stands at that point.
                if (RendererInfo.IsInteractive)
                {
                    if (_jsRuntime != null)
                    {
                        await _jsRuntime.InvokeVoidAsync("pE_Web.setRtl", _appState.LtrRtl == BlazorCore.Services.AppState.LTR_RTL.RTL);
                    }
                }

                // Check EULA acceptance — only relevant when authenticated
                if (_appState.IsAuthenticated)
                {
                    await ProcessEulaCheck();
                }

                // Setting Finished, turning accessibility initialization off and raising
                // RoutesStateHasChanged happen together; after a rejected EULA none of them runs.
                if (!_termsEulaRejected)
                {
                    // Signal that all services are available
                    _appState.UpdateAppLoadingStatus(BlazorCore.Services.AppState.APP_LOADING_STATUS.Finished);
                    _appState.AccessibilityConfig.InitializeAccessibility = false;
                    _eventAggregator.RoutesStateHasChanged();
                }
            }
            finally
            {
                _initLock.Release();
            }
        }

        /// <summary>
        /// Does nothing if app state, the storage keys or the storage service are missing. Native
        /// apps ask the user and write a storagelocation value that depends on the answer, while
        /// non-native apps always write "1". Every path then waits TaskDelay_Capacitor twice before
        /// the logout.
        /// </summary>
        private async Task HandleInitializationFailure()
        {
            if (_appState == null || _appState.Catalog.LocalStorage == null || _platformStorage == null)
            {
                return;
            }

            if (_appState.IsNativeApp == true)
            {
                p11.UI.MessageBoxResult result = await _messageBoxService.ShowYesNoAsync(
                    _appState.T("Cloud token is invalid"),
                    _appState.T("The cloud token is no longer valid. You must log in again! Alternatively, you can change the storage location to „local“ if you do not want to log in to the cloud. How would you like to log in?"),
                    p11.UI.DialogPurpose.Danger,
                    _appState.T("Cloud/Local"),
                    _appState.T("Local"),
                    true
                    );

                // Cancel (Escape) is grouped with Yes, so closing the dialog writes the same value
                // as choosing Cloud. Any other result writes nothing but still reaches the wait
                // and the logout.
                switch (result)
                {
                    case p11.UI.MessageBoxResult.Yes: // Cloud
                    case p11.UI.MessageBoxResult.Cancel: // Escape
                        await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.storagelocation, "0");
                        await Task.Delay(_globalState.ConfigGeneral.TaskDelay_Capacitor);
                        break;
                    case p11.UI.MessageBoxResult.No: // Lokal
                        await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.storagelocation, "2");
                        await Task.Delay(_globalState.ConfigGeneral.TaskDelay_Capacitor);
                        break;
                }
            }
            else
            {
                await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.storagelocation, "1");
                await Task.Delay(_globalState.ConfigGeneral.TaskDelay_Capacitor);
            }

            await Task.Delay(_globalState.ConfigGeneral.TaskDelay_Capacitor);

            if (_logoutComponent != null)
            {
                await _logoutComponent.TriggerLogoutAsync();
            }
        }
        /// <summary>
        /// SQLite is resolved from the service provider at this point. If the configuration asks
        /// for it but no service is registered, it throws, and that exception reaches
        /// HandleGlobalError through InitializeAppSafe.
        /// </summary>
        private async Task InitSqLite()
        {
            if (_appState.IsNativeApp != true) { return; }

            BlazorCore.Services.SqLite.ISqLiteBase? sqlite = ServiceProvider.GetService<BlazorCore.Services.SqLite.ISqLiteBase>();
            if (sqlite == null)
            {
                throw new InvalidOperationException("SQLite service is configured but not available. Check service registration.");
            }

            // Pass user account or UnixTS as prefix
            string prefixKeyForSqlite = _appState.HasUserAccount() ? _appState.UserAccount : _appState.UnixTS;
            await sqlite.InitializeAsync(true, prefixKeyForSqlite);
            await Task.Delay(_globalState.ConfigGeneral.TaskDelay_Capacitor);

            // Store URLs are copied only for cloud storage on a platform that is neither Wasm nor
            // Unknown.
            if (_appState.StorageLocation == BlazorCore.Services.AppState.STORAGE_LOCATION.cloud && _platform?.GetCurrPlatform() != BlazorCore.Services.Platform.PLATFORMS.Wasm && _platform?.GetCurrPlatform() != BlazorCore.Services.Platform.PLATFORMS.Unknown)
            {
                // Store-URL's lokal speichern
                await InitStoreUrl();
            }
        }


        /// <summary>
        /// Copies store URLs from the server into the local database and into memory. A Scalar call
        /// first runs ExistsStoreUrl. Only a false answer with no error leads to reading
        /// SelectStoreUrl, saving each row, updating the matching DownloadApp entries and writing
        /// the list to the storeurls key. Declared virtual so a subclass can replace it.
        /// </summary>
        protected virtual async Task InitStoreUrl()
        {
            if (_messageBoxService == null || _appState == null || _appState.Catalog.DownloadApp == null || _appState.Catalog.LocalStorage == null || _platformStorage == null)
            {
                return;
            }
            try
            {
                Dictionary<string, string> arguments = new Dictionary<string, string>()
                {
                        {"@Case_", "ExistsStoreUrl>>AppParameter" },
                        {"cmd_no_cloud", string.Empty }
                };

                BlazorCore.Services.SqlClient.ScalarModel? resultscalar = await _dam.Scalar(arguments);
                await Task.Delay(_globalState.ConfigGeneral.TaskDelay_Capacitor);
                // Goes on only when the check returned a result with no error and a false bool; a
                // null result, an error or true skips the whole copy.
                if (resultscalar != null && string.IsNullOrEmpty(resultscalar.out_err) && resultscalar.out_value_bool == false)
                {
                    arguments = new Dictionary<string, string>()
                    {
                        {"@Case_", "SelectStoreUrl>>AppParameter" },
                        {"cmd_no_local", string.Empty }
                    };
                    // kann eh auch leer sein, wenn es auf dem Server noch keine url gibt
                    BlazorCore.Services.SqlClient.ReadModel<BlazorCore.Models.AppParameterModel>? resultUrls = await _dam.ReadData<BlazorCore.Models.AppParameterModel>(arguments);
                    if (resultUrls != null && resultUrls.out_list != null)
                    {
                        // Each row is saved with @UnixTS set to its 1-based position from IndexOf,
                        // so the third row of the list is saved as "3".
                        foreach (BlazorCore.Models.AppParameterModel item in resultUrls.out_list)
                        {
                            // Schritt 1: Server in LocalDB kopieren
                            arguments = new Dictionary<string, string>()
                            {
                                {"@Case_", "Save>>AppParameter" },
                                {"@UnixTS", (resultUrls.out_list.IndexOf(item)+1).ToString() },
                                {"@AuthUsers_UnixTS", "0" },
                                {"@Scope", "app" },
                                {"@Details", item.Details },
                                {"@ParameterName", item.ParameterName },
                                {"@ParameterValue", item.ParameterValue },
                                {"@LastUpdateUnixTS", "0" },
                                {"cmd_no_cloud", string.Empty }
                            };
                            BlazorCore.Services.SqlClient.ScalarModel? saveResult = await _dam.Save(arguments);
                            // A save error is shown to the user, but the loop still updates memory
                            // and goes on with the remaining rows.
                            if (saveResult != null && string.IsNullOrEmpty(saveResult.out_err) == false)
                            {
                                // Falls Fehler auftauchen: unbedingt dies hier überprüfen!
                                await _messageBoxService.ShowOkAsync(_appState.T("Error"), $"{_appState.T("An unexpected error has occurred. Description:")} {saveResult.out_err}");
                            }
                            // Memory aktualiseren
                            if (_appState.Catalog.DownloadApp.Any(x => x.Id == item.ParameterName))
                            {
                                _appState.Catalog.DownloadApp.Where(x => x.Id == item.ParameterName).FirstOrDefault().Url = item.ParameterValue;
                                _appState.Catalog.DownloadApp.Where(x => x.Id == item.ParameterName).FirstOrDefault().Icon = item.Details;
                            }
                        }
                        // von Memory zu JSON und zuruck zur LocalStorage
                        string json = System.Text.Json.JsonSerializer.Serialize(_appState.Catalog.DownloadApp,
                            Global.JsonContext.Default.ListDownloadAppModel);
                        // The whole DownloadApp list, including untouched entries, is serialized
                        // with the generated JsonContext and replaces the value under storeurls.
                        await _platformStorage.RemoveAsync(_appState.Catalog.LocalStorage.storeurls);
                        await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.storeurls, json);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and shown to the user; the END log line is written
                // whether or not an exception occurred.
                await _appState.Log("[BLAZOR AppInitializer InitStoreUrl] ERROR: " + ex.Message);
                await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState.ConfigGeneral.ErrorText) + " " + BlazorCore.ErrorHelper.GetErrorContext(ex.Message));
            }
            await _appState.Log("[BLAZOR AppInitializer InitStoreUrl] END");
        }

        // Nur wenn Authentification-Aktion funktionierte
        private async Task ProcessEulaCheck()
        {
            // When the terms already count as accepted nothing is shown. Otherwise the
            // AuthenticationTermsEula dialog is opened and its bool result decides the branch
            // below.
            bool eulaAlreadyAccepted = await IsAcceptedTermsEula();
            if (eulaAlreadyAccepted) { return; }

            // MessageBox with EULA-Dialog
            bool result = await _messageBoxService.ShowAsync<Pages.Common.Authentication.AuthenticationTermsEula, bool>(
                new { AllowsClose = true, WriteInCloud = false },
                _appState.T("Terms/Conditions/EULA"),
                null,
                true);
            // On acceptance UpdateTermsAccepted is saved for the current UnixTS. A save error only
            // produces a warning, and startup still reaches Finished.
            if (result == true)
            {
                Dictionary<string, string> arguments = new Dictionary<string, string>()
                    {
                        {"@Case_", "UpdateTermsAccepted>>AuthUsers" },
                        {"@UnixTS", _appState.UnixTS },
                    };
                BlazorCore.Services.SqlClient.ScalarModel? resultscalar = await _dam.Save(arguments);
                if (!string.IsNullOrEmpty(resultscalar?.out_err))
                {
                    await _appState.Log($"Failed to save EULA acceptance: {resultscalar.out_err}");
                    await _messageBoxService.ShowOkAsync(_appState.T("Warning"), _appState.T("Your acceptance was saved locally but could not be synchronized. You may need to accept again next time."), p11.UI.DialogPurpose.Info, "Ok");
                }
            }
            else
            {
                // The flag is set before the message and the logout, so InitializeApp skips the
                // Finished steps once this method returns.
                _termsEulaRejected = true;
                await _messageBoxService.ShowOkAsync(_appState.T("Terms/Conditions/EULA rejected"), _appState.T("The terms-conditions and EULA were not accepted, so it is not possible to use the software."), p11.UI.DialogPurpose.Info, _appState.T("Ok"));

                if (_logoutComponent != null)
                {
                    await _logoutComponent.TriggerLogoutAsync();
                }
            }
        }

        /// <summary>
        /// Counts as accepted when there is no platform service or no cloud connection, so offline
        /// users are never asked. Otherwise it is accepted only when the scalar has no error, a
        /// non-empty string value and a true bool.
        /// </summary>
        private async Task<bool> IsAcceptedTermsEula()
        {
            // Frühe Prüfungen
            if (_platform == null || !_appState.IsCloudConnected)
            {
                return true;
            }

            Dictionary<string, string> arguments = new Dictionary<string, string>()
            {
                {"@Case_", "SelectTermsAccepted>>AuthUsers" },
                {"@AuthUsers_UnixTS", _appState.UnixTS },
            };
            BlazorCore.Services.SqlClient.ScalarModel? resultscalar = await _dam.Scalar(arguments);
            return resultscalar != null && string.IsNullOrEmpty(resultscalar.out_err) && !string.IsNullOrEmpty(resultscalar.out_value_str) && resultscalar.out_value_bool;
        }

        /// <summary>
        /// Globale Fehlerbehandlung
        /// </summary>
        private async Task HandleGlobalError(Exception ex)
        {
            // After disposal nothing is shown. The message combines the translated ErrorText with
            // context from ErrorHelper; if showing it throws, both the inner and the original
            // message are logged instead.
            if (_isDisposed) return;

            try
            {
                // Zeige dem Benutzer eine MessageBox
                await _messageBoxService.ShowOkAsync(_appState?.T("Error") ?? "Error", _appState?.T(_globalState.ConfigGeneral.ErrorText) + " " + BlazorCore.ErrorHelper.GetErrorContext(ex.Message));
            }
            catch (Exception innerEx)
            {
                // Fallback, falls auch die Fehlerbehandlung fehlschlägt
                await _appState.Log("CRITICAL: Failed to show error dialog: " + innerEx.Message + ". Original error: " + ex.Message);
            }

        }
        /// <summary>
        /// Startet das Event-Monitoring für Cloud-Verbindungen
        /// Soll nur einmal aufgerufen werden
        /// </summary>
        public async Task InitializeCloudMonitorAsync()
        {
            // The JS connectivity init runs on every call, before the guard below; only the
            // SignalR setup is limited to a single connection.
            if (_jsRuntime != null)
            {
                await _jsRuntime.InvokeVoidAsync("pE_Web.cloudConnectivity.init", DotNetObjectReference.Create(this));
            }

            if (_hubConnection is not null || _isDisposed)
            {
                return;
            }

            // Builds the hub on url_AuthHub with automatic reconnect. Closed and Reconnecting mark
            // the cloud as disconnected, and Reconnected marks it as connected again.
            _hubConnection = new HubConnectionBuilder()
               .WithUrl(_globalState.ConfigWebapi.url_AuthHub!)
               .WithAutomaticReconnect()
               .Build();

            _hubConnection.Closed += _ =>
            {
                _appState.UpdateIsCloudConnected(false);
                return Task.CompletedTask;
            };
            _hubConnection.Reconnecting += _ =>
            {
                _appState.UpdateIsCloudConnected(false);
                return Task.CompletedTask;
            };
            _hubConnection.Reconnected += _ =>
            {
                _appState.UpdateIsCloudConnected(true);
                return Task.CompletedTask;
            };

            try
            {
                // After a successful start the flag follows the connection's actual State. A start
                // failure is logged and leaves the flag false, and because _hubConnection stays
                // set, later calls do not build it again.
                await _hubConnection.StartAsync();
                _appState.UpdateIsCloudConnected(_hubConnection.State == HubConnectionState.Connected);
            }
            catch (Exception ex)
            {
                _appState.UpdateIsCloudConnected(false);
                await _appState.Log($"SignalR connection failed: {ex.Message}");
            }
        }
        /// <summary>
        /// Callback für Browser-Online/Offline-Events
        /// </summary>
        [JSInvokable]
        public void OnBrowserInternetChanged(bool isOnline)
        {
            // Only the offline case changes state; going online leaves IsCloudConnected as the
            // SignalR handlers last set it.
            if (!isOnline)
            {
                _appState.UpdateIsCloudConnected(false);
                return;
            }
        }
        /// <summary>
        /// InvokeAsync runs StateHasChanged on the renderer's dispatcher whatever thread raised the
        /// event; the returned task is discarded.
        /// </summary>
        private void HandleStateChange()
        {
            _ = InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Sets _isDisposed first so that startup steps checking it stop. It then removes the event
        /// handler and disposes the lock and the ready-callback reference.
        /// </summary>
        public void Dispose()
        {
            _isDisposed = true;
            if (_appState != null)
            {
                _eventAggregator.OnRoutesStateHasChanged -= HandleStateChange;
            }

            _initLock.Dispose();
            _dotNetRef?.Dispose();
        }
        /// <summary>
        /// The reference passed to registerWebViewReadyCallback, kept as a field so Dispose can
        /// release it.
        /// </summary>
        private DotNetObjectReference<AppStartup>? _dotNetRef;
    }
}
