// Stand-in for BlazorCore.Services.SqlClient.ScalarModel: the single-value answer of a data store
// command (error text, or a string/bool result).
namespace BlazorCore.Services.SqlClient;

public class ScalarModel
{
    public string? out_err { get; set; }
    public string? out_value_str { get; set; }
    public bool out_value_bool { get; set; }
}
