// Stand-in for BlazorCore.Services.AppState.LocalStorageModel: the names of the keys the app keeps
// in platform storage. The cookie list reads every public field by reflection; the token and the
// storage location are properties because that list shows them on its own first.
namespace BlazorCore.Services.AppState;

public class LocalStorageModel
{
    public string oauth_token { get; set; } = "oauth_token";
    public string storagelocation { get; set; } = "storagelocation";

    public string sqlitekey = "sqlitekey";
    public string pin = "pin";
    public string idp = "idp";
    public string language = "language";
    public string ltrrtl = "ltrrtl";
    public string storeurls = "storeurls";
    public string thememode = "thememode";
    public string fontfamily = "fontfamily";
    public string fontsize = "fontsize";
    public string fontweigh = "fontweigh";
    public string fontspacing = "fontspacing";
    public string fontlineheight = "fontlineheight";
}
