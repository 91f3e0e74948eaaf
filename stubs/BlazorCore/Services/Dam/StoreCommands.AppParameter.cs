// Part of the data-store stand-in: the row commands on the AppParameter table (the app's own parameters).
// A row holds each "@Name" argument as column "Name"; UnixTS is its key. Columns are matched without
// regard to case, as the callers spell them both ways.
using System.Runtime.CompilerServices;

namespace BlazorCore.Services.Dam;

public static partial class StoreCommands
{
    [ModuleInitializer]
    internal static void AddAppParameterCommands()
    {
        All["Save>>AppParameter"] = (store, p) =>
        {
            var rows = store.Rows("AppParameter");
            rows.RemoveAll(r => Column(r, "UnixTS") == p.GetValueOrDefault("@UnixTS"));
            rows.Add(p.ToDictionary(a => a.Key.TrimStart('@'), a => a.Value));
            return new StoreResult { Value = p.GetValueOrDefault("@UnixTS"), Flag = true };
        };
        All["Select>>AppParameter"] = (store, p) => new StoreResult
        {
            Rows = [.. store.Rows("AppParameter").Where(r => p.All(a => Column(r, a.Key.TrimStart('@')) == a.Value))],
        };
        All["Delete>>AppParameter"] = (store, p) => new StoreResult
        {
            Flag = store.Rows("AppParameter").RemoveAll(r => Column(r, "UnixTS") == p.GetValueOrDefault("@UnixTS")) > 0,
        };
    }

    private static string? Column(Dictionary<string, string?> row, string name) =>
        row.FirstOrDefault(c => string.Equals(c.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
}
