/*
 * Gathers the namespace and static imports shared by the project's components, including static
 * members of Tpc.Dtos.Tpc, AppState and P11JS; the _Imports class itself declares only an empty
 * protected Execute method.
 */
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;

using BlazorCore.Services;
using galteVio.Shared;
using p11.UI;
using p11.UI.Console;
using static Tpc.Dtos.Tpc;
using static BlazorCore.Services.AppState.AppState;
using static p11.UI.P11JS;



namespace galteVio.Shared;
public class _Imports
{
	protected void Execute()
	{
	}
}
