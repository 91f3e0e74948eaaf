// Stand-in for the auth hub of the maker's cloud server: an app waiting for a sign-in in the system
// browser subscribes with its polling id and receives the ticket there.
using Microsoft.AspNetCore.SignalR;

namespace BlazorCore.Services.Dam;

public class AuthHub : Hub
{
    public Task SubscribeToAuth(string pollingId) => Groups.AddToGroupAsync(Context.ConnectionId, pollingId);
}
