/*
 * Runs a change-password dialog. It checks the four model fields, then sends them with a case tag
 * and the app state's UnixTS to the authentication service, and reacts to the returned string. A
 * result starting with "updated:" logs the user out, either in .NET with a forced reload or
 * through a JS call, and then shows a success toast. Other results give a warning or error toast,
 * and a missing or failed result opens a message box. Every path past validation then clears the
 * model, closes the dialog through VisibleChanged and raises OnChangedPassword.
 */
using BlazorCore.Helpers;
using BlazorCore.Services.AppState;
using BlazorCore.Services.Authentication;
using BlazorCore.Services.Dam;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.SqlClient;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using p11.UI;
using p11.UI.Services;
using System.Collections.Generic;

#nullable disable

namespace galteVio.Shared.Pages.Common.Authentication
{
	public partial class AuthenticationChangePassword : ComponentBase
	{
        [Inject] private IGlobalStateBase _globalState { get; set; }
		[Inject] private IToastService _toastService { get; set; }
        [Inject] private IAppStateBase _appState { get; set; }
		[Inject] private IDamBase _dam { get; set; }
		[Inject] private NavigationManager _navigationManager { get; set; }
		[Inject] private IAuthenticationBase _authentication { get; set; }
		[Inject] protected IJSRuntime _jsRuntime { get; set; }
		[Inject] private IMessageBoxService _messageBoxService { get; set; }

		/// <summary>
		/// Two-way bound with VisibleChanged: the handlers set it to false and push that value back
		/// to the parent.
		/// </summary>
		[Parameter] public bool Visible { get; set; }
		[Parameter] public EventCallback<bool> VisibleChanged { get; set; }
		[Parameter] public bool IsOpenButtonHidden { get; set; } = false;
		[Parameter] public ChangePasswordRequestModel Model { get; set; } = new ChangePasswordRequestModel();
		[Parameter] public string ApiEndpoint { get; set; } = "/api/logout";
		[Parameter] public string NavigateTo { get; set; } = "/";
		[Parameter] public EventCallback OnChangedPassword { get; set; }
        /// <summary>
        /// Chooses only the logout path after a successful change; the cmd_no_local parameter is
        /// decided separately by _appState.IsNativeApp.
        /// </summary>
        [Parameter] public bool UseNativeFeatures { get; set; }

		private string _errorMessage;

        /// <summary>
        /// Clears all four fields and the error text, then re-renders. It is used on cancel and
        /// after every submitted attempt, so the Model object the parent passed in is emptied too.
        /// </summary>
        private void ResetInternalState()
        {
            Model.Account = string.Empty;
			Model.Password = string.Empty;
			Model.NewPassword = string.Empty;
			Model.NewPasswordRepeat = string.Empty;
			_errorMessage = string.Empty;

			StateHasChanged();
        }

        private async Task HandleChangePassword()
		{
			_errorMessage = null;

			// Validation failures keep Account and Password but clear both new-password fields and
			// leave the dialog open, so the user retypes only the new password.
			if (string.IsNullOrEmpty(Model.Account) || string.IsNullOrEmpty(Model.Password) || string.IsNullOrEmpty(Model.NewPassword) || string.IsNullOrEmpty(Model.NewPasswordRepeat))
			{
				_errorMessage = _appState.T("Please fill in all fields.");
				
				Model.NewPassword = string.Empty;
                Model.NewPasswordRepeat = string.Empty;
                     
				StateHasChanged();

                return;
			}


			// Uses an ordinal, case-sensitive comparison, so for example "Abc1" and "abc1" count
			// as different and are rejected.
			if (Model.NewPassword != Model.NewPasswordRepeat)
			{
				_errorMessage = _appState.T("New passwords do not match.");

                Model.NewPassword = string.Empty;
                Model.NewPasswordRepeat = string.Empty;

                StateHasChanged();

                return;
			}

			Dictionary<string,string> parameters = new()
			{
                {"@Case_", "ChangePassword>>AuthUsers"},
                {"@PasswordHash", Model.Password },
				{"@PasswordHashNew", Model.NewPassword },
                {"@EmailHash", Model.Account },
                {"@UnixTS", _appState.UnixTS }
			};

			if (_appState.IsNativeApp != true)
			{
				// The key carries an empty value; only its presence is sent.
				parameters.Add("cmd_no_local", string.Empty);
			}

			ScalarModel scalarModel = await _authentication.ChangePassword(parameters, Model.Password, Model.NewPassword, Model.Account);

			// Success needs a result, a non-null out_value_str and an empty out_err; anything else
			// goes to the message box branch.
			if (scalarModel != null && scalarModel.out_value_str != null && string.IsNullOrEmpty(scalarModel.out_err))
			{
				if (scalarModel.out_value_str.StartsWith("updated:"))
				{
					// Delete local cache
					if (UseNativeFeatures)
					{
						// The null-conditional never matters here, because _authentication was
						// already called above and would have thrown if it were null.
						_authentication?.Logout();

						// forceLoad true makes a full page reload to NavigateTo rather than
						// client-side routing.
						_navigationManager.NavigateTo(NavigateTo, true);
					}
					else
					{
						// On WebAssembly / WebView we do the logout via JS script
						await _jsRuntime.InvokeVoidAsync("JaltetorModalJs.submitLogoutForm");
					}

                    await _toastService.ShowSuccessAsync(
							                    _appState.T("Your password has been changed successfully."),
							                    _appState.T("Success"),
							                    5000, true, ToastPosition.TopRight
									        );
				}
				else if (scalarModel.out_value_str == "not_updated:-1:-1")
				{
					// Reached only when out_value_str equals "not_updated:-1:-1" exactly; any
					// other value that does not start with "updated:" gets the error toast below.
					await _toastService.ShowWarningAsync(
											_appState.T("You are logged in via an external ID provider (Microsoft, Google, or Apple), so it is not possible to change your password!"),
											_appState.T("Warning"),
											5000, true, ToastPosition.TopRight
									   );
				}
				else
				{
					await _toastService.ShowErrorAsync(
											_appState.T("Password change failed."),
											_appState.T("Warning"),
											0, true, ToastPosition.TopRight);
				}
			}
			else
			{
				// Falls back to the case tag, so a null result shows the configured error text
				// followed by "ChangePassword>>AuthUsers".
				string err = scalarModel != null && scalarModel.out_err != null ? scalarModel.out_err : "ChangePassword>>AuthUsers";

                await _messageBoxService.ShowOkAsync(
											_appState.T("Error"),
											_appState.T(_globalState != null ? _globalState.ConfigGeneral.ErrorText : "We’re sorry, but an error occurred!") + " " + err
								           );
            }

			// Runs after every outcome past validation, success or not, so a failed attempt also
			// closes the dialog and raises OnChangedPassword.
			ResetInternalState();

			Visible = false;
			await VisibleChanged.InvokeAsync(Visible);

			if (OnChangedPassword.HasDelegate)
			{
				await OnChangedPassword.InvokeAsync();
			}
        }

        /// <summary>
        /// Cancel clears and closes the dialog but never raises OnChangedPassword.
        /// </summary>
        private async Task HandleCancel()
        {
            ResetInternalState();

            Visible = false;
            await VisibleChanged.InvokeAsync(Visible);
        }
    }
}
