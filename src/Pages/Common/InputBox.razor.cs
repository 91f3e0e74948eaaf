/*
 * Asks for one line of text, with a translated label, a description and OK and Cancel buttons, and
 * reports the result to the parent through OnResult. The typed text lives in userInputString,
 * which the input's ValueChanged updates. OK passes that text to OnResult and Cancel passes an
 * empty string. Blank text parameters are replaced with translated defaults every time parameters
 * are set.
 */
using BlazorCore.Services.AppState;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using p11.UI;
using System;
using System.IO;
using System.Threading.Tasks;

namespace galteVio.Shared.Pages.Common
{
    /// <summary>
    /// Asks the user for a single text value and reports it through OnResult.
    /// </summary>
    public class InputBox : ComponentBase
    {
        [Inject] private IAppStateBase? _appState { get; set; }
        /// <summary>
        /// Not cleared after OK or Cancel, so it keeps the last entry for as long as this instance
        /// lives.
        /// </summary>
        private string userInputString = string.Empty;

        [Parameter] public string Label { get; set; } = string.Empty;
        [Parameter] public string Description { get; set; } = string.Empty;
        [Parameter] public string TextOk { get; set; } = string.Empty;
        [Parameter] public string TextCancel { get; set; } = string.Empty;
        [Parameter] public bool UseFloatingLabel { get; set; } = true;
        [Parameter] public string CssClassInput { get; set; } = "p-1";
        [Parameter] public string CssClassButtons { get; set; } = "d-flex w-100 gap-4 mt-4";
        // User's input
        [Parameter] public Action<string> OnResult { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", CssClassInput);
            builder.OpenComponent<P11Input<string>>(2);
            builder.AddComponentParameter(3, "Label", Label);
            builder.AddComponentParameter(4, "UseFloatingLabel", UseFloatingLabel);
            builder.AddComponentParameter(5, "Description", Description);
            builder.AddComponentParameter(6, "Value", userInputString);
            // Two-way binding: the input's changes are written back here, and the next render
            // passes the value in again.
            builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, value => userInputString = value));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", CssClassButtons);

            builder.OpenComponent<P11Button>(11);
            builder.AddComponentParameter(12, "Text", TextOk);
            builder.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleAccept));
            builder.AddComponentParameter(14, "ButtonVariant", ButtonVariant.Primary);
            builder.AddComponentParameter(15, "CssClass", "flex-fill");
            builder.CloseComponent();

            builder.OpenComponent<P11Button>(17);
            builder.AddComponentParameter(18, "Text", TextCancel);
            builder.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCancel));
            builder.AddComponentParameter(20, "ButtonVariant", ButtonVariant.Secondary);
            builder.AddComponentParameter(21, "CssClass", "flex-fill");
            builder.CloseComponent();

            builder.CloseElement();
        }

        protected override void OnParametersSet()
        {
            // Falls back to the untranslated text when app state is missing or T returns null.
            if (string.IsNullOrWhiteSpace(Label)) { Label = _appState?.T("User input") ?? "User input"; }
            if (string.IsNullOrWhiteSpace(Description)) { Description = _appState?.T("Confirm entry with OK") ?? "Confirm entry with OK"; }
            if (string.IsNullOrWhiteSpace(TextOk)) { TextOk = _appState?.T("Ok") ?? "Ok"; }
            if (string.IsNullOrWhiteSpace(TextCancel)) { TextCancel = _appState?.T("Cancel") ?? "Cancel"; }
        }
        private async Task HandleAccept()
        {
            // Short delay before reporting. OnResult is an Action, so the caller's handler runs
            // synchronously, and nothing is called when it is unset.
            await Task.Delay(10);
            OnResult?.Invoke(userInputString);
        }

        private async Task HandleCancel()
        {
            await Task.Delay(10);
            // Cancel reports an empty string, which is the same value as accepting an empty entry.
            OnResult?.Invoke(string.Empty);
        }
    }
}
