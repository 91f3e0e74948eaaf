// Stand-in for BlazorCore.Models.AuthUsersExtendModel: a user's public profile (alias and
// thumbnail), row of the AuthUsersExtend table.
namespace BlazorCore.Models;

public class AuthUsersExtendModel
{
    public string UnixTS { get; set; } = "";
    public string AuthUsers_UnixTS { get; set; } = "";
    public string DisplayName { get; set; } = "";
    public string imgJpegThumbnail { get; set; } = "";
}
