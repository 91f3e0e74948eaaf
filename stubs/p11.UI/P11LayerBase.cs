// Stand-in base of p11.UI's modal-like components: Visible/VisibleChanged/OnClose, and a layer on the
// event state stack while visible, so a native back press closes it.
using Microsoft.AspNetCore.Components;
using p11.UI.Services;

namespace p11.UI;

public abstract class P11LayerBase : ComponentBase, IDisposable
{
    [Inject] private IEventStateService Events { get; set; } = default!;

    [Parameter] public bool Visible { get; set; }
    [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
    [Parameter] public EventCallback OnClose { get; set; }

    protected override void OnParametersSet()
    {
        if (Visible) Events.PushLayer(this, CloseAsync);
        else Events.RemoveLayer(this);
    }

    protected async Task CloseAsync()
    {
        Visible = false;
        Events.RemoveLayer(this);
        await VisibleChanged.InvokeAsync(false);
        await OnClose.InvokeAsync();
        StateHasChanged();
    }

    public void Dispose() => Events.RemoveLayer(this);
}
