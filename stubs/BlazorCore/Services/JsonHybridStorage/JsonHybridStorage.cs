// Stand-in for BlazorCore's JSON hybrid storage: names the JSON file (one per user prefix, in the folder of
// the setting "LocalDataFolder", default "data") in which the local store keeps its tables.
using Microsoft.Extensions.Configuration;

namespace BlazorCore.Services.JsonHybridStorage;

public interface IJsonHybridStorageBase
{
    Task InitializeAsync(bool create, string prefixKey);
}

public class JsonHybridStorage(IConfiguration configuration) : IJsonHybridStorageBase
{
    public string? FilePath { get; private set; }

    public Task InitializeAsync(bool create, string prefixKey)
    {
        var name = string.Concat((string.IsNullOrEmpty(prefixKey) ? "anonymous" : prefixKey).Where(char.IsLetterOrDigit));
        FilePath = Path.Combine(configuration["LocalDataFolder"] ?? "data", $"local-{name}.json");
        if (create && !File.Exists(FilePath))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath)!);
            File.WriteAllText(FilePath, "{}");
        }
        return Task.CompletedTask;
    }
}
