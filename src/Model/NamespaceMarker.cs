namespace galteVio.Shared.Model;

/// <summary>Keeps the namespace that HelpSettings imports; nothing else is in it yet.</summary>
internal static class NamespaceMarker;
