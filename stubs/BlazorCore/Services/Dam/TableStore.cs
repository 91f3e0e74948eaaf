// Part of the data-store stand-in: tables of rows (column -> value) and the "Verb>>Table" commands the
// app sends, executed against them. The cloud stand-in and the local stores share this executor.
namespace BlazorCore.Services.Dam;

public abstract class TableStore
{
    private readonly SemaphoreSlim _lock = new(1, 1);
    protected Dictionary<string, List<Dictionary<string, string?>>> Tables { get; set; } = [];

    internal List<Dictionary<string, string?>> Rows(string name) =>
        Tables.TryGetValue(name, out var rows) ? rows : Tables[name] = [];

    /// <summary>Reads the tables from wherever the store keeps them, before a command runs.</summary>
    protected virtual Task Prepare() => Task.CompletedTask;

    /// <summary>Writes the tables wherever the store keeps them.</summary>
    protected virtual Task Persist() => Task.CompletedTask;

    public async Task<StoreResult> Execute(string command, IReadOnlyDictionary<string, string?> parameters)
    {
        await _lock.WaitAsync();
        try
        {
            await Prepare();
            if (!StoreCommands.All.TryGetValue(command, out var handler))
                return new StoreResult { Error = $"Unknown command: {command}" };
            var result = handler(this, parameters);
            await Persist();
            return result;
        }
        finally
        {
            _lock.Release();
        }
    }

    internal List<string> TableNames() => [.. Tables.Keys];

    /// <summary>Empties the tables held in memory; what a store has written stays.</summary>
    public Task Clear()
    {
        Tables.Clear();
        return Task.CompletedTask;
    }
}
