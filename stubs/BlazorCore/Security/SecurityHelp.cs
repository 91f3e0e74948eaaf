// Stand-in for BlazorCore.Services.ServerShared.SecurityHelp: plain SHA-256 hashing of a text (hex).
using System.Security.Cryptography;
using System.Text;

namespace BlazorCore.Services.ServerShared;

public static class SecurityHelp
{
    public static string ComputeSha256Hash(string rawData) =>
        Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(rawData ?? "")));
}
