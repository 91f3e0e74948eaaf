// Part of the data-store stand-in: the sharing commands. Tables and their rows:
// AuthUsersExtend (a user's alias: UnixTS, AuthUsers_UnixTS, DisplayName, imgJpegThumbnail);
// SharingUsers (a request from AuthUsers_UnixTS to AuthUsers_ShareTo_UnixTS: UnixTS, SharingStatus 0 asked,
// 1 accepted, 2 rejected); AuthUsersTodo (an item Todo_UnixTS shared from AuthUsers_ShareFrom_UnixTS with
// AuthUsers_UnixTS); Todo (an item: UnixTS, Title, Text).
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace BlazorCore.Services.Dam;

public static partial class StoreCommands
{
    [ModuleInitializer]
    internal static void AddSharingCommands()
    {
        All["SelectByDisplayName>>AuthUsersExtend"] = (store, p) => new StoreResult
        {
            Rows = [.. store.Rows("AuthUsersExtend").Where(r => !string.IsNullOrEmpty(p.GetValueOrDefault("@DisplayName")) &&
                string.Equals(r.GetValueOrDefault("DisplayName"), p.GetValueOrDefault("@DisplayName"), StringComparison.OrdinalIgnoreCase)).Take(1)],
        };
        All["Select>>SharingUsers"] = SelectSharingUsers;
        All["Save>>SharingUsers"] = (store, p) =>
        {
            store.Rows("SharingUsers").Add(new()
            {
                ["UnixTS"] = p.GetValueOrDefault("@UnixTS"), ["AuthUsers_UnixTS"] = p.GetValueOrDefault("@AuthUsers_UnixTS"),
                ["AuthUsers_ShareTo_UnixTS"] = p.GetValueOrDefault("@AuthUsers_ShareTo_UnixTS"), ["SharingStatus"] = p.GetValueOrDefault("@SharingStatus") ?? "0",
            });
            return new StoreResult { Value = p.GetValueOrDefault("@UnixTS") };
        };
        All["ChangeSharingStatus>>SharingUsers"] = (store, p) =>
        {
            var row = store.Rows("SharingUsers").FirstOrDefault(r => r["UnixTS"] == p.GetValueOrDefault("@UnixTS") &&
                (!p.ContainsKey("@AuthUsers_UnixTS") || r["AuthUsers_UnixTS"] == p["@AuthUsers_UnixTS"]));
            if (row is null) return Fail(MSG_CODES.SQLITE_NO_RESULTS);
            row["SharingStatus"] = p.GetValueOrDefault("@SharingStatus");
            return new StoreResult { Value = row["UnixTS"] };
        };
        All["Delete>>SharingUsers"] = (store, p) =>
        {
            string? user = p.GetValueOrDefault("@AuthUsers_UnixTS");
            return store.Rows("SharingUsers").RemoveAll(r => r["UnixTS"] == p.GetValueOrDefault("@UnixTS") &&
                (r["AuthUsers_UnixTS"] == user || r["AuthUsers_ShareTo_UnixTS"] == user)) > 0
                ? new StoreResult() : Fail(MSG_CODES.SQLITE_NO_RESULTS);
        };
        All["Save>>AuthUsersTodo"] = SaveAuthUsersTodo;
        All["Select>>AuthUsersTodo"] = (store, p) => new StoreResult
        {
            Rows = [.. store.Rows("AuthUsersTodo").Where(r => r["Todo_UnixTS"] == p.GetValueOrDefault("@Todo_UnixTS"))],
        };
        All["SharingInfoByUnixTS>>Todo"] = (store, p) =>
            store.Rows("Todo").FirstOrDefault(r => r.GetValueOrDefault("UnixTS") == p.GetValueOrDefault("@UnixTS")) is { } todo
                ? new StoreResult { Value = todo.GetValueOrDefault("Title") + ": " + todo.GetValueOrDefault("Text") }
                : Fail(MSG_CODES.SQLITE_NO_RESULTS);
    }

    // The user's requests, sent and received, each with the other user's id, alias and picture.
    private static StoreResult SelectSharingUsers(TableStore store, IReadOnlyDictionary<string, string?> p)
    {
        string? user = p.GetValueOrDefault("@AuthUsers_UnixTS");
        var aliases = store.Rows("AuthUsersExtend");
        return new StoreResult
        {
            Rows = [.. store.Rows("SharingUsers").Where(r => r["AuthUsers_UnixTS"] == user || r["AuthUsers_ShareTo_UnixTS"] == user).Select(r =>
            {
                var other = r["AuthUsers_UnixTS"] == user ? r["AuthUsers_ShareTo_UnixTS"] : r["AuthUsers_UnixTS"];
                var alias = aliases.FirstOrDefault(a => a.GetValueOrDefault("AuthUsers_UnixTS") == other);
                return new Dictionary<string, string?>(r)
                {
                    ["Int__AuthUsers_UnixTS"] = other, ["Int__Alias"] = alias?.GetValueOrDefault("DisplayName") ?? "",
                    ["Int__AliasImgJpegThumbnail"] = alias?.GetValueOrDefault("imgJpegThumbnail") ?? "",
                };
            })],
        };
    }

    // "@SharingUsersUnixTS": a JSON list of { IsChecked "1"/"0", AuthUsers_UnixTS, AuthUsers_ShareFrom_UnixTS, UnixTS }
    // for the item "@Todo_UnixTS"; a ticked user gets the item, an unticked one loses it.
    private static StoreResult SaveAuthUsersTodo(TableStore store, IReadOnlyDictionary<string, string?> p)
    {
        string? todo = p.GetValueOrDefault("@Todo_UnixTS"), json = p.GetValueOrDefault("@SharingUsersUnixTS");
        var choices = string.IsNullOrEmpty(json) ? [] : JsonSerializer.Deserialize<List<Dictionary<string, string?>>>(json) ?? [];
        var rows = store.Rows("AuthUsersTodo");
        foreach (var choice in choices)
        {
            rows.RemoveAll(r => r["Todo_UnixTS"] == todo && r["AuthUsers_UnixTS"] == choice.GetValueOrDefault("AuthUsers_UnixTS"));
            if (choice.GetValueOrDefault("IsChecked") == "1")
                rows.Add(new()
                {
                    ["UnixTS"] = choice.GetValueOrDefault("UnixTS"), ["Todo_UnixTS"] = todo,
                    ["AuthUsers_UnixTS"] = choice.GetValueOrDefault("AuthUsers_UnixTS"), ["AuthUsers_ShareFrom_UnixTS"] = choice.GetValueOrDefault("AuthUsers_ShareFrom_UnixTS"),
                });
        }
        return new StoreResult { Value = choices.Count(c => c.GetValueOrDefault("IsChecked") == "1").ToString() };
    }
}
