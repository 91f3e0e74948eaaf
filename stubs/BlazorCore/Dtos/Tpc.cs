// Stand-in for the Tpc.Dtos library: its static class Tpc holds the DTOs the app gets from the
// server (imported app-wide with `using static Tpc.Dtos.Tpc`).
namespace Tpc.Dtos;

public static class Tpc
{
    // The sign-in ticket the auth hub pushes ("ReceiveAuthTicket") after an external login.
    public sealed class AuthTicketDto
    {
        public string WebApiToken { get; set; } = "";
        public string UnixTS { get; set; } = "";
    }
}
