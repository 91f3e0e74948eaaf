// Stand-in for BlazorCore's global state: the app's general and web-API configuration.
using BlazorCore.Services.AppState;
using BlazorCore.Services.GlobalState.Model;

namespace BlazorCore.Services.GlobalState;

public interface IGlobalStateBase
{
    ConfigGeneralModel ConfigGeneral { get; }
    ConfigWebapiModel ConfigWebapi { get; }
    void GlobalInit(ConfigGeneralModel configGeneral, ConfigWebapiModel configWebapi, CatalogModel catalog);
}

public class GlobalState : IGlobalStateBase
{
    public ConfigGeneralModel ConfigGeneral { get; private set; } = new();
    public ConfigWebapiModel ConfigWebapi { get; private set; } = new();

    public void GlobalInit(ConfigGeneralModel configGeneral, ConfigWebapiModel configWebapi, CatalogModel catalog)
    {
        ConfigGeneral = configGeneral;
        ConfigWebapi = configWebapi;
    }
}
