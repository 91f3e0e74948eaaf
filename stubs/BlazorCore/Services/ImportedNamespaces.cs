// Namespaces of BlazorCore that the app imports without using a type from them; each holds one marker so
// the import resolves.
namespace BlazorCore.Services { internal static class NamespaceMarker; }
namespace BlazorCore.Services.Sqlite { internal static class NamespaceMarker; }
namespace BlazorCore.Services.CommonDB { internal static class NamespaceMarker; }
namespace BlazorCore.Services.SignalR { internal static class NamespaceMarker; }
namespace BlazorCore.Services.Profile { internal static class NamespaceMarker; }
namespace BlazorCore.Services.Session { internal static class NamespaceMarker; }
namespace BlazorCore.Services.LanguageState { internal static class NamespaceMarker; }
namespace BlazorCore.Services.Shared { internal static class NamespaceMarker; }
namespace BlazorCore.Services.Database { internal static class NamespaceMarker; }
namespace BlazorCore.Services.StorageEngine { public static class StorageEngine; }
namespace BlazorCore.Services.JsLoader { public static class JsLoader; }
namespace BlazorCore.Pages.Common.Admin { internal static class NamespaceMarker; }
namespace BlazorCore.Pages.Common.QuickActionsUI { internal static class NamespaceMarker; }
