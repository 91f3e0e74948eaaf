/*
 * Changes or clears the locally stored PIN for an account once the account and password pass a
 * local existence check. HandleChangePin checks the input, asks _dam.Scalar whether the pair
 * exists, then builds peppers from the credentials and reads the encrypted PIN list from platform
 * storage. It updates the entry whose Nonce matches the stored status pin, or appends a new one,
 * then encrypts the list and writes it back under the pin key. On success it clears the model,
 * closes the dialog through VisibleChanged and raises OnChangedPassword; on failure it sets
 * _errorMessage and stays open.
 */
using BlazorCore.Services.Authentication;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.ServerShared;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using p11.UI;
using p11.UI.Services;
using System.Text.Json;
using BlazorCore.Services.AppState;
using BlazorCore.Services.Dam;
using BlazorCore.Services.Platform;

namespace galteVio.Shared.Pages.Common.Authentication
{
    public partial class AuthenticationChangePin : ComponentBase
    {
        [Inject] private IToastService _toastService { get; set; } = null!;
        [Inject] private IAppStateBase _appState { get; set; } = null!;
        [Inject] private IPlatformBase _platform { get; set; } = null!;
        [Inject] private IPlatformStorageBase _platformStorage { get; set; } = null!;
        [Inject] private IGlobalStateBase _globalState { get; set; } = null!;
        [Inject] private IDamBase _dam { get; set; } = null!;
        [Inject] private NavigationManager _navigationManager { get; set; } = null!;
        [Inject] private IAuthenticationBase _authentication { get; set; } = null!;
        [Inject] protected IJSRuntime _jsRuntime { get; set; } = null!;
        [Inject] private IMessageBoxService _messageBoxService { get; set; } = null!;
        /// <summary>
        /// Visible and VisibleChanged form a two-way binding pair, so closing sets Visible to false
        /// and reports it through VisibleChanged to keep the parent in step.
        /// </summary>
        [Parameter] public bool Visible { get; set; } = false;
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
        [Parameter] public bool IsOpenButtonHidden { get; set; } = false;
        [Parameter] public EventCallback OnChangedPassword { get; set; }
        [Parameter] public bool UseNativeFeatures { get; set; } = false;
        /// <summary>
        /// Model carries the account, the password and the new PIN in NewPassword;
        /// ResetInternalState and HandleChangePin clear its fields in place, so an instance
        /// supplied by the parent is changed too.
        /// </summary>
        [Parameter] public ChangePasswordRequestModel Model { get; set; } = new ChangePasswordRequestModel();
        [Parameter] public string ApiEndpoint { get; set; } = "/api/logout";
        [Parameter] public string NavigateTo { get; set; } = "/";
        private string pin = string.Empty;
        /// <summary>
        /// Null means no error; ResetInternalState sets it to an empty string, while
        /// HandleChangePin sets it to null when a new attempt starts.
        /// </summary>
        private string? _errorMessage = null;
        private void ResetInternalState()
        {
            Model.Account = string.Empty;
            Model.Password = string.Empty;
            Model.NewPassword = string.Empty;
            _errorMessage = string.Empty;
            StateHasChanged();
        }
        /// <summary>
        /// True when NewPassword is empty or only whitespace; the matching entry's Pin is then
        /// stored as an empty string instead of an encrypted value.
        /// </summary>
        private bool resetPin = false;
        private bool isLoading = false;
        private async Task HandleChangePin()
        {
            // Without the storage catalog or the storage service the method returns without any
            // message or loading state.
            if (_appState?.Catalog.LocalStorage is null || _platformStorage is null)
            {
                return;
            }
            try
            {
                _errorMessage = null;
                isLoading = true;
                //Trick: in order to allow StateHasChanged() to work
                await Task.Delay(20);
                StateHasChanged();
                //Check for empty fields
                if (string.IsNullOrEmpty(Model.Account) || string.IsNullOrEmpty(Model.Password))
                {
                    // A missing account or password stops here and also blanks both new-PIN
                    // fields, so the user must type them again.
                    _errorMessage = _appState.T("Please fill in all fields.");
                    Model.NewPassword = string.Empty;
                    Model.NewPasswordRepeat = string.Empty;
                    StateHasChanged();
                    isLoading = false;
                    return;
                }
                //check of reset pin
                resetPin = string.IsNullOrEmpty(Model.NewPassword.Trim());

                // Check if the user exists
                Dictionary<string, string> postData = new Dictionary<string, string>
                {
                    {"@Case_", "ExistsEmailHashPasswordHash>>AuthUsers"},
                    {"@EmailHash", Model.Account},
                    {"@PasswordHash", Model.Password },

                    {"cmd_no_cloud",string.Empty }
                };
                // Model.Account and Model.Password are sent as entered under the hash parameter
                // names; out_value_bool reports whether the pair exists.
                var resultlocalUser = await _dam.Scalar(postData);
                // A null result, an out_err, or out_value_bool not true all end in the same "does
                // not exist locally" message, as does a null _globalState.
                if (resultlocalUser != null && string.IsNullOrEmpty(resultlocalUser.out_err))
                {
                    //Update PIN if the user exists locally
                    if (resultlocalUser.out_value_bool == true)
                    {
                        if (_globalState is not null)
                        {

                            List<PinsModel> list_pin = new List<PinsModel>();
                            //use encrypted cookie for get n keys

                            PepperClientInfo peppers = new PepperClientInfo();
                            var pinId = string.Empty;
                            // The security object stays alive through encryption and saving, and
                            // is disposed only after the new list is written.
                            using (ISecurityServer aes = SecurityServerFactory.Create())
                            {
                                peppers.ApplicationName = _globalState.ConfigGeneral.ApplicationName;
                                peppers.ApplicationNamePepper = await aes.DecryptPepperAsync("");
                                // PasHash depends on password, account and the application pepper,
                                // and AccountHash on account and pepper; both go into the seed for
                                // pepperPin, which encrypts each entry's EmailHash and Pin.
                                peppers.PasHash = await aes.HashCredentialsAsync(Model.Password, Model.Account, peppers.ApplicationNamePepper);
                                peppers.AccountHash = await aes.HashUsernameAsync(Model.Account, peppers.ApplicationNamePepper);

                                //decrypt and deterministi pepper
                                var deterministicpepper = await aes.GenerateDeterministicPepperAsync($"dynamicpepper: {peppers.PasHash} {_globalState.ConfigGeneral.ApplicationName} {peppers.AccountHash}");
                                byte[] pepperPin = await aes.DecryptPepperAsync(deterministicpepper);
                                //get pins
                                var resultPin = await _platformStorage.GetAsync(_appState.Catalog.LocalStorage.pin);
                                // The stored list is used only when the read has no error and a
                                // non-empty value; otherwise a new list is built holding just this
                                // account's entry.
                                if (resultPin != null && string.IsNullOrEmpty(resultPin.out_err) && !string.IsNullOrEmpty(resultPin.out_value_str))
                                {
                                    var getPinCookieValue = await CookiePins.GetPinCookieValue(resultPin.out_value_str, peppers);

                                    // GetPinCookieValue marks failure with "-1" in any of its
                                    // three fields; pinId then stays empty, so no entry with a
                                    // real nonce matches and a new entry with a fresh Guid nonce
                                    // is appended.
                                    if (getPinCookieValue.status_pin != "-1" && getPinCookieValue.email_encrypt != "-1" && getPinCookieValue.pepper_encrypt != "-1")
                                    {
                                        pinId = getPinCookieValue.status_pin;
                                    }
                                    //decrytp cookie and pinstatus
                                    list_pin = await CookiePins.GetPinPinstatusCookieList(resultPin.out_value_str, peppers);
                                    //check pin exists
                                    if (list_pin.Any(x => x.Nonce == pinId))
                                    {
                                        //update pin
                                        list_pin.Where(x => x.Nonce == pinId).FirstOrDefault().Pin = resetPin is true ? "" : await aes.EncryptBase32SecretAsync(Model.NewPassword, pepperPin);
                                    }
                                    else
                                    {
                                        //add pin
                                        list_pin.Add(new PinsModel
                                        {
                                            EmailHash = await aes.EncryptBase32SecretAsync(Model.Account, pepperPin),
                                            Pin = resetPin is true ? "" : await aes.EncryptBase32SecretAsync(Model.NewPassword, pepperPin),
                                            Nonce = Guid.NewGuid().ToString()
                                        });
                                    }
                                }
                                else
                                {
                                    //add pin
                                    list_pin.Add(new PinsModel
                                    {
                                        EmailHash = await aes.EncryptBase32SecretAsync(Model.Account, pepperPin),
                                        Pin = resetPin is true ? "" : await aes.EncryptBase32SecretAsync(Model.NewPassword, pepperPin),
                                        Nonce = Guid.NewGuid().ToString()

                                    });
                                }



                                // The whole list is encrypted with ApplicationNamePepper, not with
                                // pepperPin, so the outer layer does not depend on the
                                // credentials.
                                var pin_string = JsonSerializer.Serialize(list_pin, BlazorCore.JsonContext.Default.ListPinsModel);
                                var jsonEncrypt = await aes.EncryptBase32SecretAsync(pin_string, peppers.ApplicationNamePepper);
                                // encrypt and save cookie list
                                await _platformStorage.RemoveAsync(_appState.Catalog.LocalStorage.pin);
                                // The key is removed before the new value is set, so the stored
                                // list is replaced as a whole.
                                await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.pin, jsonEncrypt);
                                //show message
                                await _toastService.ShowSuccessAsync(
                                _appState.T("Your PIN has been changed successfully."),
                                _appState.T("Success"),
                                5000);

                            }
                        }
                        else
                        {
                            isLoading = false;
                            //display error message
                            _errorMessage = _appState.T("User does not exist locally! Please try again.");
                            StateHasChanged();
                            return;
                        }

                    }
                    else
                    {
                        isLoading = false;
                        //display error message
                        _errorMessage = _appState.T("User does not exist locally! Please try again.");
                        StateHasChanged();
                        return;
                    }
                }
                else
                {
                    isLoading = false;
                    //display error message
                    _errorMessage = _appState.T("User does not exist locally! Please try again.");
                    StateHasChanged();
                    return;
                }
                //close form     
                ResetInternalState();
                // ResetInternalState runs before VisibleChanged, so the parent sees a cleared
                // model when the dialog closes.
                isLoading = false;
                Visible = false;
                await VisibleChanged.InvokeAsync(Visible);

                //Event OnChangedPassword
                if (OnChangedPassword.HasDelegate)
                {
                    // Raised only after the list has been saved; every failure branch returns
                    // before this point.
                    await OnChangedPassword.InvokeAsync();
                }
            }
            catch (Exception ex)
            {
                // The error is the configured error text, or a fallback when _globalState is null,
                // plus at most 600 characters of the exception message; a 1000-character message
                // keeps only its first 600.
                isLoading = false;
                //display error message
                _errorMessage = _appState.T(_globalState is not null ? _globalState.ConfigGeneral.ErrorText : "We’re sorry, but an error occurred!") + " " + ex.Message.Substring(0, ex.Message.Length > 600 ? 600 : ex.Message.Length);
            }

        }
        /// <summary>
        /// Cancelling clears the model and error and closes the dialog without touching storage.
        /// </summary>
        private async Task HandleCancel()
        {
            ResetInternalState();
            Visible = false;
            await VisibleChanged.InvokeAsync(Visible);
        }
    }
}
