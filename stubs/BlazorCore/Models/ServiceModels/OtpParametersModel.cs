// Stand-in for BlazorCore.Services.Otp.OtpParametersModel: the inputs of an OTP check, OTP setup
// or 2FA reset.
namespace BlazorCore.Services.Otp;

public class OtpParametersModel
{
    public string UnixTS { get; set; } = "";
    public string AuthUsers_UnixTS { get; set; } = "";
    public string Account { get; set; } = "";
    public string Password { get; set; } = "";
    public string OtpUserDigitInput { get; set; } = "";
    public string OtpBackupCode { get; set; } = "";

    public void Reset()
    {
        UnixTS = AuthUsers_UnixTS = Account = Password = OtpUserDigitInput = OtpBackupCode = "";
    }
}
