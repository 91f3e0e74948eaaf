// Stand-in for BlazorCore's global-state initializer: lays the host's settings (sections "ConfigGeneral" and
// "ConfigWebapi" of the configuration) over the app's built-in configuration, so a host points the URLs
// at its own machine.
using Microsoft.Extensions.Configuration;

namespace BlazorCore.Services.GlobalState;

public interface IGlobalStateInitializer
{
    Task InitializeAsync();
}

public class GlobalStateInitializer(IGlobalStateBase globalState, IConfiguration configuration) : IGlobalStateInitializer
{
    public Task InitializeAsync()
    {
        configuration.GetSection("ConfigGeneral").Bind(globalState.ConfigGeneral);
        configuration.GetSection("ConfigWebapi").Bind(globalState.ConfigWebapi);
        return Task.CompletedTask;
    }
}
