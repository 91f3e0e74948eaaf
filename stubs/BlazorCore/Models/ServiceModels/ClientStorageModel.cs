// Stand-in for BlazorCore.Services.SqlClient.ClientStorageModel: the token data a login command
// returns from the data store (error text, web API token, user id, hashed e-mail); the app hands it
// on to the authentication service as JSON.
namespace BlazorCore.Services.SqlClient;

public class ClientStorageModel
{
    public string? out_err { get; set; }
    public string WebApiToken { get; set; } = "";
    public string UnixTS { get; set; } = "";
    public string Email { get; set; } = "";
}
