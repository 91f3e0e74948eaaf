// Stand-in for BlazorCore.Services.ServerShared.PinsModel: one entry of the stored PIN list
// (account and PIN encrypted with the user's own key, Nonce as the entry id).
namespace BlazorCore.Services.ServerShared;

public class PinsModel
{
    public string EmailHash { get; set; } = "";
    public string Pin { get; set; } = "";
    public string Nonce { get; set; } = "";
}
