// Stand-in for BlazorCore.Services.SqlClient.ReadModel<T>: the row list a data store read
// returns, or its error text.
namespace BlazorCore.Services.SqlClient;

public class ReadModel<T>
{
    public string? out_err { get; set; }
    public List<T>? out_list { get; set; } = [];
}
