// Stand-in for BlazorCore's OTP service: asks the cloud store whether an account signs in with a second
// factor, and has it generate and keep the TOTP secret (with the backup code) of the 2FA setup.
using BlazorCore.Services.Dam;

namespace BlazorCore.Services.Otp;

public interface IOtpBase
{
    Task<bool> CheckServerLoginState(OtpParametersModel parameters);
    Task<OtpModel> GenerateOtpAsync(OtpParametersModel parameters);
}

public class OtpService(CloudStore cloud) : IOtpBase
{
    public async Task<bool> CheckServerLoginState(OtpParametersModel parameters)
    {
        var result = await cloud.Execute("CheckServerLoginState>>AuthUsers",
            new Dictionary<string, string?> { ["@Account"] = parameters.Account });
        return result.Flag;
    }

    public async Task<OtpModel> GenerateOtpAsync(OtpParametersModel parameters)
    {
        var result = await cloud.Execute("GenerateOtp>>AuthUsers", new Dictionary<string, string?>
        {
            ["@AuthUsers_UnixTS"] = parameters.AuthUsers_UnixTS, ["@OtpBackupCode"] = parameters.OtpBackupCode,
        });
        return new OtpModel { err = result.Error, secret = result.Value };
    }
}
