/*
 * Renders the reconnect dialog markup together with a module script tag that loads
 * ReconnectModal.js from the shared content path.
 */
using Microsoft.AspNetCore.Components;

namespace galteVio.Shared.Layout;
/// <summary>
/// Has no parameters or state, so its output is the same on every render.
/// </summary>
public class ReconnectModal : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.AddMarkupContent(0, "<script type=\"module\" src=\"_content/galteVio.Shared/js/ReconnectModal.js\" b-07u9tahhfw></script>\r\n\r\n");
        // Each paragraph carries a visibility class naming one connection state: first attempt,
        // repeated attempt, failed, paused or resume failed. The Retry and Resume buttons carry
        // the classes of the states they belong to, and the countdown goes into the
        // components-seconds-to-next-attempt span.
        __builder.AddMarkupContent(1, "<dialog id=\"components-reconnect-modal\" data-nosnippet b-07u9tahhfw><div class=\"components-reconnect-container\" b-07u9tahhfw><div class=\"components-rejoining-animation\" aria-hidden=\"true\" b-07u9tahhfw><div b-07u9tahhfw></div>\r\n            <div b-07u9tahhfw></div></div>\r\n        <p class=\"components-reconnect-first-attempt-visible\" b-07u9tahhfw>\r\n            Rejoining the server...\r\n        </p>\r\n        <p class=\"components-reconnect-repeated-attempt-visible\" b-07u9tahhfw>\r\n            Rejoin failed... trying again in <span id=\"components-seconds-to-next-attempt\" b-07u9tahhfw></span> seconds.\r\n        </p>\r\n        <p class=\"components-reconnect-failed-visible\" b-07u9tahhfw>\r\n            Failed to rejoin.<br b-07u9tahhfw>Please retry or reload the page.\r\n        </p>\r\n        <button id=\"components-reconnect-button\" class=\"components-reconnect-failed-visible\" b-07u9tahhfw>\r\n            Retry\r\n        </button>\r\n        <p class=\"components-pause-visible\" b-07u9tahhfw>\r\n            The session has been paused by the server.\r\n        </p>\r\n        <p class=\"components-resume-failed-visible\" b-07u9tahhfw>\r\n            Failed to resume the session.<br b-07u9tahhfw>Please retry or reload the page.\r\n        </p>\r\n        <button id=\"components-resume-button\" class=\"components-pause-visible components-resume-failed-visible\" b-07u9tahhfw>\r\n            Resume\r\n        </button></div></dialog>");
    }
}
