// Stand-in for BlazorCore's data access manager (DAM): hands each "@Case_" command to the cloud store
// and/or the local store. "cmd_no_local" keeps a command off the local store, "cmd_no_cloud" off the
// cloud; otherwise the storage location decides.
using BlazorCore.Services.AppState;
using BlazorCore.Services.SqlClient;

namespace BlazorCore.Services.Dam;

public enum LOCAL_STORAGE_TYPE { MEMORY, JSON_HYBRID, SqLite }

public interface IDamBase
{
    Task<ScalarModel?> Scalar(Dictionary<string, string> parameters);
    Task<ScalarModel?> Save(Dictionary<string, string?> parameters);
    Task<ScalarModel?> ExecQuery(Dictionary<string, string?> parameters);
    Task<ReadModel<T>?> ReadData<T>(Dictionary<string, string> parameters);
    Task<ClientStorageModel> GetTokenTPC(Dictionary<string, string> parameters);
    Task<ClientStorageModel> GetTokenIDP(Dictionary<string, string> parameters);
    Task DeleteData();
    Task LoadJsonStorage();
}

public class DamService(CloudStore cloud, ILocalStore local, IAppStateBase appState) : IDamBase
{
    private async Task<StoreResult> Run(IDictionary<string, string?> parameters)
    {
        var command = parameters.TryGetValue("@Case_", out var c) ? c ?? string.Empty : string.Empty;
        var args = parameters.Where(p => p.Key != "@Case_" && !p.Key.StartsWith("cmd_")).ToDictionary(p => p.Key, p => p.Value);
        // Cloud_UseLastAppStateFromLocalStorage: the app's own parameters stay in the local store.
        bool appStateLocal = appState.StorageLocation == STORAGE_LOCATION.Cloud_UseLastAppStateFromLocalStorage
            && command.EndsWith(">>AppParameter") && !parameters.Keys.Any(k => k.StartsWith("cmd_"));
        bool useCloud = !parameters.ContainsKey("cmd_no_cloud") && appState.StorageLocation != STORAGE_LOCATION.LOCAL && !appStateLocal;
        bool useLocal = !parameters.ContainsKey("cmd_no_local") && appState.StorageLocation is STORAGE_LOCATION.LOCAL or STORAGE_LOCATION.CLOUD_LOCAL
            || parameters.ContainsKey("cmd_no_cloud") || appStateLocal;
        try
        {
            StoreResult? result = null;
            if (useCloud) result = await cloud.Execute(command, args);
            if (useLocal)
            {
                var localResult = await local.Execute(command, args);
                result ??= localResult;
            }
            return result ?? new StoreResult { Error = "No store for this storage location" };
        }
        catch (Exception ex)
        {
            return new StoreResult { Error = ex.Message };
        }
    }

    private static ScalarModel ToScalar(StoreResult r) =>
        new() { out_err = r.Error, out_value_str = r.Value, out_value_bool = r.Flag };

    public async Task<ScalarModel?> Scalar(Dictionary<string, string> parameters) => ToScalar(await Run(parameters!));
    public async Task<ScalarModel?> Save(Dictionary<string, string?> parameters) => ToScalar(await Run(parameters));
    public async Task<ScalarModel?> ExecQuery(Dictionary<string, string?> parameters) => ToScalar(await Run(parameters));

    public async Task<ReadModel<T>?> ReadData<T>(Dictionary<string, string> parameters)
    {
        var r = await Run(parameters!);
        var json = System.Text.Json.JsonSerializer.Serialize(r.Rows);
        return new ReadModel<T>
        {
            out_err = r.Error,
            out_list = System.Text.Json.JsonSerializer.Deserialize<List<T>>(json, StoreResult.JsonOptions) ?? [],
        };
    }

    public async Task<ClientStorageModel> GetTokenTPC(Dictionary<string, string> parameters) => ToToken(await Run(parameters!));
    public async Task<ClientStorageModel> GetTokenIDP(Dictionary<string, string> parameters) => ToToken(await Run(parameters!));

    private static ClientStorageModel ToToken(StoreResult r) => new()
    {
        out_err = r.Error ?? string.Empty,
        WebApiToken = r.Rows.FirstOrDefault()?.GetValueOrDefault("WebApiToken") ?? string.Empty,
        UnixTS = r.Rows.FirstOrDefault()?.GetValueOrDefault("UnixTS") ?? string.Empty,
    };

    public Task DeleteData() => local.Clear();
    public Task LoadJsonStorage() => local.Load();
}
