using BlazorCore.Services.Dam;
using BlazorCore.Services.Otp;
using BlazorCore.Services.Platform;
using BlazorCore.Services.AppState;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using p11.UI;
using p11.UI.Services;
using BlazorCore.Services.Authentication;

namespace galteVio.Shared.Pages.Common.Otp;

/// <summary>
/// Verification panel that renders either one PIN field or six single-digit OTP inputs, with
/// storage-mode and clear links and, in OTP mode, a 2FA reset form. The entered secret goes to the
/// host through OnSecretEnteredAction if it is set, otherwise through OnSecretEntered. Only one of
/// the two is ever called.
/// </summary>
public class Otp : ComponentBase, IDisposable
{

    /// <summary>
    /// An array of six ElementReference objects, used to store references to the individual HTML input elements
    /// that represent the OTP (One-Time Password) fields in the UI.
    /// </summary>
    /// <remarks>Each reference corresponds to a single digit input field in the OTP form. This allows the
    /// component to interact programmatically with each input, such as setting focus, reading its value, or updating
    /// its state as the user enters or edits the OTP.</remarks>
    ElementReference[] inputRefs = new ElementReference[6];

    /// <summary>
    /// An array of six string elements used to store individual digits of an OTP (One-Time Password) entered by the
    /// user.
    /// </summary>
    /// <remarks>Each element in the array corresponds to a single digit of the OTP. The array is typically
    /// used to collect user input for multi-digit OTP fields in a fixed-size layout.</remarks>
    string[] OtpDigits = new string[6];

    /// <summary>
    /// Represents the value entered in the PIN input field. This field is used to store the user's PIN input.
    /// </summary>
    /// <remarks>The value is expected to be a sequence of digits, typically of a fixed length as defined by
    /// the application. Empty strings indicate that no PIN has been entered.</remarks>
    string PinValue = string.Empty;

    /// <summary>
    /// Represents the error message encountered during an operation related to OTP (One-Time Password) handling.
    /// </summary>
    /// <remarks>The value is typically set when an issue occurs, such as during OTP validation or
    /// transmission. Consumers should check this property for error details if an operation does not succeed.</remarks>
    private string? _otpErrorMessage;

    /// <summary>
    /// Represents the current informational message to be displayed to the user.
    /// </summary>
    /// <remarks>The value is typically set by background services or event subscribers to communicate
    /// status updates, warnings, or instructional content. This information can be used to provide user feedback or
    /// guidance within the application interface.</remarks>
    private string? _infoMessage;

    /// <summary>
    /// Represents an error message encountered during a reset operation, if any, else null.
    /// </summary>
    /// <remarks>This property is typically set when a reset attempt fails, providing details about the error
    /// for logging or user notification purposes. The value is null if the last reset attempt succeeded or has not yet
    /// taken place.</remarks>
    private string? _resetErrorMessage;

    /// <summary>
    /// Default value is false. When true, PIN input is used instead of OTP input for security verification.
    /// </summary>
    private bool _isPin = false;

    /// <summary>
    /// Gets or sets a value indicating whether only the informational message should be displayed,
    /// and the code --> should NOT (NOT) be entered  
    /// </summary>
    private bool _infoMessageOnly = false;

    [Inject]
    private IJSRuntime JSRuntime { get; set; } = default!;

    [Inject]
    private IPlatformBase? _platform { get; set; }

    [Inject]
    private IPlatformStorageBase? _platformStorage { get; set; }

    [Inject]
    private IAppStateBase? _appState { get; set; }
    
    [Inject]
    private IToastService _toastService { get; set; } = default!;

    [Inject]
    private IDamBase? _dam { get; set; }

    [Inject]
    private IMessageBoxService _messageBoxService { get; set; } = null!;

    /// <summary>
    /// Gets or sets the email hash used for identification or lookup purposes.
    /// </summary>
    /// <remarks>The email hash is typically a cryptographic or obfuscated representation of a user's email
    /// address. Setting this property allows the component to reference a specific user or account based on their email
    /// hash value.</remarks>
    [Parameter]
    public string? EmailHash { get; set; }

    /// <summary>
    /// Gets or sets the password hash value used for secure password storage and verification.
    /// </summary>
    /// <remarks>The password hash should be a cryptographically secure hash of the user's password. Direct
    /// manipulation of this value is not recommended; instead, use the appropriate authentication or user management
    /// APIs to ensure secure handling of passwords.</remarks>
    [Parameter]
    public string? PasswordHash { get; set; }

    /// <summary>
    /// Gets or sets the callback that is invoked when a secret is entered.
    /// </summary>
    /// <remarks>The callback receives a tuple containing four strings, which represent the entered secret and
    /// related information. This property is typically used to respond to user input events, such as authentication
    /// flows. The callback is asynchronous and should not block the UI thread.</remarks>
    [Parameter]
    public EventCallback<(string Otp, string BackupCode, string Email, string Password)> OnSecretEntered { get; set; }

    /// <summary>
    /// Gets or sets the action to be invoked when a secret is entered.
    /// </summary>
    /// <remarks>The action is triggered with a tuple containing four string values that represent the
    /// entered secrets or related data. This property is typically used to handle custom logic when a user enters a
    /// secret in the application.</remarks>
    [Parameter]
    public Action<(string, string, string, string)> OnSecretEnteredAction { get; set; } = null!;

    /// <summary>
    /// Gets or sets the personal identification number (PIN) used for authentication or access control.
    /// </summary>
    /// <remarks>When a non-empty PIN is set, PIN entry is used instead of OTP entry and the entered value is
    /// compared against it.</remarks>
    [Parameter]
    public string? Pin { get; set; } = null!;

    /// <summary>
    /// Gets or sets the delay, in milliseconds, before focus is applied to the associated element.
    /// </summary>
    /// <remarks>Setting this property allows consuming code to control the timing of focus events, which can
    /// be useful for accessibility or user experience scenarios where focus needs to be delayed. The value is applied
    /// each time the focus action is triggered.</remarks>
    [Parameter]
    public int FocusDelayMilliseconds { get; set; } = 100;


    private P11Input<string>? pinInputRef;

    /// <summary>
    /// Represents the model used to store and manage OTP (One-Time Password) parameters for form submission.
    /// </summary>
    /// <remarks>This instance is typically used to collect and validate OTP-related information before
    /// submitting it to an external service. The properties of <see cref="OtpParametersModel"/> may include values such
    /// as the code, account information, expiration details, and other relevant parameters required for OTP
    /// operations.</remarks>
    OtpParametersModel _otpParametersForm = new OtpParametersModel();

    /// <summary>
    /// Represents the parameters model used for logging in with an One-Time Password (OTP).
    /// </summary>
    /// <remarks>This instance is typically used to configure and manage settings related to OTP-based
    /// authentication during the login process. Ensure that this model is properly initialized and passed to the
    /// relevant authentication service to handle OTP login requests.</remarks>
    OtpParametersModel _otpParametersLogin = new OtpParametersModel();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex justify-content-center gap-2 my-4");
        if (!_infoMessageOnly)
        {
            // The PIN field appears only in a native app that is offline or stores data on the
            // device. In every other case the six OTP inputs are rendered, even when _isPin is
            // true. _appState is dereferenced here, so it must be registered.
            if (_isPin && _appState!.IsNativeApp == true && (!_appState.IsInternetConnected || _appState.StorageLocation == STORAGE_LOCATION.DEVICE_LOCAL))
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "my-4 form-floating");
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "input-group");
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "style", "background: #f0f8ff;");
                builder.OpenComponent<P11Input<string>>(8);
                builder.AddComponentParameter(9, "Label", _appState.T("PIN"));
                builder.AddComponentParameter(10, "InputType", "password");
                builder.AddComponentParameter(11, "OnKeyDown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandlePinInput));
                builder.AddComponentParameter(12, "UseFloatingLabel", true);
                builder.AddComponentParameter(13, "Description", _appState.T("Please enter your PIN."));
                builder.AddComponentParameter(14, "Value", PinValue);
                builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<string>(this, value => PinValue = value));
                builder.AddComponentReferenceCapture(16, value => pinInputRef = (P11Input<string>)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.OpenComponent<P11Button>(18);
                builder.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, PinInput));
                builder.AddComponentParameter(20, "IconClass", "bi bi-check-lg");
                builder.AddComponentParameter(21, "IsDisabled", string.IsNullOrEmpty(PinValue));
                builder.AddComponentParameter(22, "Size", Size.Medium);
                builder.AddComponentParameter(23, "AriaLabel", _appState.T("Ok"));
                builder.AddComponentParameter(24, "Title", _appState.T("Ok"));
                builder.AddComponentParameter(25, "ButtonVariant", ButtonVariant.Success);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "class", "form-group text-center");
                builder.OpenElement(28, "label");
                builder.AddAttribute(29, "class", "form-label");
                builder.AddAttribute(30, "for", "otpInput");
                builder.AddContent(31, _appState!.T("OTP Code"));
                builder.CloseElement();
                builder.OpenElement(33, "div");
                builder.AddAttribute(34, "class", "d-flex justify-content-center gap-2");
                // All six inputs reuse sequence numbers 35 to 45. This is valid because the
                // numbers identify source positions, not loop iterations. Keep them as constants
                // and never compute them.
                for (var d = 0; d < 6; d++)
                {
                    // Copies the loop variable so each lambda captures its own slot. Capturing d
                    // directly would make every handler see 6 and index out of range.
                    var index = d;
                    builder.OpenElement(35, "input");
                    builder.AddAttribute(36, "type", "text");
                    builder.AddAttribute(37, "class", "form-control text-center " + (string.IsNullOrEmpty(_otpErrorMessage) ? "" : "is-invalid"));
                    builder.AddAttribute(38, "style", "width: 3.5rem;");
                    builder.AddAttribute(39, "maxlength", "1");
                    builder.AddAttribute(40, "autocomplete", "one-time-code");
                    builder.AddAttribute(41, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => HandleInput(e, index)));
                    builder.AddAttribute(42, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => HandleBackspace(e, index)));
                    builder.AddAttribute(43, "value", BindConverter.FormatValue(OtpDigits[index]));
                    // Both the binder and the oninput handler write OtpDigits. The oninput handler
                    // is the one that validates, moves focus and submits.
                    builder.AddAttribute(44, "onchange", EventCallback.Factory.CreateBinder(this, value => OtpDigits[index] = value!, OtpDigits[index]));
                    // Tells the renderer that the onchange binder updates the value attribute, so
                    // the DOM value stays in sync with OtpDigits after a re-render.
                    builder.SetUpdatesAttributeName("value");
                    builder.AddElementReferenceCapture(45, value => inputRefs[index] = value);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.OpenElement(47, "small");
                builder.AddAttribute(48, "class", "form-text text-muted");
                builder.AddContent(49, _appState.T("Please enter all 6 digits."));
                builder.CloseElement();
                builder.CloseElement();
            }
        }
        builder.CloseElement();

        if (!_infoMessageOnly)
        {
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "text-end");
            builder.AddAttribute(52, "style", "margin-top: -25px");
            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", "d-flex justify-content-between align-items-center");
            builder.OpenComponent<P11Button>(55);
            // The label matches what ResetStorageLocation writes: cloud in PIN mode, local in OTP
            // mode.
            builder.AddComponentParameter(56, "Text", _isPin ? _appState!.T("Cloud/Local") : _appState!.T("Local"));
            builder.AddComponentParameter(57, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ResetStorageLocation));
            builder.AddComponentParameter(58, "ButtonVariant", ButtonVariant.Link);
            builder.AddComponentParameter(59, "Size", Size.Small);
            builder.CloseComponent();
            builder.OpenComponent<P11Button>(61);
            builder.AddComponentParameter(62, "Text", _appState.T("Clear"));
            builder.AddComponentParameter(63, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ResetInternalState));
            builder.AddComponentParameter(64, "ButtonVariant", ButtonVariant.Link);
            builder.AddComponentParameter(65, "Size", Size.Small);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        if (!string.IsNullOrEmpty(_otpErrorMessage))
        {
            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "alert alert-danger");
            builder.AddAttribute(68, "style", "border: 2px solid red; padding: 10px; margin-top: 5px; font-size: 0.9em;");
            builder.OpenElement(69, "p");
            builder.AddContent(70, _otpErrorMessage);
            builder.CloseElement();
            builder.CloseElement();
        }

        if (!string.IsNullOrEmpty(_infoMessage))
        {
            builder.OpenElement(71, "div");
            builder.AddAttribute(72, "class", "alert alert-primary text-center");
            builder.AddAttribute(73, "style", "border: 2px solid green; padding: 10px; margin-top: 5px; font-size: 0.9em;");
            builder.OpenElement(74, "p");
            builder.AddAttribute(75, "class", "mb-2");
            builder.AddContent(76, _infoMessage);
            builder.CloseElement();
            // In info-only mode the message is a final instruction to restart the app, so no
            // spinner is shown.
            if (!_infoMessageOnly)
            {
                builder.OpenElement(77, "div");
                builder.AddAttribute(78, "class", "spinner-border text-success");
                builder.AddAttribute(79, "role", "status");
                builder.AddAttribute(80, "style", "width: 1.5rem; height: 1.5rem;");
                builder.OpenElement(81, "span");
                builder.AddAttribute(82, "class", "visually-hidden");
                builder.AddContent(83, _appState!.T("Loading..."));
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        // The reset form is offered only in OTP mode, because it sends a backup code rather than a
        // PIN.
        if (!_isPin && !_infoMessageOnly)
        {
            builder.OpenElement(84, "div");
            builder.AddAttribute(85, "class", "mt-4");
            builder.OpenComponent<P11AccordionNative>(86);
            builder.AddAttribute(87, "Title", (RenderFragment)(titleBuilder =>
            {
                titleBuilder.OpenElement(88, "span");
                titleBuilder.AddContent(89, _appState!.T("Lost Authenticator?"));
                titleBuilder.CloseElement();
            }));
            builder.AddAttribute(90, "ChildContent", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.OpenElement(91, "p");
                contentBuilder.AddContent(92, _appState!.T("Enter your backup code, account, and password to reset 2FA."));
                contentBuilder.CloseElement();
                if (!string.IsNullOrEmpty(_resetErrorMessage))
                {
                    contentBuilder.OpenElement(93, "div");
                    contentBuilder.AddAttribute(94, "class", "alert alert-warning");
                    contentBuilder.AddAttribute(95, "style", "border: 2px solid orange; padding: 10px; margin: 5px 0; font-size: 0.9em; z-index: 1000;");
                    contentBuilder.OpenElement(96, "p");
                    contentBuilder.OpenElement(97, "strong");
                    contentBuilder.AddContent(98, _appState.T("An error occurred:"));
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                    contentBuilder.OpenElement(100, "p");
                    contentBuilder.AddContent(101, _resetErrorMessage);
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }

                contentBuilder.OpenComponent<P11Input<string>>(102);
                contentBuilder.AddComponentParameter(103, "Label", _appState.T("Backup Code"));
                contentBuilder.AddComponentParameter(104, "AutoComplete", "false");
                contentBuilder.AddComponentParameter(105, "InputType", "text");
                contentBuilder.AddComponentParameter(106, "Description", _appState.T("Already created during OTP setup"));
                contentBuilder.AddComponentParameter(107, "Value", _otpParametersForm.OtpBackupCode);
                contentBuilder.AddComponentParameter(108, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _otpParametersForm.OtpBackupCode = value));
                contentBuilder.CloseComponent();

                contentBuilder.OpenComponent<P11Input<string>>(110);
                contentBuilder.AddComponentParameter(111, "Label", _appState.T("Account"));
                contentBuilder.AddComponentParameter(112, "AutoComplete", "new-username");
                contentBuilder.AddComponentParameter(113, "InputType", "text");
                contentBuilder.AddComponentParameter(114, "Description", _appState.T("Your anonymous application account"));
                contentBuilder.AddComponentParameter(115, "Value", _otpParametersForm.Account);
                contentBuilder.AddComponentParameter(116, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _otpParametersForm.Account = value));
                contentBuilder.CloseComponent();

                contentBuilder.OpenComponent<P11Input<string>>(118);
                contentBuilder.AddComponentParameter(119, "Label", _appState.T("Password"));
                contentBuilder.AddComponentParameter(120, "AutoComplete", "new-password");
                contentBuilder.AddComponentParameter(121, "InputType", "password");
                contentBuilder.AddComponentParameter(122, "Description", _appState.T("Your account password for verification."));
                contentBuilder.AddComponentParameter(123, "Value", _otpParametersForm.Password);
                contentBuilder.AddComponentParameter(124, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _otpParametersForm.Password = value));
                contentBuilder.CloseComponent();

                contentBuilder.OpenComponent<P11Button>(126);
                contentBuilder.AddComponentParameter(127, "Text", _appState.T("Reset 2FA"));
                contentBuilder.AddComponentParameter(128, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleRevoke2FA));
                contentBuilder.AddComponentParameter(129, "ButtonVariant", ButtonVariant.Primary);
                contentBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }
    }

    /// <summary>
    /// _isPin is decided only here, so later changes to Pin do not switch modes. A null Pin, or a
    /// missing _appState, leaves the component in OTP mode.
    /// </summary>
    protected override void OnInitialized()
    {
        if (_appState is not null && Pin is not null)
        {
            _isPin = !string.IsNullOrEmpty(Pin);
            _otpParametersLogin.AuthUsers_UnixTS = _appState.UnixTS;
        }

        if (EmailHash is not null)
            _otpParametersLogin.Account = EmailHash;

        if (PasswordHash is not null)
            _otpParametersLogin.Password = PasswordHash;
    }

    /// <summary>
    /// Runs on every parameter update, not only the first one. Any host re-render therefore clears
    /// partially entered digits or PIN.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        // ResetInternalState also starts SetFocus without awaiting it, so focus is requested again
        // below after the same delay.
        ResetInternalState();

        // Awaiting here yields to the renderer, so on first load the element references are
        // captured before focus is applied.
        await Task.Delay(FocusDelayMilliseconds);

        // If _isPin is true but the OTP inputs were rendered, pinInputRef stays null and nothing
        // receives focus.
        if (_isPin)
        {
            if (pinInputRef is not null)
                await pinInputRef.FocusAsync();
        }
        else
        {
            // inputRefs is null only after Dispose. Before the first render, element 0 is still a
            // default reference.
            if (inputRefs is not null)
                await JSRuntime.InvokeVoidAsync("pE_Web.otpFocus.focusElement", inputRefs[0]);
        }
    }

    /// <summary>
    /// Focuses the appropriate element based on the current state.
    /// </summary>
    /// <remarks>This method delays execution for a specified number of milliseconds, then focuses either
    /// the PIN input element or the first OTP input element, depending on the value of the _isPin flag. Ensure that
    /// the relevant element references are not null before calling this method.</remarks>
    /// <returns>A task that represents the asynchronous focus operation.</returns>
    private async Task SetFocus()
    {
        // Gives the render that shows the inputs time to capture element references. The delay
        // comes from FocusDelayMilliseconds, which defaults to 100.
        await Task.Delay(FocusDelayMilliseconds);

        if (_isPin)
        {
            if (pinInputRef is not null)
                await pinInputRef.FocusAsync();
        }
        else
        {
            if (inputRefs is not null)
                await JSRuntime.InvokeVoidAsync("pE_Web.otpFocus.focusElement", inputRefs[0]);
        }
    }

    /// <summary>
    /// Resets the storage location setting to indicate that login via PIN is unavailable.
    /// </summary>
    /// <remarks>This method prepares the client for a potentially lost authentication device or PIN by
    /// updating the storage location and displaying an informational message. If no application state or local storage
    /// catalog or platform storage is available, the method does nothing.</remarks>
    private async Task ResetStorageLocation()
    {
        // Without app state, a local storage catalog or platform storage, the method returns
        // silently and nothing changes on screen.
        if (_appState?.Catalog.LocalStorage is null || _platformStorage is null)
            return;

        // Hides all input and reset controls. The shown code never sets this back to false, so the
        // panel stays informational until it is recreated.
        _infoMessageOnly = true;
        _otpErrorMessage = null;

        if (_isPin)
        {
            // The storage location is persisted as the integer value of the enum, written as text.
            // PIN mode switches to DEVICE_CLOUD, which hides the PIN field whenever the app is
            // online.
            await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.storagelocation, ((int)STORAGE_LOCATION.DEVICE_CLOUD).ToString());
            _infoMessage = _appState.T("Storage mode is set to cloud/local. Please close app and start it again to log in!");
        }
        else
        {
            _infoMessage = _appState.T("Storage mode is set to local. Please close app and start it again to log in!");
            // OTP mode switches to DEVICE_LOCAL. On the next start, a native app with a PIN will
            // then show the PIN field.
            await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.storagelocation, ((int)STORAGE_LOCATION.DEVICE_LOCAL).ToString());
        }

        StateHasChanged();
    }

    /// <summary>
    /// Resets the internal state and updates the UI for PIN or OTP digit entry.
    /// </summary>
    /// <remarks>If PIN entry is active, the method clears the current PIN digits and updates the UI.
    /// Otherwise, it clears the OTP digit fields and updates the UI accordingly. In both cases, any error messages are
    /// also reset. This method is typically called to prepare the component for new user input or to recover from an
    /// input error.</remarks>
    private void ResetInternalState()
    {
        // Only the input for the current mode is cleared. _infoMessage is kept, so a pending
        // status message survives a Clear.
        if (_isPin)
        {
            PinValue = string.Empty;
            StateHasChanged();
        }
        else
        {
            for (var i = 0; i < OtpDigits.Length; i++)
            {
                OtpDigits[i] = string.Empty;
                StateHasChanged();
            }
        }
        _otpErrorMessage = null;
        _resetErrorMessage = null;

        // Not awaited, so the method returns before focus moves, and errors from the focus call
        // are not observed here.
        SetFocus();
    }

    /// <summary>
    /// Processes input for the current digit, updates the digit array, and advances focus to the next input field or
    /// completes OTP entry when all digits are entered.
    /// </summary>
    /// <remarks>Only accepts single digit numeric input and ignores other values. When a valid digit is
    /// entered in any position except the last, focus automatically moves to the next input field. Once all six digits
    /// are entered and valid, the combined code is processed and relevant events are triggered. Error messages are
    /// cleared when the user begins entry in a digit field.</remarks>
    /// <param name="e">The event data containing the new value of the input field, representing the newly entered digit.</param>
    /// <param name="currentIndex">The zero-based index of the digit being updated. Must be between 0 and 5, inclusive.</param>
    /// <returns>A task that represents the asynchronous operation of handling the input and updating the digit state.</returns>
    private async Task HandleInput(ChangeEventArgs e, int currentIndex)
    {
        // Any keystroke in a digit box dismisses both the OTP error and the reset error.
        _otpErrorMessage = null;
        _resetErrorMessage = null;

        var newValue = e.Value?.ToString();

        // Only the first character is checked. A non-digit empties the slot and focus stays where
        // it is.
        if (string.IsNullOrEmpty(newValue) || !char.IsDigit(newValue[0]))
        {
            OtpDigits[currentIndex] = "";
            StateHasChanged();
            return;
        }

        // The whole input value is stored. maxlength="1" normally limits it to one character.
        OtpDigits[currentIndex] = newValue;
        StateHasChanged();

        // Wenn es nicht das letzte Feld ist, zum nächsten Feld springen
        if (currentIndex < 5)
        {
            await JSRuntime.InvokeVoidAsync("pE_Web.otpFocus.focusNext", inputRefs[currentIndex + 1]);
        }

        // Prüfen, ob alle Felder ausgefüllt sind
        if (OtpDigits.All(d => !string.IsNullOrEmpty(d)))
        {
            var fullCode = string.Join("", OtpDigits);

            // This fails when a slot holds more than one character, for example "12" in one slot
            // gives 7 characters, or when a later character is not a digit.
            if (fullCode.Length == 6 && fullCode.All(char.IsDigit))
            {
                // Sie haben den Code korrekt eingegeben
                _infoMessage = _appState!.T("Please be patient, the connection to the database (cloud/local) is being secured and this may take a few seconds!");
                StateHasChanged();
                // Clears the reset form so its backup code, account and password are not carried
                // alongside an OTP submission.
                _otpParametersForm.Reset();

                // An empty backup code, email and password mark this as an OTP login rather than a
                // 2FA reset.
                var numbersEntered = (Otp: fullCode, BackupCode: string.Empty, Email: string.Empty, Password: string.Empty);

                // The Action is invoked synchronously and not awaited. The EventCallback is
                // awaited and triggers a re-render of this component.
                if (OnSecretEnteredAction is not null)
                    OnSecretEnteredAction(numbersEntered);
                else if (OnSecretEntered.HasDelegate)
                    await OnSecretEntered.InvokeAsync(numbersEntered);

                // The digits and the info message stay on screen after submission. Nothing here
                // clears them.
                return;
            }
            else
            {
                _otpErrorMessage = _appState!.T("Please enter all 6 digits.");
            }
        }
    }

    /// <summary>
    /// Handles the input event for the PIN entry field and initiates PIN validation when the Enter key is pressed.
    /// </summary>
    /// <remarks>This method should be called in response to a key-down event on the PIN input field. It
    /// only triggers PIN validation if the Enter key is pressed; all other key presses are ignored.</remarks>
    /// <param name="e">The event data associated with the key-down event, containing information about the pressed key.</param>
    /// <returns>A task that represents the asynchronous operation of handling the PIN input event.</returns>
    private async Task HandlePinInput(KeyboardEventArgs e)
    {
        // Only Enter submits. Other keys just edit the value through ValueChanged.
        if (e.Key == "Enter")
            await PinInput();
    }

    /// <summary>
    /// Validates the user-entered PIN and processes secure communication.
    /// </summary>
    /// <remarks>If the entered PIN matches the expected value, the method securely processes the input;
    /// otherwise, an error notification is shown to the user. The PIN is always cleared after processing, regardless
    /// of validation success or failure.</remarks>
    /// <returns>A task that represents the asynchronous PIN input operation.</returns>
    private async Task PinInput()
    {
        if (!string.IsNullOrEmpty(PinValue))
        {
            _otpErrorMessage = null;
            _resetErrorMessage = null;
            _infoMessage = _appState!.T("Please be patient, the connection to the database (cloud/local) is being secured and this may take a few seconds!");
            StateHasChanged();
            // The info message is shown for 2 seconds before the PIN is compared.
            await Task.Delay(2000);

            // An exact, case-sensitive string comparison with the Pin parameter. A mismatch never
            // reaches the host.
            if (PinValue == Pin)
            {
                var numbersEntered = (Otp: PinValue, BackupCode: string.Empty, Email: string.Empty, Password: string.Empty);

                if (OnSecretEnteredAction is not null)
                    OnSecretEnteredAction(numbersEntered);
                else if (OnSecretEntered.HasDelegate)
                    await OnSecretEntered.InvokeAsync(numbersEntered);
            }
            else
            {
                _infoMessage = null;
                _otpErrorMessage = _appState!.T("Pin incorrect, please try again.");
                StateHasChanged();
                // The error stays visible for 2 seconds and is then cleared below.
                await Task.Delay(2000);
            }
        }
        else
        {
            _otpErrorMessage = _appState!.T("Please enter your PIN.");
            return;
        }

        // Every other path ends here, success included. The PIN and both messages are cleared after the
        // host callback returns.
        PinValue = string.Empty;
        _otpErrorMessage = null;
        _infoMessage = null;
        StateHasChanged();
    }

    /// <summary>
    /// Moves focus to the previous input field when the user presses Backspace in an empty OTP input.
    /// </summary>
    /// <remarks>This method should be called in response to a key press event on an OTP input field. If the
    /// Backspace key is pressed and the current input is empty, focus is moved to the previous field to allow easy
    /// correction of OTP entries.</remarks>
    /// <param name="e">The keyboard event data for the current key press.</param>
    /// <param name="currentIndex">The zero-based index of the current OTP input field. Must be greater than 0 for focus to move to the previous
    /// field.</param>
    /// <returns>A task that represents the asynchronous focus operation.</returns>
    private async Task HandleBackspace(KeyboardEventArgs e, int currentIndex)
    {
        _otpErrorMessage = null;
        _resetErrorMessage = null;

        // Only an empty box that is not the first one moves focus back. The previous digit is left
        // unchanged.
        if (e.Key == "Backspace" && string.IsNullOrEmpty(OtpDigits[currentIndex]) && currentIndex > 0)
            await JSRuntime.InvokeVoidAsync("pE_Web.otpFocus.focusPrev", inputRefs[currentIndex - 1]);
    }

    /// <summary>
    /// Handles the user interaction for revoking two-factor authentication (2FA) using a backup code.
    /// </summary>
    /// <remarks>This method clears any previous error messages and invokes the configured callback to
    /// notify the application that 2FA should be revoked. It is typically called in response to a user action, such as
    /// clicking a button. The method supports both delegate-based and event-based callback mechanisms for flexibility in
    /// integration.</remarks>
    private async Task HandleRevoke2FA()
    {
        _resetErrorMessage = null;

        // An empty Otp marks this as a reset request. The form values are passed to the host as
        // entered, without checks here.
        var numbersEntered = (Otp: string.Empty, BackupCode: _otpParametersForm.OtpBackupCode, Email: _otpParametersForm.Account, Password: _otpParametersForm.Password);

        if (OnSecretEnteredAction is not null)
            OnSecretEnteredAction(numbersEntered);
        else if (OnSecretEntered.HasDelegate)
            await OnSecretEntered.InvokeAsync(numbersEntered);
    }

    /// <summary>
    /// After disposal, the null checks in SetFocus and OnParametersSetAsync skip the JS focus call.
    /// </summary>
    public void Dispose()
    {
        inputRefs = null!;
    }
}
