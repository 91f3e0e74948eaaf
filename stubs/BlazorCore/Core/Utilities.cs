// Stand-in for BlazorCore's Utilities: MIME type of base64 image data (from its magic bytes) and
// random backup codes.
using System.Security.Cryptography;

namespace BlazorCore;

public static class Utilities
{
    public static string DetectMimeFromBase64(string base64)
    {
        if (string.IsNullOrWhiteSpace(base64))
            return "application/octet-stream";

        // 16 base64 characters give the first 12 bytes, enough for every signature below.
        var text = base64.Trim();
        var head = text[..Math.Min(16, text.Length / 4 * 4)];
        var bytes = new byte[12];
        if (!Convert.TryFromBase64String(head, bytes, out var n))
            return "application/octet-stream";
        var b = bytes.AsSpan(0, n);

        if (b.StartsWith((byte[])[0xFF, 0xD8, 0xFF])) return "image/jpeg";
        if (b.StartsWith((byte[])[0x89, 0x50, 0x4E, 0x47])) return "image/png";
        if (b.StartsWith("GIF8"u8)) return "image/gif";
        if (b.StartsWith("BM"u8)) return "image/bmp";
        if (b.StartsWith("RIFF"u8) && b.Length >= 12 && b[8..12].SequenceEqual("WEBP"u8)) return "image/webp";
        if (b.StartsWith("<svg"u8) || b.StartsWith("<?xml"u8)) return "image/svg+xml";
        return "application/octet-stream";
    }

    // 16 characters without look-alikes (no 0/O, 1/I/L).
    public static string GenerateBackupCode() =>
        RandomNumberGenerator.GetString("ABCDEFGHJKMNPQRSTUVWXYZ23456789", 16);
}
