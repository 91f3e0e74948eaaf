/*
 * Lists the values held in platform storage and deletes one or all of them. LoadCookies rebuilds
 * the key-to-value dictionary from the oauth token, the storage location and every public instance
 * field of LocalStorageModel, masking the oauth token and the sqlitekey value with asterisks.
 * Deleting the storage location or deleting everything asks for confirmation first and then raises
 * OnLogout; any other single key is removed straight away. Each deletion reloads the list so the
 * view matches storage.
 */
using System.Reflection;
using BlazorCore.Services.GlobalState;
using Microsoft.AspNetCore.Components;
using p11.UI;
using Microsoft.JSInterop;
using p11.UI.Services;
using BlazorCore.Services.AppState;
using BlazorCore.Services.Dam;
using BlazorCore.Services.Platform;

namespace galteVio.Shared.Pages.Common.Authentication
{
    public partial class AuthenticationCookies : ComponentBase
    {

        [Inject] private IGlobalStateBase _globalState { get; set; } = null!;
        [Inject] private IAppStateBase _appState { get; set; } = null!;
        [Inject] private IPlatformBase _platform { get; set; } = null!;
        [Inject] private IPlatformStorageBase _platformStorage { get; set; } = null!;
        [Inject] private IMessageBoxService _messageBoxService { get; set; } = null!;
        /// <summary>
        /// Tells the parent to show (true) or hide (false) the list.
        /// </summary>
        [Parameter] public EventCallback<bool> OnChangeVisibleCookies { get; set; } = new EventCallback<bool>();
        [Parameter] public EventCallback OnLogout { get; set; } = new EventCallback();
        /// <summary>
        /// Sets how the oauth token is masked: five asterisks when true, six when false, which
        /// decides whether delete-all removes it.
        /// </summary>
        [Parameter] public bool OauthTokenEnableDeleteButton { get; set; } = false;
        private FieldInfo[]? _fields;
        /// <summary>
        /// Maps each storage key to the text shown for it; created once and cleared and refilled on
        /// every load.
        /// </summary>
        private Dictionary<string, string>? cookies;
        protected override async Task OnInitializedAsync()
        {
            if (cookies == null)
            {
                cookies = new Dictionary<string, string>();
            }
            await LoadCookies();
        }

        private async Task LoadCookies()
        {
            if (_appState?.Catalog.LocalStorage is null || _platformStorage is null)
            {
                return;
            }
            // Reflection reads public instance fields only, not properties; each field's value on
            // the catalog object is used as a storage key name.
            _fields = typeof(LocalStorageModel).GetFields(BindingFlags.Public | BindingFlags.Instance);
            // The dictionary is reused across reloads, so it is emptied before keys are added
            // again.
            cookies?.Clear();

            var oauth_token = await _platformStorage.GetAsync(_appState.Catalog.LocalStorage.oauth_token);
            if (oauth_token != null && string.IsNullOrEmpty(oauth_token.out_err) && !string.IsNullOrEmpty(oauth_token.out_value_str))
            {
                cookies?.Add(_appState.Catalog.LocalStorage.oauth_token, OauthTokenEnableDeleteButton ? "*****" : "******");
            }
            var storageLocation = await _platformStorage.GetAsync(_appState.Catalog.LocalStorage.storagelocation);
            if (storageLocation != null && string.IsNullOrEmpty(storageLocation.out_err) && !string.IsNullOrEmpty(storageLocation.out_value_str))
            {
                cookies?.Add(_appState.Catalog.LocalStorage.storagelocation, storageLocation.out_value_str);
            }
            // Fields whose value is null or empty are skipped, and a key is listed only when its
            // stored value is non-empty and read without error.
            foreach (var field in _fields)
            {
                var cookiename = field.GetValue(_appState.Catalog.LocalStorage)?.ToString();
                if (!string.IsNullOrEmpty(cookiename))
                {
                    var resultCookie = await _platformStorage.GetAsync(cookiename);
                    if (resultCookie != null && string.IsNullOrEmpty(resultCookie.out_err) && !string.IsNullOrEmpty(resultCookie.out_value_str) && cookies != null && cookiename != null)
                    {
                        // The sqlitekey value is shown as six asterisks, which also keeps
                        // delete-all from removing it.
                        if (cookiename == _appState.Catalog.LocalStorage.sqlitekey)
                        {
                            cookies.Add(cookiename, "******");
                        }
                        else
                        {
                            cookies.Add(cookiename, resultCookie.out_value_str);
                        }
                    }
                }
            }

        }
        private async Task OnClick_DeleteCookie(string cookie)
        {

            if (_appState?.Catalog.LocalStorage is null || _platformStorage is null)
            {
                return;
            }
            // Removing the storage location logs the user out, so it needs an explicit Yes.
            if (cookie == _appState.Catalog.LocalStorage.storagelocation)
            {
                var resultDelete = await _messageBoxService.ShowYesNoAsync(_appState.T("Confirmation"), _appState.T("If you delete the cookie storage location, you will be automatically logged out. Would you like to continue with the deletion process?"), DialogPurpose.Info, _appState.T("Yes"), _appState.T("No"), true);
                // Only Yes deletes; OK, Cancel and No leave storage untouched.
                switch (resultDelete)
                {
                    case MessageBoxResult.OK:
                        break;
                    case MessageBoxResult.Cancel:
                        break;
                    case MessageBoxResult.No:
                        break;
                    case MessageBoxResult.Yes:
                        await _platformStorage.RemoveAsync(cookie);
                        await LoadCookies();
                        StateHasChanged();
                        if (cookie == _appState.Catalog.LocalStorage.storagelocation)
                        {
                            if (OnLogout.HasDelegate)
                            {
                                await OnLogout.InvokeAsync();
                            }
                        }
                        break;
                }

            }
            else
            {
                // Any other key is removed without confirmation and the list is reloaded.
                await _platformStorage.RemoveAsync(cookie);
                await LoadCookies();
                StateHasChanged();
            }
        }
        private async Task OnClick_DeleteAllCookies()
        {
            if (_platformStorage is null)
            {
                return;
            }
            //hide cookies form
            if (OnChangeVisibleCookies.HasDelegate)
            {
                // The list is hidden while the dialog is open and shown again on No or OK.
                await OnChangeVisibleCookies.InvokeAsync(false);
            }
            var resultDeleteAll = await _messageBoxService.ShowYesNoAsync(_appState.T("Confirmation"), _appState.T("Do you want to delete all cookies?"), DialogPurpose.Info, _appState.T("Yes"), _appState.T("No"), true);
            switch (resultDeleteAll)
            {
                case MessageBoxResult.Yes:
                    if (cookies != null)
                    {
                        foreach (var item in cookies)
                        {
                            // Entries shown as six asterisks are kept: the sqlitekey value, and
                            // the oauth token when OauthTokenEnableDeleteButton is false; with the
                            // flag true the token shows five asterisks and is removed.
                            if (item.Value != "******")
                            {
                                 await _platformStorage.RemoveAsync(item.Key);
                            }                         
                        }
                    }
                    await LoadCookies();
                    StateHasChanged();
                    // OnLogout is raised after every confirmed delete-all, whatever was removed.
                    if (OnLogout.HasDelegate)
                    {
                        await OnLogout.InvokeAsync();
                    }
                    break;
                // A Cancel result matches no case, so the list stays hidden.
                case MessageBoxResult.No:
                    if (OnChangeVisibleCookies.HasDelegate)
                    {
                        await OnChangeVisibleCookies.InvokeAsync(true);
                    }
                    break;
                case MessageBoxResult.OK:
                    if (OnChangeVisibleCookies.HasDelegate)
                    {
                        await OnChangeVisibleCookies.InvokeAsync(true);
                    }
                    break;
            }
        }
        /// <summary>
        /// Cancelling only asks the parent to hide the list; storage is not touched.
        /// </summary>
        private async Task HandleCancel()
        {
            if (OnChangeVisibleCookies.HasDelegate)
            {
                await OnChangeVisibleCookies.InvokeAsync(false);
            }
        }
    }
}
