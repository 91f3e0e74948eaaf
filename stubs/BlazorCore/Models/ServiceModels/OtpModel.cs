// Stand-in for BlazorCore.Services.Otp.OtpModel: a generated OTP secret (or error) and its
// authenticator-app form (otpauth URI, QR code SVG, backup code).
namespace BlazorCore.Services.Otp;

public class OtpModel
{
    public string? err { get; set; }
    public string? secret { get; set; }
    public string OtpUri { get; set; } = "";
    public string QrSvg { get; set; } = "";
    public string BackupCode { get; set; } = "";
}
