// Stand-in for BlazorCore's security server, computed locally with System.Security.Cryptography:
// - DecryptPepperAsync(input) hides nothing: the key bytes are HMAC-SHA256(setting, input), where
//   the setting is the environment variable BLAZORCORE_PEPPER (empty when unset). Input "" gives
//   the app-wide pepper; a hex string from GenerateDeterministicPepperAsync gives a per-user key.
// - HashCredentialsAsync: PBKDF2-SHA256 (100 000 rounds) of the secret, salted with
//   HMAC-SHA256(pepper, account); HashUsernameAsync: HMAC-SHA256(pepper, account). Both hex.
// - GenerateDeterministicPepperAsync: SHA-256 of the seed, hex.
// - EncryptBase32SecretAsync: AES-GCM with the given key, Base32 text (see SecretBox).
using System.Security.Cryptography;
using System.Text;

namespace BlazorCore.Services.ServerShared;

internal sealed class SecurityServer : ISecurityServer
{
    internal const string PepperVariable = "BLAZORCORE_PEPPER";
    private static readonly byte[] Setting = Encoding.UTF8.GetBytes(Environment.GetEnvironmentVariable(PepperVariable) ?? "");

    public Task<byte[]> DecryptPepperAsync(string sealedPepper) =>
        Task.FromResult(HMACSHA256.HashData(Setting, Encoding.UTF8.GetBytes(sealedPepper ?? "")));

    public Task<string> HashCredentialsAsync(string secret, string account, byte[] pepper)
    {
        var salt = HMACSHA256.HashData(pepper, Encoding.UTF8.GetBytes(account ?? ""));
        var hash = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(secret ?? ""), salt, 100_000, HashAlgorithmName.SHA256, 32);
        return Task.FromResult(Convert.ToHexStringLower(hash));
    }

    public Task<string> HashUsernameAsync(string account, byte[] pepper) =>
        Task.FromResult(Convert.ToHexStringLower(HMACSHA256.HashData(pepper, Encoding.UTF8.GetBytes(account ?? ""))));

    public Task<string> GenerateDeterministicPepperAsync(string seed) =>
        Task.FromResult(SecurityHelp.ComputeSha256Hash(seed));

    public Task<string> EncryptBase32SecretAsync(string plainText, byte[] key) =>
        Task.FromResult(SecretBox.Encrypt(plainText ?? "", key));

    public void Dispose() { }
}
