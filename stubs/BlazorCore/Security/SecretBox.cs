// Part of the BlazorCore security stand-in: AES-GCM encryption of short texts to Base32
// (nonce 12 bytes + ciphertext + tag 16 bytes; Otp.NET's Base32), and the matching decryption.
using System.Security.Cryptography;
using System.Text;
using OtpNet;

namespace BlazorCore.Services.ServerShared;

internal static class SecretBox
{
    public static string Encrypt(string plainText, byte[] key)
    {
        var plain = Encoding.UTF8.GetBytes(plainText);
        var box = new byte[12 + plain.Length + 16];
        RandomNumberGenerator.Fill(box.AsSpan(0, 12));
        using var aes = new AesGcm(key, 16);
        aes.Encrypt(box.AsSpan(0, 12), plain, box.AsSpan(12, plain.Length), box.AsSpan(12 + plain.Length));
        return Base32Encoding.ToString(box);
    }

    // False when the text is no box or was made with another key.
    public static bool TryDecrypt(string? base32, byte[] key, out string plainText)
    {
        plainText = "";
        byte[] box;
        try { box = Base32Encoding.ToBytes(base32); }
        catch (ArgumentException) { return false; }
        if (box.Length < 28) return false;
        var plain = new byte[box.Length - 28];
        try
        {
            using var aes = new AesGcm(key, 16);
            aes.Decrypt(box.AsSpan(0, 12), box.AsSpan(12, plain.Length), box.AsSpan(12 + plain.Length), plain);
        }
        catch (CryptographicException)
        {
            return false;
        }
        plainText = Encoding.UTF8.GetString(plain);
        return true;
    }
}
