// Stand-in base of p11.UI's font step controls (P11FontSize, P11FontWeight, P11FontSpacing, P11FontLineheight):
// reduce/reset/increase buttons for Value, and the value applied to the page through the theme service. A hidden
// control (the app's start-up) restores the value saved in the browser's storage under its key.
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using p11.UI.Services;

namespace p11.UI;

public abstract class P11FontStepBase<T> : ComponentBase
{
    [Inject] private IThemeService Theme { get; set; } = default!;
    [Inject] private IJSRuntime JS { get; set; } = default!;

    [Parameter] public T Value { get; set; } = default!;
    [Parameter] public EventCallback<T> ValueChanged { get; set; }
    [Parameter] public bool Hide { get; set; }
    [Parameter] public Size Size { get; set; }
    [Parameter] public ButtonVariant ButtonVariant { get; set; } = ButtonVariant.Secondary;
    [Parameter] public string TitleReduce { get; set; } = "Reduce";
    [Parameter] public string TitleReset { get; set; } = "Reset";
    [Parameter] public string TitleIncrease { get; set; } = "Increase";

    // The value one step up (+1), down (-1), or the default (0).
    protected abstract T Step(T value, int direction);

    // The CSS selector, property and value (null: not set) that apply the value.
    protected abstract (string Selector, string Property, string? Css) Rule(T value);

    // The storage key the value is saved under, and the value read back from its stored text.
    protected abstract string StorageKey { get; }
    protected abstract T Parse(string stored);

    protected static string Num(double value) => value.ToString("0.###", CultureInfo.InvariantCulture);

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!firstRender || !Hide) return;
        var stored = await JS.InvokeAsync<string?>("localStorage.getItem", StorageKey);
        if (string.IsNullOrEmpty(stored)) return;
        Value = Parse(stored);
        await ValueChanged.InvokeAsync(Value);
        OnParametersSet();
    }

    protected override void OnParametersSet()
    {
        var (selector, property, css) = Rule(Value);
        Theme.SetScopedVariables(selector, new() { [property] = css ?? "" });
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Hide) return;
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "btn-group");
        builder.AddAttribute(2, "role", "group");
        StepButton(builder, -1, "bi bi-dash-lg", TitleReduce);
        StepButton(builder, 0, "bi bi-arrow-counterclockwise", TitleReset);
        StepButton(builder, 1, "bi bi-plus-lg", TitleIncrease);
        builder.CloseElement();
    }

    private void StepButton(RenderTreeBuilder builder, int direction, string icon, string title)
    {
        builder.OpenElement(10, "button");
        builder.SetKey(direction);
        builder.AddAttribute(11, "type", "button");
        builder.AddAttribute(12, "class", $"btn {Css.Button(ButtonVariant)} {Css.ButtonSize(Size)}");
        builder.AddAttribute(13, "title", title);
        builder.AddAttribute(14, "aria-label", title);
        builder.AddAttribute(15, "onclick", EventCallback.Factory.Create(this, () => ChangeAsync(direction)));
        builder.OpenElement(16, "i");
        builder.AddAttribute(17, "class", icon);
        builder.CloseElement();
        builder.CloseElement();
    }

    private async Task ChangeAsync(int direction)
    {
        Value = Step(Value, direction);
        await ValueChanged.InvokeAsync(Value);
        OnParametersSet();
    }
}
