namespace galteVio.Shared.Pages.Common.Otp;

/// <summary>What the 2FA setup shows: the QR code, the otpauth URI and the backup code.</summary>
public class OtpSetupDataModel
{
    public string QrSvg { get; set; } = string.Empty;
    public string OtpUri { get; set; } = string.Empty;
    public string BackupCode { get; set; } = string.Empty;
}

/// <summary>How the 2FA setup dialog was closed.</summary>
public class OtpSetupResultModel
{
    public bool IsAccepted { get; set; }
}
