// Stand-in for BlazorCore.Models.SharingUsersModel: one sharing proposal between two users
// (0 proposed, 1 accepted, 2 rejected) with the other user's alias and picture.
namespace BlazorCore.Models;

public class SharingUsersModel
{
    public string UnixTS { get; set; } = "";
    public string AuthUsers_UnixTS { get; set; } = "";
    public int SharingStatus { get; set; }
    public string Int__AuthUsers_UnixTS { get; set; } = "";
    public string Int__Alias { get; set; } = "";
    public string Int__AliasImgJpegThumbnail { get; set; } = "";
}
