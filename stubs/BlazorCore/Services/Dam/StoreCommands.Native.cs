// Part of the data-store stand-in: the commands of the native app's paths. The local account check
// (account and password of a row of AuthUsers), the poll of a sign-in in the system browser (the row that
// the sign-in marked with the app's polling id, answered once), and the app's store links (AppParameter
// rows of scope "app": the cloud holds them, the app copies them into its local store).
using System.Runtime.CompilerServices;

namespace BlazorCore.Services.Dam;

public static partial class StoreCommands
{
    [ModuleInitializer]
    internal static void AddNativeCommands()
    {
        All["ExistsEmailHashPasswordHash>>AuthUsers"] = (store, p) => new StoreResult
        {
            Flag = FindAccount(store, p.GetValueOrDefault("@EmailHash")) is { } row && PasswordMatches(row, p.GetValueOrDefault("@PasswordHash") ?? ""),
        };
        All["SelectByIdPClientIdent>>AuthUsers"] = (store, p) =>
        {
            var ident = p.GetValueOrDefault("@IdPClientIdent");
            var row = string.IsNullOrEmpty(ident) ? null : store.Rows("AuthUsers").FirstOrDefault(r => r.GetValueOrDefault("IdPClientIdent") == ident);
            if (row is null) return Fail(MSG_CODES.POOLING_ID_NOT_FOUND);
            row["IdPClientIdent"] = null;
            return Token(row);
        };
        All["ExistsStoreUrl>>AppParameter"] = (store, p) => new StoreResult { Flag = StoreUrls(store).Any() };
        All["SelectStoreUrl>>AppParameter"] = (store, p) => new StoreResult { Rows = [.. StoreUrls(store)] };
    }

    private static IEnumerable<Dictionary<string, string?>> StoreUrls(TableStore store) =>
        store.Rows("AppParameter").Where(r => Column(r, "Scope") == "app");
}
