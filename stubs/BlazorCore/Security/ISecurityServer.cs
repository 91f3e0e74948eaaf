// Stand-in for BlazorCore.Services.ServerShared.ISecurityServer: the app's hashing and secret
// encryption helpers (peppers, credential hashes, Base32 ciphertexts).
namespace BlazorCore.Services.ServerShared;

public interface ISecurityServer : IDisposable
{
    Task<byte[]> DecryptPepperAsync(string sealedPepper);
    Task<string> HashCredentialsAsync(string secret, string account, byte[] pepper);
    Task<string> HashUsernameAsync(string account, byte[] pepper);
    Task<string> GenerateDeterministicPepperAsync(string seed);
    Task<string> EncryptBase32SecretAsync(string plainText, byte[] key);
}
