// Part of the data-store stand-in: the sign-in commands on the AuthUsers table.
// A row: UnixTS (the user's id), IdP, EmailHash (own account name) or IdPUser (a provider's user),
// PasswordSalt + PasswordHash (PBKDF2-SHA256), TermsAccepted, WebApiToken, and for 2FA
// TwoFA ("1" = on), OtpSecret (Base32 TOTP secret) and OtpBackupCode (SHA-256 hex of the backup code).
// Errors are MSG_CODES names, as the callers parse them.
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using BlazorCore.Services.ServerShared;
using OtpNet;

namespace BlazorCore.Services.Dam;

public static partial class StoreCommands
{
    [ModuleInitializer]
    internal static void AddAuthUsersCommands()
    {
        All["Register>>AuthUsers"] = RegisterOrLogin;
        All["CheckServerLoginState>>AuthUsers"] = (store, p) =>
            new StoreResult { Flag = FindAccount(store, p.GetValueOrDefault("@Account"))?.GetValueOrDefault("TwoFA") == "1" };
        All["SignInExternal>>AuthUsers"] = SignInExternal;
        All["SelectByUnixTS>>AuthUsers"] = (store, p) => ById(store, p.GetValueOrDefault("@UnixTS")) is { } row ? Token(row) : Fail(MSG_CODES.LOGIN_NO_ACCOUNT);
        All["SelectTermsAccepted>>AuthUsers"] = (store, p) => ById(store, p.GetValueOrDefault("@AuthUsers_UnixTS")) is { } row
            ? new StoreResult { Value = row.GetValueOrDefault("TermsAccepted") ?? "0", Flag = row.GetValueOrDefault("TermsAccepted") == "1" }
            : Fail(MSG_CODES.LOGIN_NO_ACCOUNT);
        All["UpdateTermsAccepted>>AuthUsers"] = (store, p) => ById(store, p.GetValueOrDefault("@UnixTS")) is { } row
            ? new StoreResult { Value = row["TermsAccepted"] = "1", Flag = true }
            : Fail(MSG_CODES.LOGIN_NO_ACCOUNT);
    }

    // "@Int__Registration" 1 creates the account, 0 checks password and second factor; both answer the token.
    private static StoreResult RegisterOrLogin(TableStore store, IReadOnlyDictionary<string, string?> p)
    {
        string? account = p.GetValueOrDefault("@EmailHash"), password = p.GetValueOrDefault("@PasswordHash");
        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password)) return Fail(MSG_CODES.LOGIN_MISSING_ACCOUNT_HASH_OR_PASSWORD_HASH);
        var row = FindAccount(store, account);
        if (p.GetValueOrDefault("@Int__Registration") == "1")
        {
            if (row is not null) return Fail(MSG_CODES.SQLITE_EXCEPTION_DATA_ALREADY_EXISTS);
            var salt = RandomNumberGenerator.GetBytes(16);
            row = new()
            {
                ["UnixTS"] = string.IsNullOrEmpty(p.GetValueOrDefault("@UnixTS")) ? NewId() : p["@UnixTS"],
                ["IdP"] = p.GetValueOrDefault("@IdP") ?? "tpc", ["EmailHash"] = account,
                ["PasswordSalt"] = Convert.ToHexString(salt), ["PasswordHash"] = HashPassword(password, salt),
                ["TermsAccepted"] = p.GetValueOrDefault("@TermsAccepted") ?? "0",
                ["TwoFA"] = p.GetValueOrDefault("@Int__TwoFA") ?? "0", ["WebApiToken"] = NewToken(),
            };
            store.Rows("AuthUsers").Add(row);
            return Token(row);
        }
        if (row is null || !PasswordMatches(row, password)) return Fail(MSG_CODES.LOGIN_NO_ACCOUNT);
        if (row.GetValueOrDefault("TwoFA") != "1") return Token(row);

        string? code = p.GetValueOrDefault("tmp_userinputiode"), backupCode = p.GetValueOrDefault("@OtpBackupCode");
        if (!string.IsNullOrEmpty(backupCode))
        {
            // The backup code signs in once and turns 2FA off.
            if (SecurityHelp.ComputeSha256Hash(backupCode) != row.GetValueOrDefault("OtpBackupCode")) return Fail(MSG_CODES.LOGIN_2FA_DISABLED_FAILED);
            row["TwoFA"] = "0";
            row["OtpSecret"] = row["OtpBackupCode"] = null;
            return Token(row);
        }
        if (string.IsNullOrEmpty(code)) return Fail(MSG_CODES.LOGIN_2FA_MISSING);
        if (row.GetValueOrDefault("OtpSecret") is not { Length: > 0 } secret) return Fail(MSG_CODES.LOGIN_NO_OTP_RESULTS);
        return new Totp(Base32Encoding.ToBytes(secret)).VerifyTotp(code, out _, VerificationWindow.RfcSpecifiedNetworkDelay)
            ? Token(row) : Fail(MSG_CODES.LOGIN_2FA_FAILED);
    }

    // A user of an external provider ("@IdP", "@IdPUser"): found, or created on the first sign-in.
    private static StoreResult SignInExternal(TableStore store, IReadOnlyDictionary<string, string?> p)
    {
        string? idp = p.GetValueOrDefault("@IdP"), user = p.GetValueOrDefault("@IdPUser");
        if (string.IsNullOrEmpty(idp) || string.IsNullOrEmpty(user)) return Fail(MSG_CODES.EXTERNAL_LOGIN_UID_NOT_FOUND);
        var rows = store.Rows("AuthUsers");
        var row = rows.FirstOrDefault(r => r.GetValueOrDefault("IdP") == idp && r.GetValueOrDefault("IdPUser") == user);
        if (row is null)
        {
            row = new() { ["UnixTS"] = NewId(), ["IdP"] = idp, ["IdPUser"] = user, ["TwoFA"] = "0", ["WebApiToken"] = NewToken() };
            rows.Add(row);
        }
        // A sign-in started by a native app ("@IdPClientIdent", its polling id) is kept for the app's poll.
        if (!string.IsNullOrEmpty(p.GetValueOrDefault("@IdPClientIdent"))) row["IdPClientIdent"] = p["@IdPClientIdent"];
        return Token(row);
    }

    private static Dictionary<string, string?>? FindAccount(TableStore store, string? account) =>
        string.IsNullOrEmpty(account) ? null : store.Rows("AuthUsers").FirstOrDefault(r => r.GetValueOrDefault("EmailHash") == account);

    private static Dictionary<string, string?>? ById(TableStore store, string? unixTS) =>
        string.IsNullOrEmpty(unixTS) ? null : store.Rows("AuthUsers").FirstOrDefault(r => r.GetValueOrDefault("UnixTS") == unixTS);

    internal static string HashPassword(string password, byte[] salt) =>
        Convert.ToHexString(Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password), salt, 100_000, HashAlgorithmName.SHA256, 32));

    internal static bool PasswordMatches(Dictionary<string, string?> row, string password) =>
        row.GetValueOrDefault("PasswordSalt") is { } salt && row.GetValueOrDefault("PasswordHash") is { } hash &&
        CryptographicOperations.FixedTimeEquals(Convert.FromHexString(hash), Convert.FromHexString(HashPassword(password, Convert.FromHexString(salt))));

    private static string NewId() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString() + RandomNumberGenerator.GetInt32(100, 1000);
    private static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
    private static StoreResult Fail(MSG_CODES code) => new() { Error = code.ToString() };

    private static StoreResult Token(Dictionary<string, string?> row) => new()
    {
        Value = row["UnixTS"],
        Flag = true,
        Rows = [new() { ["WebApiToken"] = row["WebApiToken"], ["UnixTS"] = row["UnixTS"], ["IdP"] = row["IdP"], ["TwoFA"] = row.GetValueOrDefault("TwoFA") }],
    };
}
