// Stand-in for BlazorCore.Services.Authentication.ChangePasswordRequestModel: the fields of the
// change-password and change-PIN forms.
namespace BlazorCore.Services.Authentication;

public class ChangePasswordRequestModel
{
    public string Account { get; set; } = "";
    public string Password { get; set; } = "";
    public string NewPassword { get; set; } = "";
    public string NewPasswordRepeat { get; set; } = "";
}
