// Stand-in helper of the p11.UI component library: maps its enums to Bootstrap 5 classes.
namespace p11.UI;

internal static class Css
{
    public static string Button(ButtonVariant? v) => v switch
    {
        ButtonVariant.OutlinePrimary => "btn-outline-primary",
        ButtonVariant.OutlineDanger => "btn-outline-danger",
        ButtonVariant.Ghost => "btn-outline-secondary border-0",
        null => "btn-primary",
        _ => "btn-" + v.Value.ToString().ToLowerInvariant(),
    };

    public static string ButtonSize(Size s) => s switch
    {
        Size.Small_XS => "btn-sm py-0 px-1",
        Size.Small => "btn-sm",
        Size.Large => "btn-lg",
        _ => "",
    };

    public static string Background(BackgroundVariant? v) => v switch
    {
        BackgroundVariant.Danger => "bg-danger text-white",
        BackgroundVariant.Gradient6 => "p11-bg-gradient6 text-white",
        BackgroundVariant.Transparent => "bg-transparent",
        _ => "",
    };

    public static string Purpose(DialogPurpose p) => p switch
    {
        DialogPurpose.Warning => "text-bg-warning",
        DialogPurpose.ConfirmDelete or DialogPurpose.Danger or DialogPurpose.Error => "text-bg-danger",
        _ => "",
    };

    public static bool IsPhone(NativeDevice d) => d is NativeDevice.ANDROID_PHONE or NativeDevice.IOS_PHONE;
}
