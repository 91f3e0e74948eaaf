// Part of the data-store stand-in: the account panel's commands. The user's profile (AuthUsersExtend rows:
// UnixTS, AuthUsers_UnixTS, DisplayName, imgJpegThumbnail), the password change, the TOTP secret of the
// 2FA setup, and the deletion of the user's data or whole account.
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using BlazorCore.Services.ServerShared;
using OtpNet;

namespace BlazorCore.Services.Dam;

public static partial class StoreCommands
{
    [ModuleInitializer]
    internal static void AddAccountCommands()
    {
        All["Save>>AuthUsersExtend"] = SaveAuthUsersExtend;
        All["Delete>>AuthUsersExtend"] = (store, p) =>
            new StoreResult { Flag = store.Rows("AuthUsersExtend").RemoveAll(r => r.GetValueOrDefault("AuthUsers_UnixTS") == p.GetValueOrDefault("@AuthUsers_UnixTS")) > 0 };
        All["Select>>AuthUsersExtend"] = (store, p) =>
            new StoreResult { Rows = [.. store.Rows("AuthUsersExtend").Where(r => r.GetValueOrDefault("AuthUsers_UnixTS") == p.GetValueOrDefault("@AuthUsers_UnixTS"))] };
        All["ChangePassword>>AuthUsers"] = ChangePassword;
        All["GenerateOtp>>AuthUsers"] = (store, p) =>
        {
            if (ById(store, p.GetValueOrDefault("@AuthUsers_UnixTS")) is not { } row) return Fail(MSG_CODES.LOGIN_NO_ACCOUNT);
            // The secret stays on the account; from now on its sign-in asks for the code (or the backup code).
            row["OtpSecret"] = Base32Encoding.ToString(KeyGeneration.GenerateRandomKey(20));
            row["OtpBackupCode"] = SecurityHelp.ComputeSha256Hash(p.GetValueOrDefault("@OtpBackupCode") ?? "");
            row["TwoFA"] = "1";
            return new StoreResult { Value = row["OtpSecret"], Flag = true };
        };
        All["DeleteCloudData"] = (store, p) => new StoreResult { Value = DeleteUserData(store, p.GetValueOrDefault("@UnixTS")).ToString(), Flag = true };
        All["DeleteAccount"] = (store, p) =>
        {
            DeleteUserData(store, p.GetValueOrDefault("@UnixTS"));
            return new StoreResult { Flag = store.Rows("AuthUsers").RemoveAll(r => r.GetValueOrDefault("UnixTS") == p.GetValueOrDefault("@UnixTS")) > 0 };
        };
    }

    // One profile a user; an alias is one user's only ("Alias_Is_Already_Taken" in the value, no error).
    private static StoreResult SaveAuthUsersExtend(TableStore store, IReadOnlyDictionary<string, string?> p)
    {
        string? user = p.GetValueOrDefault("@AuthUsers_UnixTS"), alias = p.GetValueOrDefault("@DisplayName")?.Trim();
        if (ById(store, user) is null) return Fail(MSG_CODES.LOGIN_NO_ACCOUNT);
        var rows = store.Rows("AuthUsersExtend");
        if (!string.IsNullOrEmpty(alias) && rows.Any(r => r.GetValueOrDefault("AuthUsers_UnixTS") != user && string.Equals(r.GetValueOrDefault("DisplayName"), alias, StringComparison.OrdinalIgnoreCase)))
            return new StoreResult { Value = MSG_CODES.Alias_Is_Already_Taken.ToString() };
        rows.RemoveAll(r => r.GetValueOrDefault("AuthUsers_UnixTS") == user);
        rows.Add(new() { ["UnixTS"] = p.GetValueOrDefault("@UnixTS"), ["AuthUsers_UnixTS"] = user, ["DisplayName"] = alias, ["imgJpegThumbnail"] = p.GetValueOrDefault("@imgJpegThumbnail") });
        return new StoreResult { Value = p.GetValueOrDefault("@UnixTS"), Flag = true };
    }

    // "updated:1:<user>" with the right old password, "not_updated:-1:-1" for a provider's account.
    private static StoreResult ChangePassword(TableStore store, IReadOnlyDictionary<string, string?> p)
    {
        if (ById(store, p.GetValueOrDefault("@UnixTS")) is not { } row) return Fail(MSG_CODES.LOGIN_NO_ACCOUNT);
        if (row.GetValueOrDefault("IdP") != "tpc") return new StoreResult { Value = "not_updated:-1:-1" };
        if (row.GetValueOrDefault("EmailHash") != p.GetValueOrDefault("@EmailHash") || !PasswordMatches(row, p.GetValueOrDefault("@PasswordHash") ?? ""))
            return new StoreResult { Value = $"not_updated:0:{row["UnixTS"]}" };
        var salt = RandomNumberGenerator.GetBytes(16);
        row["PasswordSalt"] = Convert.ToHexString(salt);
        row["PasswordHash"] = HashPassword(p.GetValueOrDefault("@PasswordHashNew") ?? "", salt);
        return new StoreResult { Value = $"updated:1:{row["UnixTS"]}", Flag = true };
    }

    // Every row of the user's own data in any table but the accounts: a column named "...AuthUsers_UnixTS" holds the user.
    private static int DeleteUserData(TableStore store, string? user) => string.IsNullOrEmpty(user) ? 0 :
        store.TableNames().Where(t => t != "AuthUsers").Sum(t => store.Rows(t).RemoveAll(r =>
            r.Any(c => c.Key.EndsWith("AuthUsers_UnixTS", StringComparison.OrdinalIgnoreCase) && c.Value == user)));
}
