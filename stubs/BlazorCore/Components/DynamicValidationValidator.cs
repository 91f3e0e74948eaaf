// Stand-in for BlazorCore's login-form validator: checks the LoginModel of the surrounding EditForm
// (a language chosen, in the form or already in the app; account and password filled) and reports the
// given texts as validation messages.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace BlazorCore.Services.Authentication;

public class DynamicValidationValidator : ComponentBase
{
    private ValidationMessageStore? _messages;

    [CascadingParameter] private EditContext? EditContext { get; set; }
    [Inject] private AppState.IAppStateBase AppState { get; set; } = default!;
    [Parameter] public string TextSelectLanguage { get; set; } = string.Empty;
    [Parameter] public string TextAccountRequired { get; set; } = string.Empty;
    [Parameter] public string TextPasswordRequired { get; set; } = string.Empty;

    protected override void OnInitialized()
    {
        if (EditContext is null) return;
        _messages = new ValidationMessageStore(EditContext);
        EditContext.OnValidationRequested += (_, _) => Validate();
        EditContext.OnFieldChanged += (_, _) => Validate();
    }

    private void Validate()
    {
        if (EditContext?.Model is not LoginModel login || _messages is null) return;
        _messages.Clear();
        if (string.IsNullOrWhiteSpace(login.Language) && !AppState.HasSelectedLanguage()) _messages.Add(() => login.Language, TextSelectLanguage);
        if (string.IsNullOrWhiteSpace(login.Account)) _messages.Add(() => login.Account, TextAccountRequired);
        if (string.IsNullOrWhiteSpace(login.Password)) _messages.Add(() => login.Password, TextPasswordRequired);
        EditContext.NotifyValidationStateChanged();
    }
}
