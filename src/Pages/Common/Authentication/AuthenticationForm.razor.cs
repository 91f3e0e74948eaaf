/*
 * Renders an account settings panel and runs the account and data deletion flows that start from
 * it. BuildRenderTree builds each section as a P11HoverEffect wrapper and wires buttons to private
 * handlers, while _appState flags decide which sections appear and which buttons are disabled. A
 * deletion handler usually hides the host through OnChangeVisible(false), yields so a render can
 * happen, and asks for confirmation with a Yes/No message box. On No or Cancel it shows the host
 * again with OnChangeVisible(true). On Yes it deletes cloud data through _dam.ExecQuery or local
 * data through an ISqLiteBase resolved at click time, shows any out_err text, and then logs out
 * through the hidden logout reference captured during rendering.
 */
using BlazorCore.Services.AppState;
using BlazorCore.Services.Dam;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.Platform;
using BlazorCore.Services.SqlClient;
using BlazorCore.Services.SqLite;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using p11.UI;
using p11.UI.Services;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace galteVio.Shared.Pages.Common.Authentication
{
    /// <summary>
    /// Account settings panel, built by hand in BuildRenderTree. It renders these sections in
    /// order: actions, user info, security (only for IdP "tpc"), GDPR deletions, and a Close
    /// button (not on phones). All deletion handlers end in a logout through the hidden logout
    /// instance.
    /// </summary>
    public class AuthenticationForm : ComponentBase
    {
        /// <summary>
        /// Injected services. _appState supplies translations through T, the IdP, StorageLocation,
        /// phone and native flags and logging; _globalState only provides the configured error text
        /// used in error boxes.
        /// </summary>
        [Inject] private IGlobalStateBase _globalState { get; set; }
        [Inject] private IAppStateBase _appState { get; set; }
        [Inject] private IPlatformBase _platform { get; set; }
        [Inject] private IPlatformStorageBase _platformStorage { get; set; }
        [Inject] private IDamBase _dam { get; set; }
        /// <summary>
        /// Used instead of injecting ISqLiteBase. GetService returns null when no implementation is
        /// registered, so the local deletion handlers can skip their work rather than fail
        /// injection in a host without SQLite.
        /// </summary>
        [Inject] private IServiceProvider ServiceProvider { get; set; }
        [Inject] private IMessageBoxService _messageBoxService { get; set; }

        /// <summary>
        /// The deletion handlers call this with false before a confirmation box opens and with true
        /// when the user answers No or Cancel, so the host can hide the panel while a dialog is
        /// shown. It is also forwarded unchanged to the cookie-deletion child.
        /// </summary>
        [Parameter] public EventCallback<bool> OnChangeVisible { get; set; }
        [Parameter] public EventCallback OnClickCancel { get; set; }
        /// <summary>
        /// Only one of these two callbacks runs per click on the 2FA button, depending on
        /// _appState.Is2FAActivated at the time of the click; a callback with no delegate is
        /// skipped silently.
        /// </summary>
        [Parameter] public EventCallback OnClick2FASetup { get; set; }
        [Parameter] public EventCallback OnClick2FARevoke { get; set; }
        [Parameter] public string CssClassModalContent { get; set; } = string.Empty;
        private AuthenticationLogout _hiddenLogoutComponent;
        /// <summary>
        /// Passed as the Visible parameter of the password and PIN change children on every render;
        /// both start as false.
        /// </summary>
        private bool ChangePasswordVisible = false;
        private bool ChangePinVisible = false;

        private System.Reflection.FieldInfo[] _fields;
        private System.Collections.Generic.Dictionary<string, string> cookies;
        /// <summary>
        /// Visible logout instance in the action section. The cookie-deletion panel's OnLogout uses
        /// it. Unlike _hiddenLogoutComponent, it passes the idp cookie name and navigates to "/".
        /// </summary>
        private AuthenticationLogout _logoutComponent;

        /// <summary>
        /// Builds the whole panel imperatively and re-reads _appState on each render, so the
        /// sections, button texts and disabled states follow the current IdP, storage location and
        /// 2FA state whenever the component re-renders. Child content is passed as RenderFragment
        /// lambdas, and each lambda writes into the builder it receives.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals, and Blazor uses them to match frames between
            // renders. Each must stay unique within this method and must not be computed. Gaps in
            // the numbering are harmless.
            builder.OpenComponent<P11HoverEffect>(0);
            builder.AddComponentParameter(1, "HoverEffectVariant", HoverEffectVariant.Shadow);
            // The cast to RenderFragment is needed because AddAttribute takes an object, and a
            // bare lambda has no type of its own.
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(actionBuilder =>
            {
                actionBuilder.OpenElement(3, "fieldset");
                actionBuilder.AddAttribute(4, "class", "mb-4 p-3 border rounded-3 bg-light");
                actionBuilder.OpenElement(5, "legend");
                actionBuilder.AddAttribute(6, "class", "float-none w-auto px-2");
                actionBuilder.AddContent(7, _appState.T("Action"));
                actionBuilder.CloseElement();
                actionBuilder.OpenElement(9, "div");
                actionBuilder.AddAttribute(10, "class", "d-flex flex-column gap-4");
                actionBuilder.OpenElement(11, "div");
                actionBuilder.AddAttribute(12, "class", "d-flex flex-column gap-1");
                actionBuilder.OpenElement(13, "h6");
                actionBuilder.AddContent(14, _appState.T("Log out of the app"));
                actionBuilder.CloseElement();
                actionBuilder.OpenComponent<AuthenticationLogout>(16);
                actionBuilder.AddComponentParameter(17, "Text", _appState.T("Logout"));
                // The list always holds exactly one entry. When Catalog.LocalStorage is null the
                // entry is an empty string, so the child still receives a one-item list rather
                // than an empty one.
                actionBuilder.AddComponentParameter(18, "CookiesToClear", new List<string>()
                {
                    _appState.Catalog.LocalStorage != null ? _appState.Catalog.LocalStorage.idp : string.Empty
                });
                // IsNativeApp is a nullable bool. A null value is treated as not native here and
                // wherever else it is passed as UseNativeFeatures.
                actionBuilder.AddComponentParameter(19, "UseNativeFeatures", _appState.IsNativeApp ?? false);
                actionBuilder.AddComponentParameter(20, "NavigateTo", "/");
                // The reference is assigned only after this child has rendered. Before the first
                // render it is null, and the cookie panel's OnLogout handler checks for that.
                actionBuilder.AddComponentReferenceCapture(21, value => _logoutComponent = (AuthenticationLogout)value);
                actionBuilder.CloseComponent();
                actionBuilder.CloseElement();
                // The password change is offered only for the "tpc" identity provider. The
                // security section below uses the same condition.
                if (_appState != null && _appState.IdP == "tpc")
                {
                    actionBuilder.OpenElement(22, "div");
                    actionBuilder.AddAttribute(23, "class", "d-flex flex-column gap-1");
                    actionBuilder.OpenElement(24, "h6");
                    actionBuilder.AddContent(25, _appState.T("User account password"));
                    actionBuilder.CloseElement();
                    actionBuilder.OpenComponent<AuthenticationChangePassword>(27);
                    actionBuilder.AddComponentParameter(28, "UseNativeFeatures", _appState.IsNativeApp ?? false);
                    actionBuilder.AddComponentParameter(29, "Visible", ChangePasswordVisible);
                    actionBuilder.CloseComponent();
                    actionBuilder.CloseElement();
                }
                actionBuilder.CloseElement();
                actionBuilder.CloseElement();
            }));
            builder.CloseComponent();

            // The user info section is always rendered. AuthenticationExtend receives the phone
            // flag and is told to hide its own cancel button, because this panel provides its own
            // Close button.
            builder.OpenComponent<P11HoverEffect>(31);
            builder.AddComponentParameter(32, "HoverEffectVariant", HoverEffectVariant.Shadow);
            builder.AddAttribute(33, "ChildContent", (RenderFragment)(userInfoBuilder =>
            {
                userInfoBuilder.OpenElement(34, "fieldset");
                userInfoBuilder.AddAttribute(35, "class", "mb-4 p-3 border rounded-3 bg-light");
                userInfoBuilder.OpenElement(36, "legend");
                userInfoBuilder.AddAttribute(37, "class", "float-none w-auto px-2");
                userInfoBuilder.AddContent(38, _appState.T("User info"));
                userInfoBuilder.CloseElement();
                userInfoBuilder.OpenElement(40, "div");
                userInfoBuilder.AddAttribute(41, "class", "d-flex flex-column gap-4");
                userInfoBuilder.OpenElement(42, "div");
                userInfoBuilder.AddAttribute(43, "class", "d-flex flex-column gap-1");
                userInfoBuilder.OpenComponent<AuthenticationExtend>(44);
                userInfoBuilder.AddComponentParameter(45, "PreventPhonePreviewOpen", _appState.IsPhone);
                userInfoBuilder.AddComponentParameter(46, "IsCancelButtonHidden", true);
                userInfoBuilder.CloseComponent();
                userInfoBuilder.CloseElement();
                userInfoBuilder.CloseElement();
                userInfoBuilder.CloseElement();
            }));
            builder.CloseComponent();

            // The whole security section is skipped for any other IdP. A null _appState also skips
            // it here.
            if (_appState != null && _appState.IdP == "tpc")
            {
                builder.OpenComponent<P11HoverEffect>(47);
                builder.AddComponentParameter(48, "HoverEffectVariant", HoverEffectVariant.Shadow);
                builder.AddAttribute(49, "ChildContent", (RenderFragment)(securityBuilder =>
                {
                    // StorageLocation decides which security fieldsets appear. BOTH shows the 2FA
                    // fieldset and the PIN fieldset, CLOUD shows only 2FA, and LOCAL shows only
                    // PIN. Any other value renders an empty hover wrapper.
                    if (_appState.StorageLocation == STORAGE_LOCATION.BOTH || _appState.StorageLocation == STORAGE_LOCATION.CLOUD)
                    {
                        securityBuilder.OpenElement(50, "fieldset");
                        securityBuilder.AddAttribute(51, "class", "mb-4 p-3 border rounded-3 bg-light");
                        securityBuilder.OpenElement(52, "legend");
                        securityBuilder.AddAttribute(53, "class", "float-none w-auto px-2");
                        securityBuilder.AddContent(54, _appState.T("2FA / Otp"));
                        securityBuilder.CloseElement();
                        securityBuilder.OpenElement(56, "div");
                        securityBuilder.AddAttribute(57, "class", "d-flex flex-column gap-1");
                        securityBuilder.OpenComponent<P11Button>(58);
                        // The handler reads Is2FAActivated when the button is clicked, while the
                        // button text below reads it when the tree is built. Both come from the
                        // same property.
                        securityBuilder.AddComponentParameter(59, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                        {
                            if (_appState.Is2FAActivated)
                            {
                                if (this.OnClick2FARevoke.HasDelegate)
                                {
                                    await this.OnClick2FARevoke.InvokeAsync();
                                }
                            }
                            else if (this.OnClick2FASetup.HasDelegate)
                            {
                                await this.OnClick2FASetup.InvokeAsync();
                            }
                        }));
                        // The translation key depends on the current state: "2FA-Revoke" when 2FA
                        // is active, otherwise "2FA-Setup".
                        securityBuilder.AddComponentParameter(60, "Text", _appState.T(_appState.Is2FAActivated ? "2FA-Revoke" : "2FA-Setup"));
                        securityBuilder.AddComponentParameter(61, "CssClass", "flex-fill");
                        securityBuilder.CloseComponent();
                        securityBuilder.CloseElement();
                        securityBuilder.CloseElement();
                    }
                    if (_appState.StorageLocation == STORAGE_LOCATION.BOTH || _appState.StorageLocation == STORAGE_LOCATION.LOCAL)
                    {
                        securityBuilder.OpenElement(62, "fieldset");
                        securityBuilder.AddAttribute(63, "class", "mb-4 p-3 border rounded-3 bg-light");
                        securityBuilder.OpenElement(64, "legend");
                        securityBuilder.AddAttribute(65, "class", "float-none w-auto px-2");
                        securityBuilder.AddContent(66, _appState.T("PIN"));
                        securityBuilder.CloseElement();
                        securityBuilder.OpenElement(68, "div");
                        securityBuilder.AddAttribute(69, "class", "d-flex flex-column gap-1");
                        securityBuilder.OpenComponent<AuthenticationChangePin>(70);
                        securityBuilder.AddComponentParameter(71, "UseNativeFeatures", _appState.IsNativeApp ?? false);
                        securityBuilder.AddComponentParameter(72, "Visible", ChangePinVisible);
                        securityBuilder.CloseComponent();
                        securityBuilder.CloseElement();
                        securityBuilder.CloseElement();
                    }
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<P11HoverEffect>(73);
            builder.AddComponentParameter(74, "HoverEffectVariant", HoverEffectVariant.Shadow);
            builder.AddAttribute(75, "ChildContent", (RenderFragment)(gdprBuilder =>
            {
                gdprBuilder.OpenElement(76, "fieldset");
                gdprBuilder.AddAttribute(77, "class", "mb-4 p-3 border rounded-3 bg-light");
                gdprBuilder.OpenElement(78, "legend");
                gdprBuilder.AddAttribute(79, "class", "float-none w-auto px-2");
                gdprBuilder.AddContent(80, _appState.T("GDPR"));
                gdprBuilder.CloseElement();
                gdprBuilder.OpenElement(82, "div");
                gdprBuilder.AddAttribute(83, "class", "d-flex flex-column gap-1");
                // An outer accordion holds the deletion area. Its content contains a second,
                // danger-styled accordion for cookies, followed by the four deletion buttons and
                // the hidden logout instance.
                gdprBuilder.OpenComponent<P11AccordionNative>(84);
                gdprBuilder.AddComponentParameter(85, "CssClass", "p-0");
                gdprBuilder.AddAttribute(86, "Title", (RenderFragment)(titleBuilder =>
                {
                    titleBuilder.OpenElement(87, "span");
                    titleBuilder.AddContent(88, _appState.T("Expand GDPR"));
                    titleBuilder.CloseElement();
                }));
                gdprBuilder.AddAttribute(89, "ChildContent", (RenderFragment)(accordionBuilder =>
                {
                    accordionBuilder.OpenElement(90, "div");
                    accordionBuilder.AddAttribute(91, "class", "d-flex flex-column gap-1");
                    accordionBuilder.OpenComponent<P11AccordionNative>(92);
                    accordionBuilder.AddComponentParameter(93, "HeaderBackgroundVariant", BackgroundVariant.Danger);
                    accordionBuilder.AddAttribute(94, "Title", (RenderFragment)(cookiesTitleBuilder =>
                    {
                        cookiesTitleBuilder.OpenElement(95, "span");
                        cookiesTitleBuilder.AddContent(96, _appState.T("Delete Cookies"));
                        cookiesTitleBuilder.CloseElement();
                    }));
                    accordionBuilder.AddAttribute(97, "ChildContent", (RenderFragment)(cookiesBuilder =>
                    {
                        cookiesBuilder.OpenComponent<AuthenticationCookies>(98);
                        // The cookie panel does not log out by itself. Its OnLogout is routed to
                        // the visible logout instance captured in the action section, and it does
                        // nothing while that reference is still null.
                        cookiesBuilder.AddComponentParameter(99, "OnLogout", EventCallback.Factory.Create(this, async () =>
                        {
                            if (_logoutComponent != null)
                            {
                                await _logoutComponent.TriggerLogoutAsync();
                            }
                        }));
                        // This wraps the host's OnChangeVisible callback, so visibility requests
                        // from the cookie panel reach the host directly without passing through
                        // this component's handlers.
                        cookiesBuilder.AddComponentParameter(100, "OnChangeVisibleCookies", EventCallback.Factory.Create<bool>(this, OnChangeVisible));
                        cookiesBuilder.CloseComponent();
                    }));
                    accordionBuilder.CloseComponent();
                    accordionBuilder.OpenComponent<P11Button>(102);
                    accordionBuilder.AddComponentParameter(103, "Text", _appState.T("Delete cloud data"));
                    accordionBuilder.AddComponentParameter(104, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick_DeleteCloudData));
                    // Disabled states by storage location: with LOCAL, "Delete cloud data" and
                    // "Delete cloud/local account" are disabled. With CLOUD, or when
                    // HasIsNativeApp() returns false, "Delete local data" and "Delete local
                    // account" are disabled. With BOTH in a native app, all four are enabled.
                    accordionBuilder.AddComponentParameter(105, "IsDisabled", _appState.StorageLocation == STORAGE_LOCATION.LOCAL);
                    accordionBuilder.CloseComponent();
                    accordionBuilder.OpenComponent<P11Button>(107);
                    accordionBuilder.AddComponentParameter(108, "Text", _appState.T("Delete local data"));
                    accordionBuilder.AddComponentParameter(109, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick_DeleteLocalData));
                    accordionBuilder.AddComponentParameter(110, "IsDisabled", _appState.StorageLocation == STORAGE_LOCATION.CLOUD || !_appState.HasIsNativeApp());
                    accordionBuilder.CloseComponent();
                    accordionBuilder.OpenComponent<P11Button>(112);
                    accordionBuilder.AddComponentParameter(113, "Text", _appState.T("Delete local account"));
                    accordionBuilder.AddComponentParameter(114, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick_DeleteLocalDB));
                    accordionBuilder.AddComponentParameter(115, "IsDisabled", _appState.StorageLocation == STORAGE_LOCATION.CLOUD || !_appState.HasIsNativeApp());
                    accordionBuilder.CloseComponent();
                    accordionBuilder.OpenComponent<P11Button>(117);
                    accordionBuilder.AddComponentParameter(118, "Text", _appState.T("Delete cloud/local account"));
                    accordionBuilder.AddComponentParameter(119, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick_DeleteAccount));
                    accordionBuilder.AddComponentParameter(120, "IsDisabled", _appState.StorageLocation == STORAGE_LOCATION.LOCAL);
                    accordionBuilder.AddComponentParameter(121, "ButtonVariant", ButtonVariant.Danger);
                    accordionBuilder.CloseComponent();
                    accordionBuilder.CloseElement();
                    // Rendered inside the accordion content with its button hidden and without
                    // CookiesToClear or NavigateTo. It is reached only through TriggerLogoutAsync
                    // from the deletion handlers.
                    accordionBuilder.OpenComponent<AuthenticationLogout>(123);
                    accordionBuilder.AddComponentParameter(124, "IsButtonHidden", true);
                    accordionBuilder.AddComponentParameter(125, "UseNativeFeatures", _appState.IsNativeApp ?? false);
                    accordionBuilder.AddComponentReferenceCapture(126, value => _hiddenLogoutComponent = (AuthenticationLogout)value);
                    accordionBuilder.CloseComponent();
                }));
                gdprBuilder.CloseComponent();
                gdprBuilder.CloseElement();
                gdprBuilder.CloseElement();
            }));
            builder.CloseComponent();

            // The Close button is left out on phones. On other devices it forwards to
            // OnClickCancel through HandleCancel.
            if (_appState != null && !_appState.IsPhone)
            {
                builder.OpenElement(127, "div");
                builder.AddAttribute(128, "class", "d-flex w-100 gap-4 mt-4");
                builder.OpenComponent<P11Button>(129);
                builder.AddComponentParameter(130, "Text", _appState.T("Close"));
                builder.AddComponentParameter(131, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCancel));
                builder.AddComponentParameter(132, "ButtonVariant", ButtonVariant.Secondary);
                builder.AddComponentParameter(133, "CssClass", "flex-fill");
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        protected override void OnInitialized()
        {
            if (cookies is null)
            {
                cookies = new System.Collections.Generic.Dictionary<string, string>();
            }
        }

        protected override void OnParametersSet()
        {
        }

        /// <summary>
        /// Asks for confirmation, then runs the "DeleteCloudData" query against the cloud. The
        /// cloud account itself is kept, and the handler finishes with a logout.
        /// </summary>
        private async Task OnClick_DeleteCloudData()
        {
            await _appState.Log("START [AuthenticationForm.razor] OnClick_DeleteCloudData");
            // The host is hidden first, then the handler waits and calls StateHasChanged. The
            // second delay and re-render run even without a host delegate. Each await yields, so a
            // render can happen before the modal message box opens.
            if (this.OnChangeVisible.HasDelegate)
            {
                await this.OnChangeVisible.InvokeAsync(false);
                await Task.Delay(30);
                StateHasChanged();
            }
            await Task.Delay(30);
            StateHasChanged();
            var mbr = await _messageBoxService.ShowYesNoAsync(
                    _appState.T("Confirmation"),
                    _appState.T("Do you want to delete your cloud data (cloud account will not be deleted)?"),
                    DialogPurpose.Question,
                    _appState.T("Yes"),
                    _appState.T("No"),
                    true
                );
            // No and Cancel behave the same way: the host is shown again and nothing is deleted.
            // Any other result falls through the switch and leaves the host hidden.
            switch (mbr)
            {
                case MessageBoxResult.Yes:
                    // The query parameters are a case name and the app state's UnixTS.
                    // OnClick_DeleteAccount builds the same shape with "DeleteAccount".
                    System.Collections.Generic.Dictionary<string, string> db_para = new System.Collections.Generic.Dictionary<string, string>()
                    {
                        { "@Case_", "DeleteCloudData" },
                        { "@UnixTS", _appState.UnixTS }
                    };
                    await _appState.Log("db_para", BlazorCore.Services.AppState.AppLogLevel.Info, db_para);
                    var result_delete = await _dam.ExecQuery(db_para);
                    await _appState.Log("result_delete", BlazorCore.Services.AppState.AppLogLevel.Info, result_delete);
                    // An error does not stop the flow. For example, if out_err is "timeout", the
                    // error box shows the configured or default text followed by " timeout", and
                    // the logout below still runs after it is closed.
                    if (result_delete != null && !string.IsNullOrEmpty(result_delete.out_err))
                    {
                        await _messageBoxService.ShowOkAsync(
                            _appState.T("Error"),
                            $"{_appState.T(_globalState != null ? (_globalState?.ConfigGeneral.ErrorText ?? "We’re sorry, but an error occurred!") : "We’re sorry, but an error occurred!")} {result_delete.out_err}"
                        );
                    }

                    // _hiddenLogoutComponent is the hidden logout instance rendered inside the GDPR
                    // accordion. It is captured only after that accordion content has rendered. If
                    // the reference is still null, the data is deleted but no logout happens.
                    if (_hiddenLogoutComponent != null)
                    {
                        await Task.Delay(30);
                        await _appState.Log("TriggerLogoutAsync", BlazorCore.Services.AppState.AppLogLevel.Info);
                        await _hiddenLogoutComponent.TriggerLogoutAsync();
                    }
                    break;
                case MessageBoxResult.No:
                    if (this.OnChangeVisible.HasDelegate)
                    {
                        await this.OnChangeVisible.InvokeAsync(true);
                        await Task.Delay(30);
                        StateHasChanged();
                    }
                    break;
                case MessageBoxResult.Cancel:
                    if (this.OnChangeVisible.HasDelegate)
                    {
                        await this.OnChangeVisible.InvokeAsync(true);
                        await Task.Delay(30);
                        StateHasChanged();
                    }
                    break;
            }
            await _appState.Log("END [AuthenticationForm.razor] OnClick_DeleteCloudData");
        }

        /// <summary>
        /// Deletes all local SQLite data in a native app, switches the stored storage location to
        /// CLOUD, and logs out. Missing app state, local storage catalog or platform storage makes
        /// it return at once, without even logging START.
        /// </summary>
        private async Task OnClick_DeleteLocalData()
        {
            if ((_appState == null) || (_appState?.Catalog.LocalStorage == null) || (_platformStorage == null))
            {
                return;
            }

            await _appState.Log("START [AuthenticationForm.razor] OnClick_DeleteLocalData");
            // Outside a native app, or when no ISqLiteBase is registered, the handler only writes
            // its START and END log lines.
            if (_appState.IsNativeApp == true)
            {
                var _sqLite = ServiceProvider.GetService<ISqLiteBase>();
                if (_sqLite != null)
                {
                    if (this.OnChangeVisible.HasDelegate)
                    {
                        await this.OnChangeVisible.InvokeAsync(false);
                        await Task.Delay(30);
                        StateHasChanged();
                    }
                    await Task.Delay(30);
                    StateHasChanged();
                    var mbr = await _messageBoxService.ShowYesNoAsync(
                            _appState.T("Confirmation"),
                            _appState.T("Do you want to delete your local data (local account will also be deleted)?"),
                            DialogPurpose.Question,
                            _appState.T("Yes"),
                            _appState.T("No"),
                            true
                        );
                    switch (mbr)
                    {
                        case MessageBoxResult.Yes:
                            // ClearAllData is awaited before any other step. A non-empty out_err
                            // is shown but does not prevent the storage switch and the logout
                            // below.
                            var resultClearAllData = await _sqLite.ClearAllData();
                            await _appState.Log("resultClearAllData (local)", BlazorCore.Services.AppState.AppLogLevel.Info, resultClearAllData);
                            if (resultClearAllData != null && !string.IsNullOrEmpty(resultClearAllData.out_err))
                            {
                                await _messageBoxService.ShowOkAsync(
                                    _appState.T("Error"),
                                    $"{_appState.T(_globalState != null ? (_globalState?.ConfigGeneral.ErrorText ?? "We’re sorry, but an error occurred!") : "We’re sorry, but an error occurred!")} {resultClearAllData.out_err}"
                                );
                            }
                            // The order matters: the new location is persisted in platform storage
                            // under the catalog's storagelocation key, as the integer value of
                            // CLOUD in text form, then applied in memory, and only then is the
                            // logout triggered. If the hidden logout reference is null, the data
                            // is cleared but neither the storage location change nor the logout
                            // happens.
                            if (_hiddenLogoutComponent != null)
                            {
                                await Task.Delay(30);
                                await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.storagelocation, ((int)STORAGE_LOCATION.CLOUD).ToString());
                                _appState.UpdateStorageLocation(STORAGE_LOCATION.CLOUD);
                                await Task.Delay(30);
                                await _appState.Log("TriggerLogoutAsync", BlazorCore.Services.AppState.AppLogLevel.Info);
                                await _hiddenLogoutComponent.TriggerLogoutAsync();
                            }
                            break;
                        case MessageBoxResult.No:
                            if (this.OnChangeVisible.HasDelegate)
                            {
                                await this.OnChangeVisible.InvokeAsync(true);
                                await Task.Delay(30);
                                StateHasChanged();
                            }
                            break;
                        case MessageBoxResult.Cancel:
                            if (this.OnChangeVisible.HasDelegate)
                            {
                                await this.OnChangeVisible.InvokeAsync(true);
                                await Task.Delay(30);
                                StateHasChanged();
                            }
                            break;
                    }
                }
            }
            await _appState.Log("END [AuthenticationForm.razor] OnClick_DeleteLocalData");
        }

        /// <summary>
        /// Deletes the whole local SQLite database file in a native app, which removes every local
        /// user. On success it logs out; otherwise it tells the user where to delete the file by
        /// hand. Only a null _appState makes it return before logging.
        /// </summary>
        private async Task OnClick_DeleteLocalDB()
        {
            if ((_appState == null))
            {
                return;
            }

            await _appState.Log("START [AuthenticationForm.razor] OnClick_DeleteLocalDB");
            if (_appState.IsNativeApp == true)
            {
                var _sqLite = ServiceProvider.GetService<ISqLiteBase>();
                if (_sqLite != null)
                {
                    if (this.OnChangeVisible.HasDelegate)
                    {
                        await this.OnChangeVisible.InvokeAsync(false);
                        await Task.Delay(30);
                        StateHasChanged();
                    }
                    await Task.Delay(30);
                    StateHasChanged();
                    var mbr = await _messageBoxService.ShowYesNoAsync(
                            _appState.T("Confirmation"),
                            _appState.T("Do you want to delete the local database (all users will be lost and you will be automatically logged out)?"),
                            DialogPurpose.Question,
                            _appState.T("Yes"),
                            _appState.T("No"),
                            true
                        );
                    switch (mbr)
                    {
                        case MessageBoxResult.Yes:
                            // DeleteDB reports success separately from errors: out_err carries a
                            // message, and out_value_bool tells whether the database was actually
                            // removed.
                            var resultDeleteDB = await _sqLite.DeleteDB();
                            await _appState.Log("resultDeleteDB (local)", BlazorCore.Services.AppState.AppLogLevel.Info, resultDeleteDB);
                            if (resultDeleteDB != null && !string.IsNullOrEmpty(resultDeleteDB.out_err))
                            {
                                await _messageBoxService.ShowOkAsync(
                                    _appState.T("Error"),
                                    $"{_appState.T(_globalState != null ? (_globalState?.ConfigGeneral.ErrorText ?? "We’re sorry, but an error occurred!") : "We’re sorry, but an error occurred!")} {resultDeleteDB.out_err}"
                                );
                            }
                            // Only an explicit true counts as success. A null result or a false or
                            // null flag shows the warning with LocalSqLiteDbPath. For example,
                            // when DeleteDB returns out_err "in use" and out_value_bool false, the
                            // user first sees the error box and then this warning, and no logout
                            // happens.
                            if ((resultDeleteDB != null) && (resultDeleteDB.out_value_bool == true))
                            {
                                if (_hiddenLogoutComponent != null)
                                {
                                    await Task.Delay(30);
                                    await _appState.Log("TriggerLogoutAsync", BlazorCore.Services.AppState.AppLogLevel.Info);
                                    await _hiddenLogoutComponent.TriggerLogoutAsync();
                                }
                            }
                            else
                            {
                                await _messageBoxService.ShowOkAsync(
                                    _appState.T("Warning"),
                                    $"{_appState.T("The local database is locked by the operating system and could not be deleted. Delete the database manually in the directory:")} {_appState.LocalSqLiteDbPath}"
                                );
                            }
                            break;
                        case MessageBoxResult.No:
                            if (this.OnChangeVisible.HasDelegate)
                            {
                                await this.OnChangeVisible.InvokeAsync(true);
                                await Task.Delay(30);
                                StateHasChanged();
                            }
                            break;
                        case MessageBoxResult.Cancel:
                            if (this.OnChangeVisible.HasDelegate)
                            {
                                await this.OnChangeVisible.InvokeAsync(true);
                                await Task.Delay(30);
                                StateHasChanged();
                            }
                            break;
                    }
                }
            }
            await _appState.Log("END [AuthenticationForm.razor] OnClick_DeleteLocalDB");
        }

        /// <summary>
        /// Deletes the local database (native app only) and then the cloud account and data through
        /// the "DeleteAccount" query. After confirmation it logs out through the hidden instance.
        /// </summary>
        private async Task OnClick_DeleteAccount()
        {
            if ((_appState == null))
            {
                return;
            }

            await _appState.Log("START [AuthenticationForm.razor] OnClick_DeleteAccount");
            if (this.OnChangeVisible.HasDelegate)
            {
                await this.OnChangeVisible.InvokeAsync(false);
                await Task.Delay(30);
                StateHasChanged();
            }
            await Task.Delay(30);
            StateHasChanged();
            var mbr = await _messageBoxService.ShowYesNoAsync(
                    _appState.T("Confirmation"),
                    _appState.T("Would you like to delete your account (cloud account and data as well as local account and data will be deleted)?"),
                    DialogPurpose.Question,
                    _appState.T("Yes"),
                    _appState.T("No"),
                    true
                );
            switch (mbr)
            {
                case MessageBoxResult.Yes:
                    var err = string.Empty;
                    // The local step is skipped when the app is not native or no ISqLiteBase is
                    // registered. A DeleteDB error is shown in a message box, and its
                    // out_value_bool is not checked, so the cloud deletion below still runs.
                    if (_appState.IsNativeApp == true)
                    {
                        var _sqLite = ServiceProvider.GetService<ISqLiteBase>();
                        if (_sqLite != null)
                        {
                            var resultDeleteDB = await _sqLite.DeleteDB();
                            await _appState.Log("resultDeleteDB (local)", BlazorCore.Services.AppState.AppLogLevel.Info, resultDeleteDB);
                            if (resultDeleteDB != null && !string.IsNullOrEmpty(resultDeleteDB.out_err))
                            {
                                await _messageBoxService.ShowOkAsync(
                                    _appState.T("Error"),
                                    $"{_appState.T(_globalState != null ? (_globalState?.ConfigGeneral.ErrorText ?? "We’re sorry, but an error occurred!") : "We’re sorry, but an error occurred!")} {resultDeleteDB.out_err}"
                                );
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(err))
                    {
                        System.Collections.Generic.Dictionary<string, string> db_para = new System.Collections.Generic.Dictionary<string, string>()
                        {
                            { "@Case_", "DeleteAccount" },
                            { "@UnixTS", _appState.UnixTS }
                        };
                        await _appState.Log("db_para", BlazorCore.Services.AppState.AppLogLevel.Info, db_para);
                        // The cloud query runs after the local step has finished. A non-empty
                        // out_err is shown, but the logout that follows still runs if the hidden
                        // reference exists.
                        var result_delete = await _dam.ExecQuery(db_para);
                        await _appState.Log("result_delete (cloud)", BlazorCore.Services.AppState.AppLogLevel.Info, result_delete);
                        if (result_delete != null && !string.IsNullOrEmpty(result_delete.out_err))
                        {
                            await _messageBoxService.ShowOkAsync(
                                _appState.T("Error"),
                                $"{_appState.T(_globalState != null ? (_globalState?.ConfigGeneral.ErrorText ?? "We’re sorry, but an error occurred!") : "We’re sorry, but an error occurred!")} {result_delete.out_err}"
                            );
                        }
                        if (_hiddenLogoutComponent != null)
                        {
                            await Task.Delay(30);
                            await _appState.Log("TriggerLogoutAsync", BlazorCore.Services.AppState.AppLogLevel.Info);
                            await _hiddenLogoutComponent.TriggerLogoutAsync();
                        }
                    }
                    else
                    {
                        await _messageBoxService.ShowOkAsync(
                            _appState.T("Error"),
                            $"{_appState.T(_globalState != null ? (_globalState?.ConfigGeneral.ErrorText ?? "We’re sorry, but an error occurred!") : "We’re sorry, but an error occurred!")} {err}"
                        );
                    }
                    break;
                case MessageBoxResult.No:
                    if (this.OnChangeVisible.HasDelegate)
                    {
                        await this.OnChangeVisible.InvokeAsync(true);
                        await Task.Delay(30);
                        StateHasChanged();
                    }
                    break;
                case MessageBoxResult.Cancel:
                    if (this.OnChangeVisible.HasDelegate)
                    {
                        await this.OnChangeVisible.InvokeAsync(true);
                        await Task.Delay(30);
                        StateHasChanged();
                    }
                    break;
            }
            await _appState.Log("END [AuthenticationForm.razor] OnClick_DeleteAccount");
        }

        /// <summary>
        /// Closes the panel by forwarding to the host's OnClickCancel. When the host has bound no
        /// delegate, the click does nothing.
        /// </summary>
        private async Task HandleCancel()
        {
            if (this.OnClickCancel.HasDelegate)
            {
                await this.OnClickCancel.InvokeAsync();
            }
        }
    }
}
