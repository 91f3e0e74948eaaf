// Stand-in for BlazorCore's OTP service: asks the cloud store whether an account signs in with a second
// factor, and generates the TOTP secret, URI, QR code and backup code for the 2FA setup.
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
        return result.Error is null ? result.Flag : throw new InvalidOperationException(result.Error);
    }

    public Task<OtpModel> GenerateOtpAsync(OtpParametersModel parameters) =>
        throw new NotSupportedException("2FA setup is not available yet.");
}
