// Stand-in for the maker's cloud server: an in-process store (one for the whole host) that executes the
// data commands the app sends and, as a server keeps its database, writes its tables to cloud.json in the
// folder of the setting "LocalDataFolder" (default "data"). The server's own rows (cloud-seed.json: the app's
// store links) are added to what it has kept.
using System.Text.Json;
using Microsoft.Extensions.Configuration;

namespace BlazorCore.Services.Dam;

public class CloudStore : TableStore
{
    private readonly string _file;

    public CloudStore(IConfiguration configuration)
    {
        _file = Path.Combine(configuration["LocalDataFolder"] ?? "data", "cloud.json");
        if (File.Exists(_file))
            Tables = JsonSerializer.Deserialize<Dictionary<string, List<Dictionary<string, string?>>>>(File.ReadAllText(_file)) ?? [];
        using var seed = typeof(CloudStore).Assembly.GetManifestResourceStream("cloud-seed.json")!;
        foreach (var (table, rows) in JsonSerializer.Deserialize<Dictionary<string, List<Dictionary<string, string?>>>>(seed)!)
            Rows(table).AddRange(rows.Where(row => !Rows(table).Any(r => r.GetValueOrDefault("UnixTS") == row["UnixTS"])));
    }

    protected override async Task Persist()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_file))!);
        await File.WriteAllTextAsync(_file, JsonSerializer.Serialize(Tables));
    }
}
