/*
 * Builds and runs the web host: it registers Razor components with interactive server rendering,
 * SignalR, cookie authentication and the app's services, then sets up the request pipeline and
 * endpoints. The logout post and the endpoints added by MapAuthEndpoints sign in or out with the
 * same cookie scheme whose principal the components read.
 */
using BlazorCore.Services.Dam;
using galteVio.Web;
using galteVio.Web.Components;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.Extensions.FileProviders;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddSignalR();
builder.Services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme).AddCookie();
builder.Services.AddAuthorization();
builder.Services.AddGalteVioServices(builder.Configuration);

var app = builder.Build();
// An unknown address reaches the app's router, whose NotFound redirects to "/".
app.UseStatusCodePagesWithReExecute("/");

// Serves the content root's node_modules folder under /lib, so a request for /lib/x/y.js reads
// node_modules/x/y.js.
app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.Combine(builder.Environment.ContentRootPath, "node_modules")),
    RequestPath = "/lib",
});
// Authentication runs before authorization so the cookie's principal is known when policies are
// checked, and antiforgery follows both.
app.UseAuthentication();
app.UseAuthorization();
app.UseAntiforgery();

app.MapStaticAssets();
app.MapHub<AuthHub>(new Uri(galteVio.Shared.Global.Configuration.ConfigWebapi.url_AuthHub!).AbsolutePath);
app.MapPost("/api/logout", async (HttpContext context, string? returnUrl) =>
{
    await context.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
    // A returnUrl that is not local makes LocalRedirect throw instead of redirecting.
    return Results.LocalRedirect(string.IsNullOrEmpty(returnUrl) ? "/" : returnUrl);
}).DisableAntiforgery();
app.MapAuthEndpoints();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode()
    .AddAdditionalAssemblies(typeof(galteVio.Shared.Routes).Assembly);

app.Run();

public partial class Program;
