// Stand-in for BlazorCore's platform service. A native shell (phone or desktop web view) is a host this
// machine lacks: the setting "Platform" names the platform to report (default Wasm, the browser), and
// the native features answer as plain stand-ins: what the app hands the system browser, the clipboard and the
// share sheet is logged, then given to the browser (a new tab, its clipboard, its share sheet or a sheet of the
// stand-in that shows the text); the camera is the browser's camera.
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace BlazorCore.Services.Platform;

public enum PLATFORMS
{
    Unknown = 0,
    UNKNOWN = Unknown,
    Wasm = 1,
    Web = Wasm,
    Maui = 2,
    ANDROID = 3,
    Android = ANDROID,
    IOS = 4,
    iOS = IOS,
    Windows = 5,
    WINDOWS = Windows,
    Linux = 6,
    MacOS = 7,
    MAC = MacOS,
    Desktop = 8,
}

public enum THEMEMODE { Default, Mono }

public interface IPlatformBase
{
    PLATFORMS GetCurrPlatform();
    string GetDeviceInfo();
    Task<string> GetIdiomPlatform();
    Task InitializeJSAsync();
    Task RegisterNativeNavigationAsync<T>(DotNetObjectReference<T>? reference) where T : class;
    Task NavigateBackAsync();
    Task ExitAppAsync();
    Task NavigateToLocalUri(string uri);
    Task AuthenticateAsync(string url, bool ephemeral);
    Task CopyTextToClipboard(string text);
    Task ShareText(string title, string text);
}

public class PlatformService(IConfiguration configuration, IJSRuntime js, NavigationManager navigation,
    ILogger<PlatformService> logger) : IPlatformBase
{
    private readonly PLATFORMS _platform = FromSetting(configuration);

    /// <summary>The platform that the setting "Platform" names (default Wasm).</summary>
    public static PLATFORMS FromSetting(IConfiguration configuration) =>
        Enum.TryParse<PLATFORMS>(configuration["Platform"], true, out var p) ? p : PLATFORMS.Wasm;

    public PLATFORMS GetCurrPlatform() => _platform;

    public static bool IsNative(PLATFORMS platform) => platform is not (PLATFORMS.Wasm or PLATFORMS.Unknown);

    public string GetDeviceInfo() => $"{_platform}-{Environment.MachineName}";

    public Task<string> GetIdiomPlatform() => Task.FromResult(_platform is PLATFORMS.ANDROID or PLATFORMS.IOS ? "Phone" : "Desktop");

    public Task InitializeJSAsync() => js.InvokeVoidAsync("pE_Web.initPlatform", _platform.ToString()).AsTask();

    public Task RegisterNativeNavigationAsync<T>(DotNetObjectReference<T>? reference) where T : class =>
        IsNative(_platform) ? js.InvokeVoidAsync("pE_Web.registerNativeBack", reference).AsTask() : Task.CompletedTask;

    public Task NavigateBackAsync() => js.InvokeVoidAsync("history.back").AsTask();

    public Task ExitAppAsync()
    {
        logger.LogInformation("Native shell asked to exit the app");
        return Task.CompletedTask;
    }

    public Task NavigateToLocalUri(string uri)
    {
        navigation.NavigateTo(uri);
        return Task.CompletedTask;
    }

    /// <summary>The system browser of a native shell: the URL is logged and opened in a new tab.</summary>
    public async Task AuthenticateAsync(string url, bool ephemeral)
    {
        logger.LogInformation("System browser opens {Url}", url);
        await js.InvokeVoidAsync("open", url, "_blank");
    }

    public Task CopyTextToClipboard(string text)
    {
        logger.LogInformation("Clipboard gets {Text}", text);
        return js.InvokeVoidAsync("navigator.clipboard.writeText", text).AsTask();
    }

    public Task ShareText(string title, string text)
    {
        logger.LogInformation("Share sheet gets {Title}: {Text}", title, text);
        return js.InvokeVoidAsync("pE_Web.shareText", title, text).AsTask();
    }

}
