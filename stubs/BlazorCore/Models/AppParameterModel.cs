// Stand-in for BlazorCore.Models.AppParameterModel: one row of the AppParameter table
// (store URLs, user settings), as read and saved through the data store.
namespace BlazorCore.Models;

public class AppParameterModel
{
    public string UnixTS { get; set; } = "";
    public string AuthUsers_UnixTS { get; set; } = "";
    public string Scope { get; set; } = "";
    public string Details { get; set; } = "";
    public string ParameterName { get; set; } = "";
    public string ParameterValue { get; set; } = "";
    public long LastUpdateUnixTS { get; set; }
}
