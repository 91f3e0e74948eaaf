// Stand-in for BlazorCore's message-code alert: shows the translated text of a MSG_CODES value with a
// close button that raises OnFinished.
using BlazorCore.Services.AppState;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorCore.MyComponents;

public class AlertMsgCodes : ComponentBase
{
    [Inject] private IAppStateBase AppState { get; set; } = default!;
    [Parameter] public MSG_CODES MsgCode { get; set; }
    [Parameter] public EventCallback OnFinished { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "alert alert-warning d-flex justify-content-between align-items-center");
        builder.AddAttribute(2, "role", "alert");
        builder.AddContent(3, AppState.T(MsgCode.ToString()));
        builder.OpenElement(4, "button");
        builder.AddAttribute(5, "type", "button");
        builder.AddAttribute(6, "class", "btn-close");
        builder.AddAttribute(7, "aria-label", AppState.T("Close"));
        builder.AddAttribute(8, "onclick", EventCallback.Factory.Create(this, () => OnFinished.InvokeAsync()));
        builder.CloseElement();
        builder.CloseElement();
    }
}
