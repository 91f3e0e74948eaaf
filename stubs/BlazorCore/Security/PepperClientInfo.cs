// Stand-in for BlazorCore.Services.ServerShared.PepperClientInfo: what is needed to open the PIN
// list (app pepper) and to re-derive one user's key (hashes and application name).
namespace BlazorCore.Services.ServerShared;

public class PepperClientInfo
{
    public string ApplicationName { get; set; } = "";
    public byte[] ApplicationNamePepper { get; set; } = [];
    public string PasHash { get; set; } = "";
    public string AccountHash { get; set; } = "";
}
