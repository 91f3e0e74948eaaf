/*
 * Defines a component that builds its render tree in code with an empty body, so wherever it is
 * placed it emits no markup and has no parameters or state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using BlazorCore.Constants;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.CommonDB;
using BlazorCore.Services.Platform;
using BlazorCore.Services.AppState;
using BlazorCore.Services.SignalR;
using BlazorCore.Models.BaseComponent;
using BlazorCore.Models.Common;
using BlazorCore.Models.Common.KeyValue;
using BlazorCore.Models.Common.SignalR;
using BlazorCore.Models.Common.UserSettings;
using BlazorCore.Models.Custom;
using BlazorCore.Models.CustomPage;
using BlazorCore.Models.Request;
using BlazorCore.Models.Response;
using BlazorCore.Models.Table;
using BlazorCore.Models.Validations;
using BlazorCore.Pages.Common.QuickActionsUI;
using galteVio.Shared.Pages.Common;
using p11.UTIL.Common.Password;
using p11.UI;

namespace galteVio.Shared.Pages.Components;

public class Beispiel : ComponentBase
{
    /// <summary>
    /// The empty override adds no frames, so rendering produces nothing. Content would have to be
    /// added here with fixed sequence numbers.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
    }
}
