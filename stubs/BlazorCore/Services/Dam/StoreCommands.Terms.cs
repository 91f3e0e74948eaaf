// Part of the data-store stand-in: the start-up's terms check on the users table (column TermsAccepted, "1" once
// accepted, as Register>>AuthUsers writes it; a user is found by UnixTS).
using System.Runtime.CompilerServices;

namespace BlazorCore.Services.Dam;

public static partial class StoreCommands
{
    [ModuleInitializer]
    internal static void AddTermsCommands()
    {
        All["SelectTermsAccepted>>AuthUsers"] = (store, p) =>
        {
            var accepted = TermsUser(store, p.GetValueOrDefault("@AuthUsers_UnixTS"))?.GetValueOrDefault("TermsAccepted");
            return new StoreResult { Value = accepted, Flag = accepted == "1" };
        };
        All["UpdateTermsAccepted>>AuthUsers"] = (store, p) =>
        {
            if (TermsUser(store, p.GetValueOrDefault("@UnixTS")) is not { } user) return new StoreResult { Error = "Unknown user" };
            user["TermsAccepted"] = "1";
            return new StoreResult { Value = "1", Flag = true };
        };
    }

    private static Dictionary<string, string?>? TermsUser(TableStore store, string? unixTS) =>
        string.IsNullOrEmpty(unixTS) ? null : store.Rows("AuthUsers").FirstOrDefault(r => r.GetValueOrDefault("UnixTS") == unixTS);
}
