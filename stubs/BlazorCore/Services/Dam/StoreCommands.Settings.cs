// Part of the data-store stand-in: the settings editor's save of the user settings, rows of the AppParameter table
// (UnixTS, AuthUsers_UnixTS, Scope, ParameterName, ParameterValue, LastUpdateUnixTS), one per user, scope and name;
// they are read back with Select>>AppParameter.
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
            added |= rows.RemoveAll(r => Column(r, "AuthUsers_UnixTS") == item.AuthUsers_UnixTS &&
                Column(r, "Scope") == item.Scope && Column(r, "ParameterName") == item.ParameterName) == 0;
            rows.Add(new()
            {
                ["UnixTS"] = item.UnixTS, ["AuthUsers_UnixTS"] = item.AuthUsers_UnixTS, ["Scope"] = item.Scope,
                ["ParameterName"] = item.ParameterName, ["ParameterValue"] = item.ParameterValue, ["LastUpdateUnixTS"] = item.LastUpdateUnixTS.ToString(),
            });
        }
        return new StoreResult { Value = $"{(added ? "saved" : "updated")}:-1:{items.Count}" };
    }
}
