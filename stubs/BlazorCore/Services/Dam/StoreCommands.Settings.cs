// Part of the data-store stand-in: the user settings, rows of the AppParameter table (UnixTS, AuthUsers_UnixTS,
// Scope, ParameterName, ParameterValue, LastUpdateUnixTS), one per user, scope and name.
using System.Runtime.CompilerServices;
using System.Text.Json;
using BlazorCore.Models;

namespace BlazorCore.Services.Dam;

public static partial class StoreCommands
{
    [ModuleInitializer]
    internal static void AddSettingsCommands()
    {
        All["SaveJson>>AppParameter"] = SaveJsonAppParameter;
        // Sent by the app initializer (stand-in) to load the user's settings at start.
        All["SelectSettings>>AppParameter"] = (store, p) => new StoreResult
        {
            Rows = [.. store.Rows("AppParameter").Where(r => r.GetValueOrDefault("AuthUsers_UnixTS") == p.GetValueOrDefault("@AuthUsers_UnixTS") &&
                r.GetValueOrDefault("Scope") == p.GetValueOrDefault("@Scope"))],
        };
    }

    // "@Json": a JSON list of AppParameterModel; each replaces the user's row of that scope and name, or is added.
    // Answers "saved:-1:<count>" when a row was added, otherwise "updated:-1:<count>".
    private static StoreResult SaveJsonAppParameter(TableStore store, IReadOnlyDictionary<string, string?> p)
    {
        if (string.IsNullOrEmpty(p.GetValueOrDefault("@Json"))) return Fail(MSG_CODES.SQLITE_EXCEPTION_JSON_DATA_STRING_EMPTY);
        var items = JsonSerializer.Deserialize<List<AppParameterModel>>(p["@Json"]!) ?? [];
        var rows = store.Rows("AppParameter");
        var added = false;
        foreach (var item in items)
        {
            added |= rows.RemoveAll(r => r.GetValueOrDefault("AuthUsers_UnixTS") == item.AuthUsers_UnixTS &&
                r.GetValueOrDefault("Scope") == item.Scope && r.GetValueOrDefault("ParameterName") == item.ParameterName) == 0;
            rows.Add(new()
            {
                ["UnixTS"] = item.UnixTS, ["AuthUsers_UnixTS"] = item.AuthUsers_UnixTS, ["Scope"] = item.Scope,
                ["ParameterName"] = item.ParameterName, ["ParameterValue"] = item.ParameterValue, ["LastUpdateUnixTS"] = item.LastUpdateUnixTS.ToString(),
            });
        }
        return new StoreResult { Value = $"{(added ? "saved" : "updated")}:-1:{items.Count}" };
    }
}
