/*
 * Shows a modal message for an authentication or data error whose code arrives in the route, such
 * as /AuthenticationError/LOGIN_NO_ACCOUNT. After the first render, OnAfterRenderAsync turns the
 * route text into a MSG_CODES value and passes it to HandleMsgCodeAsync. HandleMsgCodeAsync picks
 * a translated title and text for that code and shows them in an OK-only message box. If anything
 * throws along this path, a generic translated error box is shown instead.
 */
using BlazorCore;
using BlazorCore.Services.AppState;
using BlazorCore.Services.GlobalState;
using Microsoft.AspNetCore.Components;
using p11.UI.Services;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace galteVio.Shared.Pages.Common.Authentication
{
    [Route("/AuthenticationError/{ErrorCode}")]
    public partial class AuthenticationError : ComponentBase
    {
        /// <summary>
        /// Filled from the {ErrorCode} route segment. It may hold either an enum member name or its
        /// numeric value as text.
        /// </summary>
        [Parameter]
        public string ErrorCode { get; set; } = string.Empty;

        [Inject]
        private IGlobalStateBase _globalState { get; set; } = default!;
        [Inject]
        private IAppStateBase _appState { get; set; } = default!;
        [Inject]
        private IToastService _toastService { get; set; } = default!;
        [Inject]
        private IMessageBoxService _messageBoxService { get; set; } = default!;

        /// <summary>
        /// The work runs once, after the first render, so the message box service is called only
        /// once the page is on screen. Later renders skip all of it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            try
            {
                if (firstRender)
                {
                    // With an empty or blank code nothing is shown, and StateHasChanged below is
                    // skipped as well.
                    if (string.IsNullOrWhiteSpace(ErrorCode))
                    {
                        return;
                    }

                    // Names match without regard to case, so "login_no_account" works too.
                    // Enum.TryParse also accepts numeric text: "999" succeeds here even if no
                    // member has that value, and the code then falls to the default case in
                    // HandleMsgCodeAsync.
                    if (Enum.TryParse<MSG_CODES>(ErrorCode, ignoreCase: true, out var msgCodeByName))
                    {
                        await HandleMsgCodeAsync(msgCodeByName);
                    }
                    else if (int.TryParse(ErrorCode, out var msgCodeByValue) &&
                             Enum.IsDefined(typeof(MSG_CODES), msgCodeByValue))
                    {
                        // This cast is reached only for numbers that Enum.IsDefined confirms are
                        // members of MSG_CODES.
                        await HandleMsgCodeAsync((MSG_CODES)msgCodeByValue);
                    }

                    // Requests a re-render once the awaited dialog call has returned. Text that
                    // matched neither parse still reaches this line, but no message is shown for
                    // it.
                    StateHasChanged();
                }
            }
            catch (Exception ex)
            {
                // The body is the configured ErrorText, or the fixed English sentence when the
                // global state or its config is null. Either text goes through _appState.T, then a
                // space, then whatever ErrorHelper.GetErrorContext builds from the exception
                // message, the method name, a path and a number. If _appState itself is null, this
                // call throws from inside the catch.
                await _messageBoxService.ShowOkAsync(_appState.T("Error"), $"{_appState.T(_globalState?.ConfigGeneral?.ErrorText ?? "We’re sorry, but an error occurred!")} {ErrorHelper.GetErrorContext(ex.Message, "OnAfterRenderAsync", "C:\\Users\\DevUser\\source\\repos\\galteVio\\galteVio.Shared\\Pages\\Common\\Authentication\\AuthenticationError.razor", 51)}");
            }
        }

        /// <summary>
        /// Maps one MSG_CODES value to a single awaited OK dialog. Both the title and the text are
        /// passed through _appState.T, so translation is looked up by the English text.
        /// </summary>
        private async Task HandleMsgCodeAsync(MSG_CODES value)
        {
            // When the app state is null, no dialog is shown and the method returns quietly,
            // because every title and text needs _appState.T.
            if (_appState is not null)
            {
                // Cases the user can act on, such as a wrong password, too many attempts or a
                // duplicate record, use the "Warning" title. Server, database and format problems
                // use "Error" and point the user to support.
                switch (value)
                {
                    case MSG_CODES.LOGIN_2FA_MISSING:
                        await _messageBoxService.ShowOkAsync(_appState.T("Warning"), _appState.T("2FA is enabled, but neither the OTP code nor the backup code has been entered."));
                        break;

                    case MSG_CODES.LOGIN_NO_ACCOUNT:
                        await _messageBoxService.ShowOkAsync(_appState.T("Warning"), _appState.T("User account and/or password not found."));
                        break;

                    case MSG_CODES.LOGIN_ATTEMPTS_EXCEEDED:
                        // The text states a limit of 5 attempts and about 15 minutes, but this
                        // method only displays that text. It does not enforce the limit.
                        await _messageBoxService.ShowOkAsync(_appState.T("Warning"), _appState.T("After 5 failed login attempts, you will be locked out for approximately 15 minutes. Please try again later."));
                        break;

                    case MSG_CODES.LOGIN_NO_OTP_CODE:
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T("Server not providing otp code. If you continue to experience problems, please contact support."));
                        break;

                    case MSG_CODES.LOGIN_RESET_ATTEMPTS:
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T("An error occurred while resetting the number of failed attempts for otp/2FA. If you have any problems, please contact support."));
                        break;

                    case MSG_CODES.LOGIN_2FA_FAILED:
                        await _messageBoxService.ShowOkAsync(_appState.T("Warning"), _appState.T("2FA authentication failed. After 5 failed attempts, you will be locked out (lockout duration approx. 15 minutes)."));
                        break;

                    case MSG_CODES.LOGIN_NO_OTP_RESULTS:
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T("An error occurred while attempting to retrieve the OTP code from the database. If you continue to experience problems, please contact support."));
                        break;

                    case MSG_CODES.LOGIN_2FA_DISABLED_FAILED:
                        await _messageBoxService.ShowOkAsync(_appState.T("Warning"), _appState.T("Disabling otp/2FA failed. After 5 failed attempts, you will be locked out (lockout duration approx. 15 minutes)."));
                        break;

                    case MSG_CODES.LOGIN_MISSING_ACCOUNT_HASH_OR_PASSWORD_HASH:
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T("User account hash and/or password hash are not available!"));
                        break;

                    case MSG_CODES.LOGIN_GENERATION_OF_SECRET_OTP_KEY_FAILED:
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T("A secret key for OTP could not be generated. If problems persist, please contact support."));
                        break;

                    case MSG_CODES.LOGIN_WRONG_RETURN_TYPE:
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T("Login return value is in the wrong format. If you encounter further problems, please contact support."));
                        break;

                    case MSG_CODES.LOGIN_NO_RESULTS:
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T("Database returns no results. If problems persist, please contact support."));
                        break;

                    case MSG_CODES.SQLITE_EXCEPTION_JSON_DATA_STRING_EMPTY:
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T("Json data string is empty. If problems persist, please contact support."));
                        break;

                    case MSG_CODES.SQLITE_EXCEPTION_DATA_ALREADY_EXISTS:
                        // This is the only SQLITE_ case with a "Warning" title, since a duplicate
                        // record is not treated as a failure of the database.
                        await _messageBoxService.ShowOkAsync(_appState.T("Warning"), _appState.T("The data record already exists."));
                        break;

                    case MSG_CODES.FEEDBACK_WRONG_REQUEST:
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T("Feedback request provides no value."));
                        break;

                    case MSG_CODES.FEEDBACK_WRONG_RESULTS:
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T("Feedback results provide no value."));
                        break;

                    case MSG_CODES.STORE_URLS_WRONG_REQUEST:
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T("Store-Urls request provides no value."));
                        break;

                    case MSG_CODES.STORE_URLS_WRONG_RESULTS:
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T("Store-Urls results provide no value."));
                        break;

                    case MSG_CODES.SQLITE_EXCEPTION_NOT_HANDLED:
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T("An exception occurred in a case split that was not handled. If problems persist, please contact support."));
                        break;

                    case MSG_CODES.SQLITE_NO_CONNECTION:
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T("There is no connection to the database. If you continue to experience problems, please contact support."));
                        break;

                    case MSG_CODES.SQLITE_NO_RESULTS:
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T("A database request returns no results! If you continue to experience problems, please contact support."));
                        break;

                    case MSG_CODES.POOLING_ID_NOT_FOUND:
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T("The pooling ID is missing from the database! If you are unable to log in via an external provider, please contact support."));
                        break;

                    case MSG_CODES.EXTERNAL_LOGIN_UID_NOT_FOUND:
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T("The user ID could not be determined. If you encounter any problems, please contact support."));
                        break;

                    // Covers any member without its own case. Only the prefix is translated, and
                    // value.ToString() is appended untranslated. For a member this gives its name,
                    // for example "An error has occurred. Description: SOME_CODE". For an
                    // undefined number that parsed by name, it gives the digits.
                    default:
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T("An error has occurred. Description:") + " " + value.ToString());
                        break;
                }
            }
        }
    }
}
