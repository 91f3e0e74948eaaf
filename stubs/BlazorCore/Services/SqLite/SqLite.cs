// Stand-in for BlazorCore's SQLite service of the native apps (registered only when the platform setting
// names a native platform).
using BlazorCore.Services.SqlClient;

namespace BlazorCore.Services.SqLite;

public interface ISqLiteBase
{
    Task<ScalarModel> InitializeAsync(bool create, string prefixKey);
    Task<ScalarModel> ClearAllData();
    Task<ScalarModel> DeleteDB();
}
