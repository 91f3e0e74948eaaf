/*
 * Renders a contact form whose three inputs write straight into one message model, and sends that
 * model through the injected email service when the button is clicked. The send handler checks the
 * reply address, the target address, the subject, the body and the body length in turn. It stops
 * at the first problem and shows an info dialog. The subject prefix is applied only for the send
 * attempt; on success the form is cleared, and the outcome is reported through OnSendCompleted.
 * Two aggregator events are subscribed at initialization and dropped on disposal, and each forces
 * a re-render so translated labels refresh.
 */
using BlazorCore.Services.AppState;
using BlazorCore.Services.Email;
using BlazorCore.Services.EventAggregator;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using p11.UI;
using p11.UI.Services;

namespace galteVio.Shared.Pages.Common;

public class ContactformEmail : ComponentBase, IDisposable
{
    [Inject]
    private IEmailBase EmailService { get; set; } = default!;
    [Inject]
    private IAppStateBase _appState { get; set; } = default!;
    [Inject]
    private IMessageBoxService _messageBoxService { get; set; } = default!;
    [Inject]
    private IEventAggregator _eventAggregator { get; set; } = default!;

    [Parameter]
    public EventCallback<bool> OnSendCompleted { get; set; }

    [Parameter]
    public string ToEmail { get; set; } = string.Empty;
    [Parameter]
    public string SubjectPrefix { get; set; } = "Website contact form: ";
    /// <summary>
    /// Holds the form's current values. Each input's ValueChanged writes into it, and it is reused
    /// across sends rather than replaced, so clearing its fields is what empties the form.
    /// </summary>
    private EmailMessageModel _data = new();
    /// <summary>
    /// True only while the send is being awaited; passed to the button's IsLoading so the user sees
    /// progress.
    /// </summary>
    private bool IsSending = false;

    #region Layout
    /// <summary>
    /// Sequence numbers are fixed literals so the renderer's diff can match frames between renders;
    /// keep them unique and unchanged when editing.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "h-100 d-flex flex-column p-4 border rounded shadow-sm bg-body");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "mb-3");
        builder.OpenComponent<P11Input<string>>(4);
        // Labels are translated through _appState.T on every render, which is why the language
        // change event only needs to trigger a re-render.
        builder.AddComponentParameter(5, "Label", _appState.T("E-Mail"));
        builder.AddComponentParameter(6, "UseFloatingLabel", true);
        builder.AddComponentParameter(7, "Value", _data.ReplyTo);
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _data.ReplyTo = value));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "mb-3");
        builder.OpenComponent<P11Input<string>>(12);
        builder.AddComponentParameter(13, "Label", _appState.T("Title"));
        builder.AddComponentParameter(14, "UseFloatingLabel", true);
        builder.AddComponentParameter(15, "Value", _data.Subject);
        builder.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _data.Subject = value));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "mb-3 flex-grow-1 d-flex flex-column");
        builder.OpenComponent<P11Textarea<string>>(20);
        builder.AddComponentParameter(21, "class", "flex-grow-1");
        builder.AddComponentParameter(22, "Label", _appState.T("Message"));
        builder.AddComponentParameter(23, "Description", _appState.T("Enter your message here."));
        builder.AddComponentParameter(24, "Value", _data.Body);
        builder.AddComponentParameter(25, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _data.Body = value));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", "mt-auto");
        builder.OpenComponent<P11Button>(29);
        builder.AddComponentParameter(30, "Text", _appState.T("Send message"));
        builder.AddComponentParameter(31, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSend));
        builder.AddComponentParameter(32, "IsLoading", IsSending);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }
    #endregion Layout

    #region Lifecycle
    protected override async Task OnInitializedAsync()
    {
        // Both events go to the same handler and are removed again in Dispose; without that, the
        // aggregator would keep a reference to this component after it leaves the page.
        _eventAggregator.OnRefreshLandingpage += HandleStateChange;
        _eventAggregator.OnLanguageHasChanged += HandleStateChange;
    }

    protected void HandleStateChange()
    {
        // InvokeAsync runs StateHasChanged on the renderer's dispatcher, because aggregator events
        // may be raised outside it.
        InvokeAsync(StateHasChanged);
    }

    public void Dispose()
    {
        _eventAggregator.OnRefreshLandingpage -= HandleStateChange;
        _eventAggregator.OnLanguageHasChanged -= HandleStateChange;
    }
    #endregion Lifecycle

    #region Actions
    private async Task OnSend()
    {
        // An empty reply address is allowed; only a non-blank one must pass IsValidEmail.
        if (!string.IsNullOrWhiteSpace(_data.ReplyTo))
        {
            if (!IsValidEmail(_data.ReplyTo))
            {
                await _messageBoxService.ShowOkAsync(_appState.T("Info"), _appState.T("Reply email is not valid."), DialogPurpose.ConfirmOperation);
                return;
            }
        }
        if (string.IsNullOrWhiteSpace(ToEmail))
        {
            await _messageBoxService.ShowOkAsync(_appState.T("Info"), _appState.T("Target email is empty."), DialogPurpose.ConfirmOperation);
            return;
        }
        if (!string.IsNullOrWhiteSpace(_data.ReplyTo))
        {
            if (!IsValidEmail(_data.ReplyTo))
            {
                await _messageBoxService.ShowOkAsync(_appState.T("Info"), _appState.T("Reply email is not valid."), DialogPurpose.ConfirmOperation);
                return;
            }
        }
        // Copied from the parameter on each attempt, so the model always targets the current
        // ToEmail value.
        _data.ToEmail = ToEmail;
        if (string.IsNullOrWhiteSpace(_data.Subject) || string.IsNullOrWhiteSpace(_data.Body))
        {
            await _messageBoxService.ShowOkAsync(_appState.T("Info"), _appState.T("Title or message is empty."), DialogPurpose.ConfirmOperation);
            return;
        }
        // A body of 2000 characters passes, and one of 2001 is rejected.
        if (_data.Body.Length > 2000)
        {
            await _messageBoxService.ShowOkAsync(
                _appState.T("Info"), _appState.T("Message too long."), DialogPurpose.ConfirmOperation);
            return;
        }

        // Kept so a failed send can restore the unprefixed subject; otherwise a retry would add
        // the prefix a second time.
        var originalSubject = _data.Subject;
        try
        {
            IsSending = true;
            // With SubjectPrefix "Contact:" and subject "Hi", the subject sent is "Contact: Hi".
            _data.Subject = SubjectPrefix + " " + _data.Subject;
            await EmailService.SendEmailAsync(_data);

            await _messageBoxService.ShowOkAsync(
                _appState.T("Success"), _appState.T("Message sent successfully."), DialogPurpose.ConfirmOperation);

            // Emptying the model clears the bound inputs on the next render.
            _data.ReplyTo = "";
            _data.Subject = "";
            _data.Body = "";

            if (OnSendCompleted.HasDelegate)
            {
                await OnSendCompleted.InvokeAsync(true);
            }
        }
        catch (Exception ex)
        {
            // Any exception from the try block ends up here, including one raised by the success
            // dialog or by the OnSendCompleted handler after the fields were cleared. The
            // exception message is appended to the translated error text.
            _data.Subject = originalSubject;
            await _messageBoxService.ShowOkAsync(
                _appState.T("Error"), _appState.T("Error sending message") + ": " + ex.Message, DialogPurpose.ConfirmOperation);
            if (OnSendCompleted.HasDelegate)
            {
                await OnSendCompleted.InvokeAsync(false);
            }
        }
        finally
        {
            // Runs on both success and failure, so the button never stays in its loading state.
            IsSending = false;
        }
    }

    private bool IsValidEmail(string email)
    {
        try
        {
            var mailAddress = new System.Net.Mail.MailAddress(email);
            return mailAddress.Address == email;
        }
        catch
        {
            return false;
        }
    }
    #endregion Actions
}
