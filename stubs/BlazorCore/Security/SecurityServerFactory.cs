// Stand-in for BlazorCore.Services.ServerShared.SecurityServerFactory: hands out the local
// ISecurityServer implementation.
namespace BlazorCore.Services.ServerShared;

public static class SecurityServerFactory
{
    public static ISecurityServer Create() => new SecurityServer();
}
