// Stand-in for the enums of the p11.UI component library: the members the app uses, aliases for its other spellings.
namespace p11.UI;

public enum ButtonVariant { Primary, Secondary, Success, Danger, Dark, Link, Ghost, OutlinePrimary, OutlineDanger }

public enum BackgroundVariant { Transparent, Danger, Gradient6 }

public enum DialogPurpose { Info, Information = Info, Question, ConfirmOperation, Warning, ConfirmDelete, Danger, Error }

public enum MessageBoxResult { None, OK, Yes, No, Cancel, Cancelled = Cancel }

public enum ToastPosition { TopRight, TopCenter, BottomLeft, BottomRight, BOTTOM_CENTER }

public enum NativeDevice { UNKNOWN, Browser, Offline, ANDROID_PHONE, IOS_PHONE, IOS = IOS_PHONE }

public enum Size { Normal, Small_XS, Small, Medium, Large }

public enum HtmlType { Button, Submit }

public enum ModalPosition { Center }

public enum HoverEffectVariant { Shadow, Lift, FloatingCard }

public enum ButtonOrientation { Horizontal, Vertical, RightToLeft }

public enum IconPosition { Left }

public enum DropdownAlignment { Start, End }
