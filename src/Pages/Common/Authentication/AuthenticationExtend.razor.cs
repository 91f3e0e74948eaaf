/*
 * Code-behind for a Blazor component that edits the current user's alias (display name) and
 * thumbnail image. On initialization it copies the alias and image from the injected app state
 * into a working model. It also subscribes to an event-aggregator notification that recopies them
 * later, and sets a native-features flag on Android or iOS. Save and delete send keyed parameter
 * dictionaries to the data-access service and report the outcome through toasts or message boxes.
 * On success they push the change back into app state, and then they raise the parent's callbacks.
 */
using BlazorCore;
using BlazorCore.Models;
using BlazorCore.Services;
using BlazorCore.Services.AppState;
using BlazorCore.Services.Dam;
using BlazorCore.Services.EventAggregator;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.Platform;
using BlazorCore.Services.SqlClient;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using p11.UI;
using p11.UI.Services;

namespace galteVio.Shared.Pages.Common.Authentication {
    public partial class AuthenticationExtend : ComponentBase, IDisposable {

        [Inject] IGlobalStateBase? _globalState { get; set; }
        [Inject] IEventAggregator? _eventAggregator { get; set; }
        [Inject] IAppStateBase? _appState { get; set; }
        [Inject] IPlatformBase? _platform { get; set; }
        [Inject] IMessageBoxService? _messageBoxService { get; set; }
        [Inject] IToastService? _toastService { get; set; }
        [Inject] IDamBase? _dam { get; set; }

        [Parameter] public bool IsCancelButtonHidden { get; set; }
        [Parameter] public bool PreventPhonePreviewOpen { get; set; } = false;
        [Parameter] public EventCallback<AuthUsersExtendModel> OnClickSave { get; set; }
        [Parameter] public EventCallback OnClickCancel { get; set; }
        [Parameter] public EventCallback OnClickDelete { get; set; }

        /// <summary>
        /// Working copy bound to the form. It is replaced on delete and when ParametersSet finds no
        /// app state, so references to an older instance go stale.
        /// </summary>
        private AuthUsersExtendModel itemClone = new AuthUsersExtendModel();
        private string ButtonMinWidth = "48px";
        private bool _useNativeFeatures = false;
        private string imgJpeg = string.Empty;

        protected override void OnParametersSet() { }
        protected override void OnInitialized() {
            if (_appState is not null) {
                // The subscription is guarded by _appState rather than _eventAggregator. Dispose
                // uses the same check so that adding and removing the handler stay paired.
                _eventAggregator.OnParametersSetAuthenticationExtend += ParametersSet;
                this.itemClone.DisplayName = _appState.Alias.ToString();
                this.itemClone.imgJpegThumbnail = _appState.AliasImg;
            }

            if (_platform is not null) {
                var platformFromMauiPlugin = _platform.GetCurrPlatform();
                // Only Android and iOS set the flag; any other platform value leaves it false.
                if (platformFromMauiPlugin == PLATFORMS.Android || platformFromMauiPlugin == PLATFORMS.iOS) {
                    _useNativeFeatures = true;
                }
            }
        }
        public void Dispose() {
            if (_appState is not null) {
                // This must mirror the condition in OnInitialized, otherwise the aggregator keeps
                // a reference to this disposed component.
                _eventAggregator.OnParametersSetAuthenticationExtend -= ParametersSet;
            }
        }

        private async Task OnSave() {
            ScalarModel m = new ScalarModel();

            try {
                // A new id is generated on every save, so each call sends a fresh UnixTS for the
                // record. @AuthUsers_UnixTS ties the record to the signed-in user.
                this.itemClone.UnixTS = _appState.GenerateUniqueId();
                Dictionary<string, string?> q = new Dictionary<string, string?> {
                    { "@Case_", "Save>>AuthUsersExtend" },
                    { "@UnixTS",        this.itemClone.UnixTS},
                    { "@AuthUsers_UnixTS", _appState.UnixTS },
                    { "@DisplayName",   this.itemClone.DisplayName },
                    { "@imgJpegThumbnail",  this.itemClone.imgJpegThumbnail}
                };
                m = await _dam.Save(q);

                // Success means a non-null result with an empty out_err. A taken alias is not
                // reported as an error; it arrives as a message code inside out_value_str.
                if (m is not null && string.IsNullOrEmpty(m.out_err)) {
                    bool aliasTaken = false;
                    if (m.out_value_str is not null) {
                        // When the alias is taken, DisplayName is cleared and app state is left
                        // unchanged. OnClickSave below still fires and receives the cleared name.
                        if (m.out_value_str.Contains(MSG_CODES.Alias_Is_Already_Taken.ToString())) {
                            await _toastService.ShowWarningAsync(_appState.T("This alias is already in use by another user. Please choose a different alias."), _appState.T("Warning"), 5000, true, ToastPosition.BottomLeft);
                            this.itemClone.DisplayName = string.Empty;
                            aliasTaken = true;
                        }
                    }
                    if (!aliasTaken) {
                        await _toastService.ShowSuccessAsync(_appState.T("Data has been successfully saved."), _appState.T("Success"), 1000, true, ToastPosition.BottomLeft);
                        _appState.UpdateAlias(this.itemClone.DisplayName);
                        _appState.UpdateAliasImg(this.itemClone.imgJpegThumbnail);
                    }
                }
                else {
                    // If there is no error text, the cause falls back to the query case name so
                    // the message still identifies which operation failed.
                    string cause = (m is not null && !string.IsNullOrEmpty(m.out_err) ? m.out_err : "Save>>AuthUsersExtend");
                    await _messageBoxService.ShowOkAsync(
                        _appState.T("Error"),
                        _appState.T(_globalState is not null ? _globalState?.ConfigGeneral?.ErrorText : "We’re sorry, but an error occurred!") + " " + cause);
                }
                // This runs after both the success and failure branches. It does not run when an
                // exception jumps to the catch block.
                if (this.OnClickSave.HasDelegate) {
                    await this.OnClickSave.InvokeAsync(this.itemClone);
                }
            }
            catch (Exception ex) {
                await _messageBoxService.ShowOkAsync(
                    _appState.T("Error"),
                    _appState.T(_globalState is not null ? _globalState?.ConfigGeneral?.ErrorText : "We’re sorry, but an error occurred!") + " " + ErrorHelper.GetErrorContext(ex.Message));
            }
        }

        private async Task OnCancel() {
            if (this.OnClickCancel.HasDelegate) {
                await this.OnClickCancel.InvokeAsync();
            }
        }

        private async Task OnDelete() {
            ScalarModel m = new ScalarModel();
            try {
                Dictionary<string, string?> q = new Dictionary<string, string?> {
                    { "@Case_", "Delete>>AuthUsersExtend" },
                    { "@AuthUsers_UnixTS", _appState.UnixTS },
                };
                // Delete uses ExecQuery rather than Save and is keyed only by the user id, so it
                // removes the user's alias record as a whole.
                m = await _dam.ExecQuery(q);
                if (m is not null && string.IsNullOrEmpty(m.out_err)) {
                    await _toastService.ShowSuccessAsync(_appState.T("Data has been successfully deleted."), _appState.T("Success"), 1000, true, ToastPosition.BottomLeft);
                    // The model is reset and the app state alias and image are cleared, so other
                    // parts of the app reading app state see empty values too.
                    this.itemClone = new AuthUsersExtendModel();
                    _appState.UpdateAlias(string.Empty);
                    _appState.UpdateAliasImg(string.Empty);
                    imgJpeg = string.Empty;
                    this.itemClone.imgJpegThumbnail = string.Empty;
                    // This requests a re-render so the form shows the cleared fields.
                    StateHasChanged();
                }
                else {
                    // Same fallback as in save: the case name stands in when out_err is empty or
                    // the result is null.
                    string cause = (m is not null && !string.IsNullOrEmpty(m.out_err) ? m.out_err : "Delete>>AuthUsersExtend");
                    await _messageBoxService.ShowOkAsync(
                        _appState.T("Error"),
                        _appState.T(_globalState is not null ? _globalState?.ConfigGeneral?.ErrorText : "We’re sorry, but an error occurred!") + " " + cause);
                }
                if (this.OnClickDelete.HasDelegate) {
                    await this.OnClickDelete.InvokeAsync();
                }
            }
            catch (Exception ex) {
                await _messageBoxService.ShowOkAsync(
                    _appState.T("Error"),
                    _appState.T(_globalState is not null ? _globalState?.ConfigGeneral?.ErrorText : "We’re sorry, but an error occurred!") + " " + ErrorHelper.GetErrorContext(ex.Message));
            }
        }
        /// <summary>
        /// Handler for the aggregator notification. It recopies alias and image from app state so
        /// the form reflects changes made elsewhere. StateHasChanged is needed because the event is
        /// raised outside this component's own handlers.
        /// </summary>
        private void ParametersSet() {
            if (_appState is not null) {
                this.itemClone.DisplayName = _appState.Alias;
                this.itemClone.imgJpegThumbnail = _appState.AliasImg;
            }
            else {
                // Without app state the form falls back to an empty model rather than keeping
                // stale values.
                this.itemClone = new AuthUsersExtendModel();
            }
            StateHasChanged();
        }
    }
}
