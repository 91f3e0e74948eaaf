// Stand-in for BlazorCore.Models.AuthUsersAuthUsersExtendModel: a user row joined with its
// profile; the app only lists the type for JSON, so it carries no member.
namespace BlazorCore.Models;

public class AuthUsersAuthUsersExtendModel
{
}
