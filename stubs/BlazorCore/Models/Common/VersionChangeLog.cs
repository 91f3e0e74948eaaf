// Stand-in for BlazorCore.Models.Common.VersionChangeLog: one entry of the version history shown
// in the About dialog.
namespace BlazorCore.Models.Common;

public class VersionChangeLog
{
    public string Version { get; set; } = "";
    public string Date { get; set; } = "";
    public string ChangeLog { get; set; } = "";
}
