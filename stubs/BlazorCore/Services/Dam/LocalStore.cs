// Stand-in for BlazorCore's local store on the web: the same commands on tables kept in memory
// (LOCAL_STORAGE_TYPE.MEMORY) or in a JSON file per user (JSON_HYBRID), see IJsonHybridStorageBase.
using System.Text.Json;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.JsonHybridStorage;

namespace BlazorCore.Services.Dam;

public interface ILocalStore
{
    Task<StoreResult> Execute(string command, IReadOnlyDictionary<string, string?> parameters);
    Task Clear();
    Task Load();
}

public class JsonLocalStore(IGlobalStateBase globalState, JsonHybridStorage.JsonHybridStorage jsonStorage) : TableStore, ILocalStore
{
    private string? _loadedFrom;

    private string? FilePath => globalState.ConfigGeneral.LocalStorageType == LOCAL_STORAGE_TYPE.JSON_HYBRID ? jsonStorage.FilePath : null;

    protected override async Task Persist()
    {
        if (FilePath is { } path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            await File.WriteAllTextAsync(path, JsonSerializer.Serialize(Tables));
        }
    }

    protected override Task Prepare() => FilePath != _loadedFrom ? Load() : Task.CompletedTask;

    public async Task Load()
    {
        _loadedFrom = FilePath;
        Tables = FilePath is { } path && File.Exists(path)
            ? JsonSerializer.Deserialize<Dictionary<string, List<Dictionary<string, string?>>>>(await File.ReadAllTextAsync(path)) ?? []
            : [];
    }
}
