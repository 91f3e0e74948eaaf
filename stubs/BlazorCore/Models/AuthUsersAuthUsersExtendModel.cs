// Stand-in for BlazorCore.Models.AuthUsersAuthUsersExtendModel: a user row joined with its
// profile; the app only lists the type for JSON.
namespace BlazorCore.Models;

public class AuthUsersAuthUsersExtendModel
{
    public string UnixTS { get; set; } = "";
    public string DisplayName { get; set; } = "";
    public string imgJpegThumbnail { get; set; } = "";
}
