// Stand-in base of p11.UI's radio groups (P11Radio, P11ButtonRadio): the selected Value, cascaded to the options.
using Microsoft.AspNetCore.Components;

namespace p11.UI;

public abstract class P11RadioGroupBase<TValue> : ComponentBase
{
    internal readonly string GroupName = "p11-radio-" + Guid.NewGuid().ToString("N")[..8];

    [Parameter] public TValue? Value { get; set; }
    [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }
    [Parameter] public string? CssClassGroup { get; set; }

    internal bool IsSelected(TValue value) => EqualityComparer<TValue>.Default.Equals(Value, value);

    internal async Task SelectAsync(TValue value)
    {
        Value = value;
        await ValueChanged.InvokeAsync(value);
        StateHasChanged();
    }
}
