/*
 * Builds a TOTP enrolment view when the component initialises. Unless SetupData already holds a QR
 * SVG, it makes a timestamped backup code, asks the OTP service for a secret, and turns that
 * secret into an otpauth URI and its QR code SVG. The URI, SVG and backup code are written into
 * SetupData for the markup to render, and errors from either step open a message box instead.
 * IsLoading brackets the work, with short delays after re-renders so the UI can paint. Accepting,
 * cancelling and clipboard copying are forwarded to parent callbacks or the platform service.
 */
using BlazorCore;
using BlazorCore.Services.AppState;
using BlazorCore.Services.Dam;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.Otp;
using BlazorCore.Services.Platform;
using BlazorCore.Services.ServerShared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Net.Codecrete.QrCodeGenerator;
using p11.UI;
using p11.UI.Services;

#nullable disable

namespace galteVio.Shared.Pages.Common.Otp
{
	public partial class OtpSetup : ComponentBase
	{
		[Inject] private IPlatformBase _platform { get; set; }
		[Inject] private IGlobalStateBase _globalState { get; set; }
		[Inject] private IOtpBase _otp { get; set; }
		[Inject] private IAppStateBase _appState { get; set; }
		[Inject] private IDamBase _dam { get; set; }
        [Inject] private IToastService _toastService { get; set; }
        [Inject] private IMessageBoxService _messageBoxService { get; set; }

		/// <summary>
		/// Pre-filling QrSvg makes ShowSetup skip generation and show the given data as it is.
		/// </summary>
		[Parameter] public OtpSetupDataModel SetupData { get; set; } = new();
		[Parameter] public Action<string> OnInputUserCompleted { get; set; }
		[Parameter] public EventCallback OnClickCancel { get; set; }
		[Parameter] public string QrWidth { get; set; }
		[Parameter] public EventCallback<OtpSetupResultModel> OnClose { get; set; }

		private bool IsLoading = false;
		private int? _inputUser;

        protected override async Task OnInitializedAsync()
        {
			await ShowSetup();
		}

		private async Task HandleCloseAccepted()
		{
            // Always reports acceptance; no other method in this component raises OnClose.
            await OnClose.InvokeAsync(new OtpSetupResultModel() { IsAccepted = true });
        }

		private async Task CopyToClipboard(string textToCopy)
        {
			await _platform.CopyTextToClipboard(textToCopy);
        }

		/// <summary>
		/// Called once from OnInitializedAsync. IsLoading is reset at the end whether generation
		/// ran, failed or was skipped.
		/// </summary>
		private async Task ShowSetup()
		{
            // Show loading
            IsLoading = true;
            StateHasChanged();
            await Task.Delay(20);

            // Generation runs only when no SVG exists yet and an OTP service was injected;
            // otherwise only the loading toggle happens.
            if (string.IsNullOrEmpty(SetupData.QrSvg) && _otp != null)
			{
				// The 14 characters of yyyyMMddHHmmss in UTC, followed by the SHA-256 hash of a
				// newly generated code. The same string goes to the OTP service and ends up in
				// SetupData.BackupCode.
				string backupCode = DateTime.UtcNow.ToString("yyyyMMddHHmmss") + SecurityHelp.ComputeSha256Hash(Utilities.GenerateBackupCode());

                // Generate the OTP and check it
                OtpModel OtpGenerateResult = await _otp.GenerateOtpAsync(parameters: new OtpParametersModel()
                {
                    UnixTS = _appState.GenerateUniqueId(),
                    AuthUsers_UnixTS = _appState.UnixTS,
                    OtpBackupCode = backupCode
                });

                // A null result, a set err or a null secret ends in the error box below.
                if (OtpGenerateResult != null && string.IsNullOrEmpty(OtpGenerateResult.err) && OtpGenerateResult.secret != null) 
                { 
					// Generate the QrSvg and check it
					OtpModel OtpResult = await GenerateQrCodeSvg(OtpGenerateResult.secret, _appState.UnixTS, backupCode);

					// GenerateQrCodeSvg never returns null, so only err is checked.
					if (string.IsNullOrEmpty(OtpResult.err))
					{
                        // Allow the DOM to update
                        await Task.Delay(50);

                        SetupData.QrSvg = OtpResult.QrSvg;
                        SetupData.OtpUri = OtpResult.OtpUri;
                        SetupData.BackupCode = OtpResult.BackupCode;

						// Allow the SVG to render
						StateHasChanged();
                        await Task.Delay(20);
                    }
					else
					{
						await _messageBoxService.ShowOkAsync(
													_appState.T("Error"),
													_appState.T(_globalState != null ? _globalState.ConfigGeneral.ErrorText : "We’re sorry, but an error occurred!") +
													" " + OtpResult.err
										           );
                    }
                }
                else
                {
                    await _messageBoxService.ShowOkAsync(_appState.T("Error"),
                        _appState.T(_globalState != null ? _globalState.ConfigGeneral.ErrorText : "We’re sorry, but an error occurred!") + " " + OtpGenerateResult?.err);
                }
            }
            // hide loading
            IsLoading = false;
            StateHasChanged();
            await Task.Delay(20);
		}

		/// <summary>
		/// Never returns null: missing services or any exception become result.err, and only on
		/// success are OtpUri, QrSvg and BackupCode set.
		/// </summary>
		private async Task<OtpModel> GenerateQrCodeSvg(string secretKey, string authUsers_UnixTS, string backupCode)
		{
			OtpModel result = new OtpModel();

			try
			{
				if (_dam != null && _globalState != null)
				{
                    await Task.Delay(20);

                    // The account label in the URI is the SHA-256 of authUsers_UnixTS rather than
                    // a readable name, and it is percent-escaped like the application name.
                    string authUsers_UnixTS_Hash = SecurityHelp.ComputeSha256Hash(authUsers_UnixTS);
					
                    // Key URI layout: the label is "AppName:hash", the secret is inserted
                    // unescaped, the issuer repeats the application name and codes have six
                    // digits; period and algorithm are left to authenticator defaults.
                    result.OtpUri = $"otpauth://totp/{Uri.EscapeDataString(_globalState.ConfigGeneral.ApplicationName)}:{Uri.EscapeDataString(authUsers_UnixTS_Hash)}?secret={secretKey}&issuer={Uri.EscapeDataString(_globalState.ConfigGeneral.ApplicationName)}&digits=6";
                    // Uses medium error correction; the argument 2 is the quiet-zone border, in
                    // modules, around the SVG.
                    result.QrSvg = QrCode.EncodeText(result.OtpUri, QrCode.Ecc.Medium).ToSvgString(2);

					result.BackupCode = backupCode;
				}
				else
				{
					result.err = _appState.T("Database access not possible (dam is null).");
				}
			}
			catch (Exception ex)
			{
				result.err = ex.Message;
			}

			return result;
		}

		/// <summary>
		/// Does nothing when no parent handler is bound.
		/// </summary>
		private async Task HandleCancel()
		{
			if (OnClickCancel.HasDelegate)
			{
				await OnClickCancel.InvokeAsync();
			}
		}
	}
}
