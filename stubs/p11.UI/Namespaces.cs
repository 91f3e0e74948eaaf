// Stand-ins for outside namespaces and classes that the app only imports (`using`, `using static`).
namespace p11.UI
{
    // Stand-in for p11.UI.P11JS (imported with `using static`; the app calls none of its members).
    public static class P11JS { }
}

namespace p11.UI.Console
{
    // Keeps the imported namespace p11.UI.Console; the app uses no type from it.
    internal static class ConsoleNamespace { }
}

namespace p11.UTIL.Common.Password
{
    // Keeps the imported namespace p11.UTIL.Common.Password; the app uses no type from it.
    internal static class PasswordNamespace { }
}

namespace p11Shared.enums
{
    // Keeps the imported namespace p11Shared.enums; the app uses no type from it.
    internal static class EnumsNamespace { }
}
