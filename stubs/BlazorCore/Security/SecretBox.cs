// Part of the BlazorCore security stand-in: AES-GCM encryption of short texts to Base32
// (nonce 12 bytes + ciphertext + tag 16 bytes), and the matching decryption. A key that is not
// 16/24/32 bytes long is first hashed with SHA-256.
using System.Security.Cryptography;
using System.Text;

namespace BlazorCore.Services.ServerShared;

internal static class SecretBox
{
    private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

    public static string Encrypt(string plainText, byte[] key)
    {
        var plain = Encoding.UTF8.GetBytes(plainText);
        var box = new byte[12 + plain.Length + 16];
        RandomNumberGenerator.Fill(box.AsSpan(0, 12));
        using var aes = new AesGcm(Key(key), 16);
        aes.Encrypt(box.AsSpan(0, 12), plain, box.AsSpan(12, plain.Length), box.AsSpan(12 + plain.Length));
        return ToBase32(box);
    }

    // False when the text is no box or was made with another key.
    public static bool TryDecrypt(string? base32, byte[] key, out string plainText)
    {
        plainText = "";
        var box = FromBase32(base32 ?? "");
        if (box is null || box.Length < 28) return false;
        var plain = new byte[box.Length - 28];
        try
        {
            using var aes = new AesGcm(Key(key), 16);
            aes.Decrypt(box.AsSpan(0, 12), box.AsSpan(12, plain.Length), box.AsSpan(12 + plain.Length), plain);
        }
        catch (CryptographicException)
        {
            return false;
        }
        plainText = Encoding.UTF8.GetString(plain);
        return true;
    }

    private static byte[] Key(byte[] key) => key.Length is 16 or 24 or 32 ? key : SHA256.HashData(key);

    private static string ToBase32(byte[] data)
    {
        var sb = new StringBuilder((data.Length * 8 + 4) / 5);
        int buffer = 0, bits = 0;
        foreach (var b in data)
        {
            buffer = (buffer << 8) | b;
            bits += 8;
            while (bits >= 5)
            {
                sb.Append(Alphabet[(buffer >> (bits - 5)) & 31]);
                bits -= 5;
            }
        }
        if (bits > 0) sb.Append(Alphabet[(buffer << (5 - bits)) & 31]);
        return sb.ToString();
    }

    private static byte[]? FromBase32(string text)
    {
        var bytes = new List<byte>(text.Length * 5 / 8);
        int buffer = 0, bits = 0;
        foreach (var c in text.TrimEnd('=').ToUpperInvariant())
        {
            var v = Alphabet.IndexOf(c);
            if (v < 0) return null;
            buffer = (buffer << 5) | v;
            bits += 5;
            if (bits >= 8)
            {
                bytes.Add((byte)(buffer >> (bits - 8)));
                bits -= 8;
            }
        }
        return [.. bytes];
    }
}
