// Part of the data-store stand-in: the "@Case_" commands, by name.
namespace BlazorCore.Services.Dam;

public static partial class StoreCommands
{
    public static readonly Dictionary<string, Func<TableStore, IReadOnlyDictionary<string, string?>, StoreResult>> All =
        new(StringComparer.Ordinal);
}
