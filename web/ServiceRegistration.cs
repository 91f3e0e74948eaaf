/*
 * Fills the service collection with the app's services: one shared CloudStore, scoped state,
 * platform and UI services, and a local store chosen from the configured platform. Several
 * interfaces are registered as factories that resolve a concrete scoped registration, so both
 * names give the same instance within a scope.
 */
using BlazorCore.Services.AppInitializer;
using BlazorCore.Services.AppState;
using BlazorCore.Services.Authentication;
using BlazorCore.Services.Dam;
using BlazorCore.Services.Email;
using BlazorCore.Services.EventAggregator;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.JsonHybridStorage;
using BlazorCore.Services.LocalNotification;
using BlazorCore.Services.Otp;
using BlazorCore.Services.Platform;
using BlazorCore.Services.SqLite;
using Microsoft.AspNetCore.Components.Authorization;
using galteVio.Shared.Global;
using p11.UI.Services;

namespace galteVio.Web;

/// <summary>Registers every service the app's components inject; the host and the tests both call it.</summary>
public static class ServiceRegistration
{
    /// <summary>
    /// Returns the same collection so calls can chain; configuration is only used to pick the
    /// native or web branch.
    /// </summary>
    public static IServiceCollection AddGalteVioServices(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddCascadingAuthenticationState();
        // One CloudStore serves all requests and circuits, including the minimal API endpoints
        // that take it as a parameter.
        services.AddSingleton<CloudStore>();

        // Each scope builds its own GlobalState and initializes it from the static configuration
        // and catalog before returning it.
        services.AddScoped<IGlobalStateBase>(_ =>
        {
            var globalState = new GlobalState();
            globalState.GlobalInit(Configuration.ConfigGeneral, Configuration.ConfigWebapi, Catalog.Sections);
            return globalState;
        });
        services.AddScoped<IGlobalStateInitializer, GlobalStateInitializer>();
        services.AddScoped<AppState>();
        // Resolving IAppStateBase returns the scope's AppState, so code that injects either type
        // shares one object.
        services.AddScoped<IAppStateBase>(sp => sp.GetRequiredService<AppState>());
        services.AddScoped<IAppInitializerBase, AppInitializer>();
        services.AddScoped<IEventAggregator, EventAggregator>();
        services.AddScoped<IPlatformBase, PlatformService>();
        services.AddScoped<IPlatformStorageBase, PlatformStorage>();
        services.AddScoped<JsonHybridStorage>();
        services.AddScoped<IJsonHybridStorageBase>(sp => sp.GetRequiredService<JsonHybridStorage>());
        // A native platform keeps its local data in SQLite and its sign-in in platform storage.
        if (PlatformService.IsNative(PlatformService.FromSetting(configuration)))
        {
            services.AddScoped<SqLiteStore>();
            // Both interfaces forward to the scope's single SqLiteStore.
            services.AddScoped<ISqLiteBase>(sp => sp.GetRequiredService<SqLiteStore>());
            services.AddScoped<ILocalStore>(sp => sp.GetRequiredService<SqLiteStore>());
            // Only the native branch registers an authentication state provider here.
            services.AddScoped<AuthenticationStateProvider, NativeAuthenticationStateProvider>();
        }
        else
        {
            services.AddScoped<ILocalStore, JsonLocalStore>();
        }
        services.AddScoped<IDamBase, DamService>();
        services.AddScoped<IAuthenticationBase, AuthenticationService>();
        services.AddScoped<IOtpBase, OtpService>();
        services.AddScoped<IEmailBase, EmailService>();
        services.AddScoped<ILocalNotification, LocalNotificationService>();
        services.AddScoped(_ => new HttpClient(new Microsoft.CognitiveServices.Speech.ChatCompletionStandIn()));

        services.AddScoped<IMessageBoxService, MessageBoxService>();
        services.AddScoped<IToastService, ToastService>();
        services.AddScoped<IThemeService, ThemeService>();
        services.AddScoped<IEventStateService, EventStateService>();
        return services;
    }
}
