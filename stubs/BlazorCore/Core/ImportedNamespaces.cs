// Stand-in for BlazorCore namespaces that the app imports with `using` but takes nothing from;
// each tiny internal class only keeps its imported namespace in existence.
namespace BlazorCore.Constants { internal static class NamespaceKeeper { } }
namespace BlazorCore.Helpers { internal static class NamespaceKeeper { } }
namespace BlazorCore.MyExtension { internal static class NamespaceKeeper { } }
