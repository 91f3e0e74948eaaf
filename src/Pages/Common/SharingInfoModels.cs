namespace galteVio.Shared.Pages.Common;

/// <summary>One sharing partner of an item in SharingInfo, with whether the item is shared with them.</summary>
public class SharingInfoModel
{
    public bool IsChecked { get; set; }
    public string? Alias { get; set; }
    public string? AliasImgJpegThumbnail { get; set; }
    public string AuthUsers_UnixTS { get; set; } = string.Empty;
    public string AuthUsers_ShareTo_UnixTS { get; set; } = string.Empty;
}

/// <summary>The JSON form of one sharing choice that SharingInfo saves.</summary>
public class SharingInfoJsonModel
{
    public string IsChecked { get; set; } = "0";
    public string AuthUsers_UnixTS { get; set; } = string.Empty;
    public string AuthUsers_ShareFrom_UnixTS { get; set; } = string.Empty;
    public string UnixTS { get; set; } = string.Empty;
    public string DisplayName { get; set; } = string.Empty;
}

/// <summary>Texts of the 2FA revoke dialog (PEdemo keeps a field of it).</summary>
public class OtpRevokeTextModel
{
}
