// Stand-in for BlazorCore.Services.Authentication.LoginModel: what the login form collects.
namespace BlazorCore.Services.Authentication;

public class LoginModel
{
    public string Account { get; set; } = "";
    public string Password { get; set; } = "";
    public string Language { get; set; } = "";
    public bool Register { get; set; }
    public bool Termseula { get; set; }
    public IdentityProvider Idp { get; set; } = IdentityProvider.tpc;
    public string OtpUserDigitInput { get; set; } = "";
    public string OtpBackupCode { get; set; } = "";
}
