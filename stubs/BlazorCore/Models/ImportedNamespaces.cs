// Stand-in for BlazorCore.Models sub-namespaces that the app imports with `using` (or aliases)
// but takes nothing from; each tiny internal class only keeps its namespace in existence.
namespace BlazorCore.Models.BaseComponent { internal static class NamespaceKeeper { } }
namespace BlazorCore.Models.Common.KeyValue { internal static class NamespaceKeeper { } }
namespace BlazorCore.Models.Common.SignalR { internal static class NamespaceKeeper { } }
namespace BlazorCore.Models.Common.UserSettings { internal static class NamespaceKeeper { } }
namespace BlazorCore.Models.Custom { internal static class NamespaceKeeper { } }
namespace BlazorCore.Models.CustomPage { internal static class NamespaceKeeper { } }
namespace BlazorCore.Models.Request { internal static class NamespaceKeeper { } }
namespace BlazorCore.Models.Response { internal static class NamespaceKeeper { } }
namespace BlazorCore.Models.Table { internal static class NamespaceKeeper { } }
namespace BlazorCore.Models.Validations { internal static class NamespaceKeeper { } }
namespace BlazorCore.Models.Lists { internal static class NamespaceKeeper { } }
