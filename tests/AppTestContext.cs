using Bunit;
using Bunit.TestDoubles;
using galteVio.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Microsoft.JSInterop.Infrastructure;

namespace galteVio.Tests;

/// <summary>
/// A bUnit context joined as the program joins the app: the host's service registration, an interactive
/// renderer, a signed-out user, and a browser whose localStorage and script callbacks are emulated.
/// </summary>
public class AppTestContext : BunitContext
{
    /// <summary>A port nothing listens on: the cloud's hub is unreachable unless a test serves it.</summary>
    private static readonly int ClosedPort = FreePort();

    // The tests block threads while they wait; with the pool's default minimum, an app's 60 ms delay could take
    // over 500 ms and outlast the account panel host's close timer.
    static AppTestContext() => ThreadPool.SetMinThreads(32, 32);

    internal static int FreePort()
    {
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public Dictionary<string, string> Storage { get; } = [];
    public BunitAuthorizationContext Auth { get; }

    /// <param name="folder">The folder of the stores; a second context on the same folder is a restart.</param>
    /// <param name="cloud">The cloud store of a test host, when the app and the host's endpoints share one server.</param>
    /// <param name="hub">The auth hub's URL, when a test serves it.</param>
    public AppTestContext(string platform = "Wasm", string? folder = null, BlazorCore.Services.Dam.CloudStore? cloud = null, string? hub = null)
    {
        folder ??= Path.Combine(Path.GetTempPath(), "galteVio-tests", Guid.NewGuid().ToString("N"));
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["Platform"] = platform,
            ["LocalDataFolder"] = Path.Combine(folder, "data"),
            ["MailDropFolder"] = Path.Combine(folder, "maildrop"),
            ["ConfigWebapi:url_AuthHub"] = hub ?? $"http://127.0.0.1:{ClosedPort}/hubs/auth",
        }).Build();
        Services.AddSingleton<IConfiguration>(configuration);
        Services.AddLogging();
        // Registered first, so that a native platform's own sign-in state (platform storage) replaces the test's.
        Auth = AddAuthorization();
        Services.AddGalteVioServices(configuration);
        if (cloud is not null) Services.AddSingleton(cloud);
        SetRendererInfo(new RendererInfo("Server", true));

        // A first render or a store write can pass bUnit's one-second default on a cold, busy machine.
        DefaultWaitTimeout = TimeSpan.FromSeconds(10);
        JSInterop.Mode = JSRuntimeMode.Loose;
        JSInterop.AddInvocationHandler(new Handler<string?>("localStorage.getItem", i => Storage.GetValueOrDefault((string)i.Arguments[0]!)));
        JSInterop.AddInvocationHandler(new Handler<IJSVoidResult>("localStorage.setItem", i => Storage[(string)i.Arguments[0]!] = (string)i.Arguments[1]!));
        JSInterop.AddInvocationHandler(new Handler<IJSVoidResult>("localStorage.removeItem", i => Storage.Remove((string)i.Arguments[0]!)));
        JSInterop.AddInvocationHandler(new Handler<IJSVoidResult>("pE_Web.registerWebViewReadyCallback", i =>
        {
            ((DotNetObjectReference<galteVio.Shared.Pages.Common.AppStartup>)i.Arguments[0]!).Value.OnWebViewReady();
            return null;
        }));
    }

    /// <summary>Answers one JS function from the emulated browser.</summary>
    private sealed class Handler<T>(string identifier, Func<JSRuntimeInvocation, object?> answer)
        : JSRuntimeInvocationHandlerBase<T>(i => i.Identifier == identifier, false)
    {
        public override bool IsVoidResultHandler => typeof(T) == typeof(IJSVoidResult);

        protected override Task<T> HandleAsync(JSRuntimeInvocation invocation)
        {
            var result = answer(invocation);
            return Task.FromResult(result is T value ? value : default!);
        }
    }
}

/// <summary>The host itself, for its endpoints, with its stores in a folder of its own.</summary>
public class TestHost : Microsoft.AspNetCore.Mvc.Testing.WebApplicationFactory<Program>
{
    protected override void ConfigureWebHost(Microsoft.AspNetCore.Hosting.IWebHostBuilder builder) =>
        builder.UseSetting("LocalDataFolder", Directory.CreateTempSubdirectory().FullName);
}
