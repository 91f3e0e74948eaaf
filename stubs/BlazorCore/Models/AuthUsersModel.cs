// Stand-in for BlazorCore.Models.AuthUsersModel: a user account row; the app only lists the type
// for JSON, so it carries just the row id.
namespace BlazorCore.Models;

public class AuthUsersModel
{
    public string UnixTS { get; set; } = "";
}
