// Stand-in for BlazorCore.Models.AuthUsersModel: a user account row; the app only lists the type
// for JSON, so it carries no member.
namespace BlazorCore.Models;

public class AuthUsersModel
{
}
