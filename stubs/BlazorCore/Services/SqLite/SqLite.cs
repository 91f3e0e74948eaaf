// Stand-in for BlazorCore's SQLite service of the native apps (registered only when the platform setting
// names a native platform), with Microsoft.Data.Sqlite. One database file holds the local data of all users
// of the device (local.db in the folder of the setting "LocalDataFolder", default "data"); it is also the
// DAM's local store there: each table of the store is a table of the file, with text columns.
using BlazorCore.Services.AppState;
using BlazorCore.Services.Dam;
using BlazorCore.Services.SqlClient;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;

namespace BlazorCore.Services.SqLite;

public interface ISqLiteBase
{
    Task<ScalarModel> InitializeAsync(bool create, string prefixKey);
    Task<ScalarModel> ClearAllData();
    Task<ScalarModel> DeleteDB();
}

public class SqLiteStore(IConfiguration configuration, AppState.AppState appState) : TableStore, ILocalStore, ISqLiteBase
{
    private readonly string _path = Path.GetFullPath(Path.Combine(configuration["LocalDataFolder"] ?? "data", "local.db"));

    private SqliteConnection Open(bool create = true)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(_path)!);
        var connection = new SqliteConnection(new SqliteConnectionStringBuilder
        {
            DataSource = _path, Mode = create ? SqliteOpenMode.ReadWriteCreate : SqliteOpenMode.ReadWrite, Pooling = false,
        }.ToString());
        connection.Open();
        return connection;
    }

    private static string Name(string identifier) => "\"" + identifier.Replace("\"", "\"\"") + "\"";

    private static async Task<List<string>> TableNames(SqliteConnection connection)
    {
        await using var command = new SqliteCommand("SELECT name FROM sqlite_master WHERE type = 'table'", connection);
        await using var reader = await command.ExecuteReaderAsync();
        var names = new List<string>();
        while (await reader.ReadAsync()) names.Add(reader.GetString(0));
        return names;
    }

    /// <summary>Opens the database (creating the file when asked); the prefix names no file: one file serves all users.</summary>
    public Task<ScalarModel> InitializeAsync(bool create, string prefixKey)
    {
        appState.LocalSqLiteDbPath = _path;
        try
        {
            using var connection = Open(create);
            return Task.FromResult(new ScalarModel { out_value_str = _path, out_value_bool = true });
        }
        catch (SqliteException ex)
        {
            return Task.FromResult(new ScalarModel { out_err = MSG_CODES.SQLITE_NO_CONNECTION + ": " + ex.Message });
        }
    }

    protected override async Task Prepare()
    {
        await using var connection = Open();
        Tables = [];
        foreach (var table in await TableNames(connection))
        {
            await using var command = new SqliteCommand($"SELECT * FROM {Name(table)}", connection);
            await using var reader = await command.ExecuteReaderAsync();
            var rows = Rows(table);
            while (await reader.ReadAsync())
                rows.Add(Enumerable.Range(0, reader.FieldCount).ToDictionary(reader.GetName, i => reader.IsDBNull(i) ? null : reader.GetString(i)));
        }
    }

    protected override async Task Persist()
    {
        await using var connection = Open();
        await using var transaction = connection.BeginTransaction();
        foreach (var (table, rows) in Tables)
        {
            var columns = rows.SelectMany(r => r.Keys).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            if (columns.Count == 0) { await Run(transaction, $"DELETE FROM {Name(table)}", ignoreMissing: true); continue; }
            await Run(transaction, $"CREATE TABLE IF NOT EXISTS {Name(table)} ({string.Join(", ", columns.Select(c => Name(c) + " TEXT"))})");
            foreach (var column in columns) await Run(transaction, $"ALTER TABLE {Name(table)} ADD COLUMN {Name(column)} TEXT", ignoreMissing: true);
            await Run(transaction, $"DELETE FROM {Name(table)}");
            foreach (var row in rows)
            {
                await using var insert = new SqliteCommand(
                    $"INSERT INTO {Name(table)} ({string.Join(", ", row.Keys.Select(Name))}) VALUES ({string.Join(", ", row.Keys.Select((_, i) => "$v" + i))})", connection, transaction);
                foreach (var (value, i) in row.Values.Select((v, i) => (v, i))) insert.Parameters.AddWithValue("$v" + i, (object?)value ?? DBNull.Value);
                await insert.ExecuteNonQueryAsync();
            }
        }
        await transaction.CommitAsync();
    }

    // "ignoreMissing": a column that exists already or a table that does not exist is no error here.
    private static async Task Run(SqliteTransaction transaction, string sql, bool ignoreMissing = false)
    {
        try
        {
            await using var command = new SqliteCommand(sql, transaction.Connection, transaction);
            await command.ExecuteNonQueryAsync();
        }
        catch (SqliteException) when (ignoreMissing)
        {
        }
    }

    public Task Load() => Prepare();

    /// <summary>Empties every table of the database.</summary>
    public async Task<ScalarModel> ClearAllData()
    {
        try
        {
            await using var connection = Open();
            var tables = await TableNames(connection);
            await using var transaction = connection.BeginTransaction();
            foreach (var table in tables) await Run(transaction, $"DELETE FROM {Name(table)}");
            await transaction.CommitAsync();
            Tables = [];
            return new ScalarModel { out_value_bool = true };
        }
        catch (SqliteException ex)
        {
            return new ScalarModel { out_err = ex.Message };
        }
    }

    /// <summary>Removes the database file; false when the file cannot be removed (locked or not allowed).</summary>
    public Task<ScalarModel> DeleteDB()
    {
        appState.LocalSqLiteDbPath = _path;
        try
        {
            File.Delete(_path);
            Tables = [];
            return Task.FromResult(new ScalarModel { out_value_str = _path, out_value_bool = true });
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            return Task.FromResult(new ScalarModel { out_value_str = ex.Message, out_value_bool = false });
        }
    }
}
