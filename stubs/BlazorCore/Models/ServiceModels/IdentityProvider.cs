// Stand-in for BlazorCore.Services.Authentication.IdentityProvider: who signs the user in
// ("tpc" is the app's own account); stored as its number.
namespace BlazorCore.Services.Authentication;

public enum IdentityProvider { tpc = 0, microsoft = 1, google = 2, apple = 3 }
