/*
 * Renders a login button and a modal that signs a user in through an external identity provider or
 * with account and password, and can register a new account. OnLoginClicked runs the provider
 * buttons and, in native apps, the form. External providers open the system browser and wait for a
 * token from a SignalR hub while polling in parallel. The account path hashes the credentials,
 * asks for an OTP code or PIN, fetches a token for the current storage location and logs in. In a
 * browser, OnLoginClickedHtmlForm collects the OTP and posts a plain HTML form to ApiEndpoint.
 * DisposeAsync releases the hub connection and polling token that StartHybridAuth leaves in
 * fields.
 */
using BlazorCore;
using BlazorCore.MyComponents;
using BlazorCore.MyExtension;
using BlazorCore.Pages;
using BlazorCore.Services;
using BlazorCore.Services.AppState;
using BlazorCore.Services.Authentication;
using BlazorCore.Services.Dam;
using BlazorCore.Services.EventAggregator;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.Otp;
using BlazorCore.Services.Platform;
using BlazorCore.Services.ServerShared;
using BlazorCore.Services.Sqlite;
using BlazorCore.Services.SqLite;
using BlazorCore.Services.SqlClient;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http.Connections.Client;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using p11.UI;
using p11.UI.Services;
using System.Text;
using System.Text.Json;
using galteVio.Shared.Pages.Common.Otp;

namespace galteVio.Shared.Pages.Common.Authentication;

/// <summary>
/// Implements IAsyncDisposable so that a hub connection or polling token left by an interrupted
/// external sign-in is stopped and cancelled when the component is removed from the render tree.
/// </summary>
public class AuthenticationLogin: ComponentBase, IAsyncDisposable
{
    #region "Parameters and Members"

    /// <summary>
    /// All services arrive by dependency injection. OnLoginClicked and SetLocalStorage return at
    /// once if the local-storage key catalog or platform storage is missing, and OnLoginClicked
    /// also returns if the OTP service is missing. The other services are used without such a
    /// check.
    /// </summary>
    [Inject] private IPlatformBase _platform { get; set; }
    [Inject] private IPlatformStorageBase _platformStorage { get; set; }
    [Inject] private IOtpBase _otp { get; set; }
    [Inject] private IGlobalStateBase _globalState { get; set; }
    [Inject] private IEventAggregator _eventAggregator { get; set; }
    [Inject] private IAppStateBase _appState { get; set; }
    /// <summary>
    /// Used only to resolve ISqLiteBase when a storage location needs the local database.
    /// GetService returns null when nothing is registered, and both call sites then skip the SQLite
    /// step rather than throw.
    /// </summary>
    [Inject] private IServiceProvider ServiceProvider { get; set; }
    [Inject] private IToastService _toastService { get; set; }
    [Inject] private IDamBase _dam { get; set; }
    [Inject] private IAuthenticationBase _authentication { get; set; }
    [Inject] private NavigationManager _navigationManager { get; set; }
    [Inject] private IMessageBoxService _messageBoxService { get; set; }
    [Inject] private IJSRuntime _jsRuntime { get; set; }

    /// <summary>
    /// When the parent leaves this null, OnInitializedAsync fills it with the translated "Login"
    /// text, so the open button never shows an empty caption after initialization.
    /// </summary>
    [Parameter] public string LoginText { get; set; }
    /// <summary>
    /// The open button sets this field directly without raising VisibleChanged. Only OnCloseModal,
    /// and the modal's own two-way binding, report a change back to the parent.
    /// </summary>
    [Parameter] public bool Visible { get; set; } = false; //open or close
    [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
    [Parameter] public EventCallback OnClose { get; set; }
    /// <summary>
    /// When true, no open button is rendered, so the parent has to show the modal by binding
    /// Visible itself.
    /// </summary>
    [Parameter] public bool IsOpenButtonHidden { get; set; }
    /// <summary>
    /// Read only once in OnInitializedAsync to compute _isDisabled. Changing it after
    /// initialization does not re-enable or disable the register checkboxes.
    /// </summary>
    [Parameter] public bool EnableRegister { get; set; } //Enable or disable register function ⚠️ IsCloudConnected
    /// <summary>
    /// Shows the language select, which is bound to Login.Language, but only when the app state
    /// catalog actually has a language list.
    /// </summary>
    [Parameter] public bool VisibleLanguageSelection { get; set; }
    /// <summary>
    /// When true, OnLoginClicked stores the account details in app state and then stops, skipping
    /// every token request, provider redirect and navigation.
    /// </summary>
    [Parameter] public bool CustomizedLoginFlow { get; set; }
    [Parameter] public EventCallback<LoginModel> OnLogin { get; set; }
    #endregion
    [Parameter] public string CssClassButton { get; set; } = "";
    /// <summary>
    /// Model shared by every input binding and every login path: account, password, language,
    /// register and terms flags, selected identity provider and the OTP values that the hidden form
    /// fields carry.
    /// </summary>
    [Parameter] public LoginModel Login { get; set; } = new LoginModel();
    /// <summary>
    /// Action of the plain HTML form used outside native apps. The browser posts the fields named
    /// account, password, register, termseula, otpuserdigitinput and otpbackupcode straight to this
    /// address.
    /// </summary>
    [Parameter] public string ApiEndpoint { get; set; } = "/api/login";
    /// <summary>
    /// Route loaded with forceLoad after a successful login, and after a failed local PIN check in
    /// OnLoginClicked, so the whole app restarts with the new authentication state.
    /// </summary>
    [Parameter] public string NavigateTo { get; set; } = "/";
    [Parameter] public string CssClassModalContent { get; set; } = "";

    /// <summary>
    /// Header background of the external identity provider accordion.
    /// AccordionHeaderBackgroundVariant2 below styles the account and password accordion.
    /// </summary>
    [Parameter] public BackgroundVariant AccordionHeaderBackgroundVariant1 { get; set; } = BackgroundVariant.Gradient6;
    [Parameter] public BackgroundVariant AccordionHeaderBackgroundVariant2 { get; set; } = BackgroundVariant.Gradient6;

    /// <summary>
    /// Created once per component instance and passed as the modal Id, so the id stays the same
    /// across re-renders.
    /// </summary>
    private Guid _idGuid = Guid.NewGuid();
    /// <summary>
    /// Computed once in OnInitializedAsync. It disables both register checkboxes and appends the
    /// translated "internet required" hint to their labels.
    /// </summary>
    private bool _isDisabled { get; set; } //disables the register fields
    /// <summary>
    /// Set from tokendata.out_err after a failed token request and shown through AlertMsgCodes. The
    /// alert's OnFinished callback resets it to INFO_EMPTY.
    /// </summary>
    private MSG_CODES MsgCodes = MSG_CODES.INFO_EMPTY;
    /// <summary>
    /// Drives the IsLoading state of both submit buttons. The login methods set it true before
    /// working and set it back to false when they finish and in their catch blocks.
    /// </summary>
    private bool _isLoadingLoginButton = false;

    /// <summary>
    /// Created by StartHybridAuth and stopped in that method's finally block. DisposeAsync stops it
    /// again if the component is torn down mid-flow and ignores any exception this raises.
    /// </summary>
    private HubConnection? _hubConnection;
    /// <summary>
    /// Created in the native external-provider path just before StartHybridAuth. Its token cancels
    /// the hub start, the subscribe call and the background polling, and DisposeAsync cancels it
    /// when the component goes away.
    /// </summary>
    private CancellationTokenSource? _pollingCts;

    /// <summary>
    /// The integer first argument of each frame is a Blazor sequence number that the diff uses to
    /// match frames between renders. Each position keeps its number, so new markup needs new unique
    /// numbers rather than a renumbering of existing ones.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (IsOpenButtonHidden == false)
        {
            __builder.OpenComponent<p11.UI.P11Button>(0);
            __builder.AddComponentParameter(1, "CssClass", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.CssClassButton));
            __builder.AddComponentParameter(2, "Text", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(LoginText));
            __builder.AddComponentParameter(3, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs> >(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Action<MouseEventArgs>(
            (__e) => {
                // Only the local flag changes here. The event callback re-renders this component
                // afterwards, and the modal branch below then appears.
                Visible = true;
            }
            )
            )));
            __builder.CloseComponent();
        }

        // The modal and everything inside it exist in the tree only while Visible is true. Closing
        // it discards child component state, but the values in Login stay because they live on
        // this component.
        if (Visible)
        {
            // OnClose goes to OnCloseModal, which hides the modal and informs the parent.
            // VisibleChanged below writes the modal's own visibility back into this component's
            // Visible field.
            __builder.OpenComponent<p11.UI.P11Modal>(4);
            __builder.AddComponentParameter(5, "OnClose", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback >(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, new Func<Task>(OnCloseModal))));
            __builder.AddComponentParameter(6, "Id", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Guid>(_idGuid));
            __builder.AddComponentParameter(7, "CssClassContent", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(CssClassModalContent));
            __builder.AddComponentParameter(8, "AriaLabelledby", "modalTitleLogin");
            __builder.AddComponentParameter(9, "ShowDevelopmentErrors", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.AddComponentParameter(10, "Position", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<p11.UI.ModalPosition>(ModalPosition.Center));
            __builder.AddComponentParameter(11, "ShowCloseButton", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.AddComponentParameter(12, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Visible));
            __builder.AddComponentParameter(13, "VisibleChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<bool> >(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Visible = __value, Visible))));
            __builder.AddAttribute(14, "HeaderContent", (RenderFragment)((__builder2) => {
                __builder2.OpenElement(15, "h5");
                __builder2.AddAttribute(16, "id", "modalTitleLogin");
                __builder2.AddAttribute(17, "class", "modal-title");
                __builder2.AddContent(18, _appState.T("Login"));
                __builder2.CloseElement();
            }
            ));
            __builder.AddAttribute(19, "BodyContent", (RenderFragment)((__builder2) => {
                // Any code other than INFO_EMPTY and INFO_OFFLINE shows an alert. An INFO_OFFLINE
                // result is answered in OnLoginClicked by the storage-location dialog from
                // SetLocalStorage instead.
                if (MsgCodes != MSG_CODES.INFO_EMPTY && MsgCodes != MSG_CODES.INFO_OFFLINE)
                {
                    __builder2.OpenComponent<AlertMsgCodes>(20);
                    __builder2.AddComponentParameter(21, "MsgCode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<BlazorCore.MSG_CODES>(MsgCodes));
                    __builder2.AddComponentParameter(22, "OnFinished", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback >(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, new Action(
                    () => {
                        // Resetting to INFO_EMPTY removes the alert on the next render, so the
                        // same code coming back from a later attempt shows again.
                        MsgCodes = MSG_CODES.INFO_EMPTY;
                    }
                    )
                    )));
                    __builder2.CloseComponent();
                }

                if (VisibleLanguageSelection)
                {
                    // Each language entry is a key/value pair: the key becomes the option value
                    // stored in Login.Language and the value is the visible text.
                    if (_appState?.Catalog.Languages != null)
                    {
                        __builder2.OpenElement(23, "label");
                        __builder2.AddAttribute(24, "for", "idLanguage");
                        __builder2.AddAttribute(25, "class", "form-label");
                        __builder2.AddContent(26, _appState.T("Select a language"));
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(27, "\r\n                ");
                        __builder2.OpenComponent<p11.UI.P11Select<string, string>>(28);
                        __builder2.AddComponentParameter(29, "Id", "idLanguage");
                        __builder2.AddComponentParameter(30, "Name", "language");
                        __builder2.AddComponentParameter(31, "PlaceholderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(_appState.T("Select a language")));
                        __builder2.AddComponentParameter(32, "AriaLabel", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(_appState.T("Select a language")));
                        __builder2.AddComponentParameter(33, "ValidationFor", "() => LoginModel.Language");
                        __builder2.AddComponentParameter(34, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Login.Language));
                        __builder2.AddComponentParameter(35, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<string> >(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Login.Language = __value, Login.Language))));
                        __builder2.AddComponentParameter(36, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<Func<string>>>(() => Login.Language));
                        __builder2.AddAttribute(37, "ChildContent", (RenderFragment)((__builder3) => {
                            // Options are rebuilt from the catalog on every render, so changes in
                            // the catalog appear the next time the modal renders.
                            foreach(var item in _appState.Catalog.Languages)
                            {
                                __builder3.OpenElement(38, "option");
                                __builder3.AddAttribute(39, "value", item.Key);
                                __builder3.AddContent(40, item.Value);
                                __builder3.CloseElement();
                            }
                        }
                        ));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(41, "\r\n                <hr>");
                    }
                }

                // The storage location picker appears only while storage is Local, which is also
                // the state in which the provider buttons below are disabled.
                if (_appState != null && _appState.StorageLocation == BlazorCore.Services.AppState.STORAGE_LOCATION.Local)
                {
                    __builder2.OpenComponent<global::galteVio.Shared.Pages.Common.Platform.StorageLocation>(42);
                    __builder2.CloseComponent();
                }

                // The external provider section exists only while the app state reports a cloud
                // connection. Offline, only the account and password section remains.
                if (_appState.IsCloudConnected)
                {
                    __builder2.OpenComponent<p11.UI.P11AccordionNative>(43);
                    __builder2.AddComponentParameter(44, "HeaderBackgroundVariant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<p11.UI.BackgroundVariant>>(AccordionHeaderBackgroundVariant1));
                    __builder2.AddAttribute(45, "Title", (RenderFragment)((__builder3) => {
                        __builder3.OpenElement(46, "span");
                        __builder3.AddContent(47, _appState.T("Sign in with"));
                        __builder3.AddMarkupContent(48, " <img src=\"/_content/BlazorCore/img/ips.jpg\" style=\"margin-left: 25px; margin-bottom: 3px;\" alt=\"identity providers\" height=\"30\">");
                        __builder3.CloseElement();
                    }
                    ));
                    __builder2.AddAttribute(49, "ChildContent", (RenderFragment)((__builder3) => {
                        __builder3.OpenElement(50, "div");
                        __builder3.AddAttribute(51, "class", "d-flex flex-wrap justify-content-center gap-2");
                        __builder3.OpenComponent<p11.UI.P11Button>(52);
                        // Each provider button is disabled while the storage location is Local.
                        // The user first has to choose another location, for example in the
                        // StorageLocation component rendered above in the same state.
                        __builder3.AddComponentParameter(53, "IsDisabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(_appState != null && _appState.StorageLocation == BlazorCore.Services.AppState.STORAGE_LOCATION.Local));
                        __builder3.AddComponentParameter(54, "HtmlType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<p11.UI.HtmlType>(HtmlType.Button));
                        __builder3.AddComponentParameter(55, "Style", "width: 110px;");
                        __builder3.AddComponentParameter(56, "Text", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(_appState.T("Microsoft")));
                        __builder3.AddComponentParameter(57, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs> >(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                        {
                            // The provider has to be set before OnLoginClicked runs, because that
                            // method chooses its whole path from Login.Idp. The next two buttons
                            // follow the same order.
                            Login.Idp = IdentityProvider.microsoft;
                            await OnLoginClicked();
                        }
                        )));
                        __builder3.AddComponentParameter(58, "ButtonVariant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<p11.UI.ButtonVariant>>(ButtonVariant.Secondary));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(59, "\r\n                            ");
                        __builder3.OpenComponent<p11.UI.P11Button>(60);
                        __builder3.AddComponentParameter(61, "IsDisabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(_appState != null && _appState.StorageLocation == BlazorCore.Services.AppState.STORAGE_LOCATION.Local));
                        __builder3.AddComponentParameter(62, "HtmlType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<p11.UI.HtmlType>(HtmlType.Button));
                        __builder3.AddComponentParameter(63, "Style", "width: 110px;");
                        __builder3.AddComponentParameter(64, "Text", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(_appState.T("Google")));
                        __builder3.AddComponentParameter(65, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs> >(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                        {
                            Login.Idp = IdentityProvider.google;
                            await OnLoginClicked();
                        }
                        )));
                        __builder3.AddComponentParameter(66, "ButtonVariant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<p11.UI.ButtonVariant>>(ButtonVariant.Secondary));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(67, "\r\n                            ");
                        __builder3.OpenComponent<p11.UI.P11Button>(68);
                        __builder3.AddComponentParameter(69, "IsDisabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(_appState != null && _appState.StorageLocation == BlazorCore.Services.AppState.STORAGE_LOCATION.Local));
                        __builder3.AddComponentParameter(70, "HtmlType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<p11.UI.HtmlType>(HtmlType.Button));
                        __builder3.AddComponentParameter(71, "Style", "width: 110px;");
                        __builder3.AddComponentParameter(72, "Text", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(_appState.T("Apple")));
                        __builder3.AddComponentParameter(73, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs> >(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                        {
                            Login.Idp = IdentityProvider.apple;
                            await OnLoginClicked();
                        }
                        )));
                        __builder3.AddComponentParameter(74, "ButtonVariant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<p11.UI.ButtonVariant>>(ButtonVariant.Secondary));
                        __builder3.CloseComponent();
                        __builder3.CloseElement();
                    }
                    ));
                    __builder2.CloseComponent();
                }

                __builder2.OpenComponent<p11.UI.P11AccordionNative>(75);
                __builder2.AddComponentParameter(76, "HeaderBackgroundVariant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<p11.UI.BackgroundVariant>>(AccordionHeaderBackgroundVariant2));
                __builder2.AddComponentParameter(77, "CssClass", "mt-3");
                __builder2.AddAttribute(78, "Title", (RenderFragment)((__builder3) => {
                    __builder3.OpenElement(79, "span");
                    __builder3.AddContent(80, _appState.T("Sign in anonymously"));
                    __builder3.CloseElement();
                }
                ));
                __builder2.AddAttribute(81, "ChildContent", (RenderFragment)((__builder3) => {
                    // A null IsNativeApp counts as false, so an unknown environment gets the plain
                    // HTML form path rather than the EditForm path.
                    if (_appState.IsNativeApp.GetValueOrDefault() == false)
                    {
                        // Defines window.loginHelper.submitLoginForm, which OnLoginClickedHtmlForm
                        // calls through JS interop. It looks the form up by the id idLoginForm, so
                        // the id given to the form below must stay the same.
                        __builder3.AddMarkupContent(82, "<script>\r\n                            window.loginHelper = {\r\n                                submitLoginForm: function () {\r\n                                    const form = document.getElementById(\"idLoginForm\");\r\n                                    if (form) {\r\n                                        form.submit(); // echtes HTML Submit\r\n                                    }\r\n                                }\r\n                            }\r\n                        </script>");
                        // A real HTML POST to ApiEndpoint rather than a Blazor submit. The name
                        // attributes of the inputs below are the field names the endpoint
                        // receives.
                        __builder3.OpenElement(83, "form");
                        __builder3.AddAttribute(84, "id", "idLoginForm");
                        __builder3.AddAttribute(85, "action", ApiEndpoint);
                        __builder3.AddAttribute(86, "method", "post");
                        // The account and password inputs bind two-way to Login. Their values
                        // reach the server only through the posted form fields.
                        __Blazor.galteVio.Shared.Pages.Common.Authentication.AuthenticationLogin.TypeInference.CreateP11Input_0(__builder3, 87, 88, _appState.T("Account"), 89, "account", 90, "account", 91, "off", 92, _appState.T("Please enter your account name."), 93, Login.Account, 94, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Login.Account = __value, Login.Account)));
                        __builder3.AddMarkupContent(95, "\r\n\r\n                            ");
                        __Blazor.galteVio.Shared.Pages.Common.Authentication.AuthenticationLogin.TypeInference.CreateP11Input_1(__builder3, 96, 97, _appState.T("Password"), 98, "idPassword", 99, "password", 100, "off", 101, _appState.T("Please enter your password."), 102, "password", 103, Login.Password, 104, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Login.Password = __value, Login.Password)));
                        __builder3.AddMarkupContent(105, "\r\n\r\n                            ");
                        // The label adds "internet required" when _isDisabled is true. For
                        // example, with EnableRegister false and no cloud connection, the user
                        // sees the suffix and cannot tick the box.
                        __Blazor.galteVio.Shared.Pages.Common.Authentication.AuthenticationLogin.TypeInference.CreateP11Checkbox_2(__builder3, 106, 107, _appState.T("Register") + (_isDisabled ? " " + _appState.T("internet required") : ""), 108, _isDisabled, 109, "register", 110, Login.Register, 111, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Login.Register = __value, Login.Register)));
                        // The terms checkbox appears only while registering. The button below
                        // stays disabled while Register is set and Termseula is not.
                        if (Login.Register)
                        {
                            __Blazor.galteVio.Shared.Pages.Common.Authentication.AuthenticationLogin.TypeInference.CreateP11Checkbox_3(__builder3, 112, 113, _isDisabled, 114, _appState.T("I have read and accept the Terms-Conditions and the License Agreement below.") + (_isDisabled ? " " + _appState.T("internet required") : ""), 115, "termseula", 116, Login.Termseula, 117, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Login.Termseula = __value, Login.Termseula)));
                        }
                        // Hidden fields that carry the OTP digits and backup code.
                        // OnLoginClickedHtmlForm writes these values into Login and re-renders
                        // before it triggers the submit, so the post includes them.
                        __Blazor.galteVio.Shared.Pages.Common.Authentication.AuthenticationLogin.TypeInference.CreateP11Input_4(__builder3, 118, 119, "otpuserdigitinput", 120, "hidden", 121, "otpuserdigitinput", 122, "off", 123, Login.OtpUserDigitInput, 124, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Login.OtpUserDigitInput = __value, Login.OtpUserDigitInput)));
                        __builder3.AddMarkupContent(125, "\r\n\r\n                            ");
                        __Blazor.galteVio.Shared.Pages.Common.Authentication.AuthenticationLogin.TypeInference.CreateP11Input_5(__builder3, 126, 127, "otpbackupcode", 128, "hidden", 129, "otpbackupcode", 130, "off", 131, Login.OtpBackupCode, 132, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Login.OtpBackupCode = __value, Login.OtpBackupCode)));
                        __builder3.AddMarkupContent(133, "\r\n\r\n                            ");
                        __builder3.OpenElement(134, "div");
                        __builder3.AddAttribute(135, "class", "mt-4 d-flex justify-content-end gap-2");
                        __builder3.OpenComponent<p11.UI.P11Button>(136);
                        __builder3.AddComponentParameter(137, "Text", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Login.Register ? _appState.T("Register") : _appState.T("Login")));
                        // The button is not a submit type. A click runs OnLoginClickedHtmlForm,
                        // which handles the OTP prompt first and only then submits the form
                        // through JavaScript.
                        __builder3.AddComponentParameter(138, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs> >(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnLoginClickedHtmlForm)));
                        __builder3.AddComponentParameter(139, "CssClass", "btn btn-primary");
                        __builder3.AddComponentParameter(140, "IsLoading", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(_isLoadingLoginButton));
                        __builder3.AddComponentParameter(141, "ButtonVariant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<p11.UI.ButtonVariant>>(ButtonVariant.Secondary));
                        // Example: Register true with Termseula false disables the button.
                        // Register false enables it whatever the terms box holds.
                        __builder3.AddComponentParameter(142, "IsDisabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Login.Register && !Login.Termseula));
                        __builder3.CloseComponent();
                        __builder3.CloseElement();
                        __builder3.CloseElement();
                    }
                    else
                    {
                        __builder3.OpenElement(143, "div");
                        // The native path uses an EditForm over Login, so validation runs before
                        // OnValidSubmit calls OnLoginClicked.
                        __builder3.OpenComponent<Microsoft.AspNetCore.Components.Forms.EditForm>(144);
                        __builder3.AddComponentParameter(145, "Model", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(Login));
                        __builder3.AddComponentParameter(146, "OnValidSubmit", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Forms.EditContext> >(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Forms.EditContext>(this, new Func<Task>(OnLoginClicked))));
                        __builder3.AddAttribute(147, "ChildContent", (RenderFragment<EditContext>)((context) => (__builder4) => {
                            // Receives translated messages for the language, account and password
                            // rules, which ValidationMessage shows below each input.
                            __builder4.OpenComponent<BlazorCore.Services.Authentication.DynamicValidationValidator>(148);
                            __builder4.AddComponentParameter(149, "TextSelectLanguage", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(_appState.T("Please select a language.")));
                            __builder4.AddComponentParameter(150, "TextAccountRequired", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(_appState.T("Account is required.")));
                            __builder4.AddComponentParameter(151, "TextPasswordRequired", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(_appState.T("Password is required.")));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(152, "\r\n\r\n                                ");
                            __Blazor.galteVio.Shared.Pages.Common.Authentication.AuthenticationLogin.TypeInference.CreateP11Input_6(__builder4, 153, 154, _appState.T("Account"), 155, "idAccount", 156, "account", 157, "username", 158, _appState.T("Please enter your account name."), 159, "text", 160, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Login.Account), 161, Login.Account, 162, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Login.Account = __value, Login.Account)));
                            __builder4.AddMarkupContent(163, "\r\n                                ");
                            __Blazor.galteVio.Shared.Pages.Common.Authentication.AuthenticationLogin.TypeInference.CreateValidationMessage_7(__builder4, 164, 165, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Login.Account));
                            __builder4.AddMarkupContent(166, "\r\n\r\n                                ");
                            __Blazor.galteVio.Shared.Pages.Common.Authentication.AuthenticationLogin.TypeInference.CreateP11Input_8(__builder4, 167, 168, _appState.T("Password"), 169, "idPassword", 170, "password", 171, "current-password", 172, _appState.T("Please enter your password."), 173, "password", 174, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Login.Password), 175, Login.Password, 176, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Login.Password = __value, Login.Password)));
                            __builder4.AddMarkupContent(177, "\r\n                                ");
                            __Blazor.galteVio.Shared.Pages.Common.Authentication.AuthenticationLogin.TypeInference.CreateValidationMessage_9(__builder4, 178, 179, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => Login.Password));
                            __builder4.AddMarkupContent(180, "\r\n\r\n                                ");
                            __Blazor.galteVio.Shared.Pages.Common.Authentication.AuthenticationLogin.TypeInference.CreateP11Checkbox_10(__builder4, 181, 182, _isDisabled, 183, _appState.T("Register") + (_isDisabled ? " " + _appState.T("internet required") : ""), 184, "register", 185, Login.Register, 186, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Login.Register = __value, Login.Register)));
                            if (Login.Register)
                            {
                                __Blazor.galteVio.Shared.Pages.Common.Authentication.AuthenticationLogin.TypeInference.CreateP11Checkbox_11(__builder4, 187, 188, _isDisabled, 189, _appState.T("I have read and accept the Terms-Conditions and the License Agreement below.") + (_isDisabled ? " " + _appState.T("internet required") : ""), 190, "termseula", 191, Login.Termseula, 192, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Login.Termseula = __value, Login.Termseula)));
                            }
                            __builder4.OpenElement(193, "div");
                            __builder4.AddAttribute(194, "class", "mt-4 d-flex justify-content-end gap-2");
                            __builder4.OpenComponent<p11.UI.P11Button>(195);
                            __builder4.AddComponentParameter(196, "Text", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Login.Register ? _appState.T("Register") : _appState.T("Login")));
                            // The submit type is what triggers EditForm validation and then
                            // OnValidSubmit. The empty OnClick handler adds no behaviour of its
                            // own.
                            __builder4.AddComponentParameter(197, "HtmlType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<p11.UI.HtmlType>(HtmlType.Submit));
                            __builder4.AddComponentParameter(198, "IsDisabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Login.Register && !Login.Termseula));
                            __builder4.AddComponentParameter(199, "ButtonVariant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<p11.UI.ButtonVariant>>(ButtonVariant.Primary));
                            __builder4.AddComponentParameter(200, "IsLoading", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(_isLoadingLoginButton));
                            __builder4.AddComponentParameter(201, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs> >(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Action<MouseEventArgs>((e) => { }))));
                            __builder4.CloseComponent();
                            __builder4.CloseElement();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.CloseElement();
                    }

                    // While registering, the terms and license text is shown below either form
                    // without its own accept button. Acceptance comes only from the termseula
                    // checkbox.
                    if (Login.Register)
                    {
                        __builder3.OpenComponent<AuthenticationTermsEula>(202);
                        __builder3.AddComponentParameter(203, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Login.Register));
                        __builder3.AddComponentParameter(204, "IsAcceptButtonHidden", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder3.CloseComponent();
                    }
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }
    }

    /// <summary>
    /// Sets up defaults that depend on app state and tells route listeners to refresh.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // Awaiting here makes initialization asynchronous, so Blazor renders once with the initial
        // parameters before the rest of this method runs.
        await Task.Delay(10);
        if (LoginText == null)
        {
            LoginText = _appState.T("Login");
        }

        // Example: EnableRegister true gives false, so registering is allowed. EnableRegister
        // false with IsCloudConnected false gives true. EnableRegister false with a cloud
        // connection gives false.
        _isDisabled = EnableRegister ? !EnableRegister : _appState.IsCloudConnected == false; //If EnableRegister is set then its EnableRegister else IsCloudConnected

        // Lets other components that follow the event aggregator's route notifications re-render
        // now that this component has initialized.
        _eventAggregator.RoutesStateHasChanged();
    }

    /// <summary>
    /// Releases whatever an unfinished external sign-in left behind. It can run more than once,
    /// because both fields end up null.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (_hubConnection is not null)
        {
            try
            {
                // Stop and dispose are wrapped so that a connection that is already stopped or
                // disposed does not prevent the token source below from being cancelled.
                await _hubConnection.StopAsync();
                await _hubConnection.DisposeAsync();
            }
            catch { }
        }

        // Cancelling makes PollForAuthResult and the background polling task end through
        // OperationCanceledException on their next check or delay.
        _pollingCts?.Cancel();
        _pollingCts?.Dispose();

        _hubConnection = null;
        _pollingCts = null;
    }

    /// <summary>
    /// Main login entry for the provider buttons and the native EditForm. It branches on Login.Idp
    /// and on IsNativeApp: native with an external provider, account and password, or browser
    /// redirect to a provider. Most paths join at the nativ_end_tpc label to clear the spinner.
    /// Exceptions are caught, shown and followed by the END log.
    /// </summary>
    public async Task OnLoginClicked()
    {
        // Returns before logging or showing the spinner when the storage key catalog, platform
        // storage or OTP service is missing, so nothing visible changes.
        if (_appState?.Catalog.LocalStorage == null || _platformStorage == null || _otp == null) return;

        await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] START");

        await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] User account=" + Login.Account);
        await _appState.Log($"[BLAZOR AuthenticationLogin.razor OnLoginClicked()] Is register={Login.Register}");
        await _appState.Log($"[BLAZOR AuthenticationLogin.razor OnLoginClicked()] Terms/eula={Login.Termseula}");
        await _appState.Log($"[BLAZOR AuthenticationLogin.razor OnLoginClicked()] IdP={Login.Idp}");
        await _appState.Log($"[BLAZOR AuthenticationLogin.razor OnLoginClicked()] IsNativeApp={_appState.IsNativeApp}");
        await _appState.Log($"[BLAZOR AuthenticationLogin.razor OnLoginClicked()] IsInternetConnected={_appState.IsInternetConnected}");
        await _appState.Log($"[BLAZOR AuthenticationLogin.razor OnLoginClicked()] StorageLocation={_appState.StorageLocation}");

        try
        {
            // Account-based identifiers are set only when an account is typed. The provider
            // buttons do not fill Account, so for them this step is skipped.
            if (_appState != null && string.IsNullOrEmpty(Login.Account) == false)
            {
                _appState.InitializeUnixTSUser(Login.Account);
                _appState.InitializeUnixTSDeviceId(_platform.GetDeviceInfo());
                _appState.UpdateUserAccount(Login.Account);
            }

            // With a customized flow the method ends after the account step above and leaves the
            // sign-in to the parent.
            if (CustomizedLoginFlow == false)
            {
                //Show login button is loading...
                _isLoadingLoginButton = true;
                this.StateHasChanged();
                // The provider is stored as its lower-case enum name, for example google becomes
                // "google".
                _appState.UpdateIdP(Login.Idp.ToString().ToLower());

                //⚠️ NATIVE APP
                if (_globalState != null && _appState.IsNativeApp == true && Login.Idp != IdentityProvider.tpc)
                {
                    // The provider is persisted as its integer enum value under the idp key, so
                    // the enum's numeric values must stay stable between versions of stored data.
                    await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.idp, ((int)Login.Idp).ToString());

                    string deviceTypePlatform = await _platform.GetIdiomPlatform();
                    await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] nativ TPC: deviceTypePlatform = " + deviceTypePlatform, AppLogLevel.Div, deviceTypePlatform);

                    // A fresh GUID per attempt ties the browser round trip, the hub subscription
                    // and the polling query to this login.
                    var pollingId = Guid.NewGuid().ToString();
                    await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] nativ TPC: pollingId = " + pollingId, AppLogLevel.Div, pollingId);

                    // The state has the form "platform|provider|pollingId" and is sent to the API
                    // inside the external auth URL.
                    var stateData = $"{deviceTypePlatform}|{Login.Idp}|{pollingId}";
                    await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] nativ TPC: stateData", AppLogLevel.Div, stateData);

                    // The Base64 text may contain '+', '/' and '=', so it is escaped for the query
                    // string below. For example '+' becomes %2B and '/' becomes %2F.
                    string encodedState = Convert.ToBase64String(Encoding.UTF8.GetBytes(stateData));

                    // The external auth address is the configured API base URL plus
                    // /auth/external, with the encoded state as its only query parameter.
                    string authUrl = _globalState.ConfigGeneral.ApplicationApiUrl + "/auth/external?state=" + Uri.EscapeDataString(encodedState);
                    await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] nativ TPC: authUrl = " + authUrl, AppLogLevel.Div, authUrl);

                    var tokendata = new ClientStorageModel();
                    // 1. Safari öffnen
                    await _platform.AuthenticateAsync(authUrl, false);

                    // 2. Starte Polling parallel
                    _pollingCts = new CancellationTokenSource();
                    tokendata = await StartHybridAuth(pollingId, _pollingCts.Token);

                    // A null result or an error string skips the rest of the native branch and
                    // goes straight to resetting the spinner.
                    if (tokendata == null || !String.IsNullOrEmpty(tokendata.out_err))
                    {
                        goto nativ_end_tpc;
                    }

                    // An empty token means the wait ended without a ticket: the user declined to
                    // keep waiting, polling failed or it was cancelled. The error text gets a "
                    // no_token" suffix and the status becomes WrongUserCredentials.
                    if (String.IsNullOrEmpty(tokendata.WebApiToken))
                    {
                        await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState != null ? _globalState.ConfigGeneral?.ErrorText ?? "We’re sorry, but an error occurred!" : "We’re sorry, but an error occurred!") + " no_token");
                        _appState.UpdateAppLoadingStatus(APP_LOADING_STATUS.WrongUserCredentials);
                        _eventAggregator.RoutesStateHasChanged();
                        goto nativ_end_tpc;
                    }

                    await _messageBoxService.ShowOkAsync(_appState.T("Info"), _appState.T("You have successfully logged in via an external identity provider."));

                    // The same hash chain as the account path further down, but fed with the token
                    // and UnixTS instead of password and account. Its last step stores the derived
                    // user hash in tokendata.Email before login.
                    using (ISecurityServer Aes = SecurityServerFactory.Create())
                    {
                        PepperClientInfo peppers = new PepperClientInfo();

                        peppers.ApplicationName = _globalState.ConfigGeneral.ApplicationName;
                        peppers.ApplicationNamePepper = await Aes.DecryptPepperAsync("");
                        await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] Generate  peppers.ApplicationNamePepper");
                        // The credential hash combines the token and the UnixTS with the
                        // application pepper. The following steps use it together with the account
                        // hash as input for the PIN pepper.
                        peppers.PasHash = await Aes.HashCredentialsAsync(tokendata.WebApiToken, tokendata.UnixTS, peppers.ApplicationNamePepper);
                        await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] Generate  peppers.PasHash");
                        peppers.AccountHash = await Aes.HashUsernameAsync(tokendata.UnixTS, peppers.ApplicationNamePepper);
                        await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] Generate  peppers.AccountHash: " + tokendata.UnixTS);
                        string pepperPinString = await Aes.GenerateDeterministicPepperAsync($"dynamicpepper: {peppers.PasHash} {_globalState.ConfigGeneral.ApplicationName} {peppers.AccountHash}");
                        await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] Generate  pepperPinString");
                        byte[] pepperPin = await Aes.DecryptPepperAsync(pepperPinString);
                        tokendata.Email = await Aes.HashUsernameAsync(tokendata.UnixTS, pepperPin);
                        await _appState.Log($"[BLAZOR AuthenticationLogin.razor OnLoginClicked()] pepperPin: {pepperPin}, EmailEncrypt: {tokendata.Email}");
                    }

                    // The whole tokendata, including the derived Email, is serialized as the login
                    // payload. This uses the default serializer, while the account path uses the
                    // generated JsonContext.
                    var db_para_login = JsonSerializer.Serialize(tokendata);
                    // Credentials are reset before the login call, and reset again after a
                    // successful one.
                    _appState.ResetUserCredential();
                    var resultLogin = await _authentication.Login(db_para_login);

                    // Success needs a result, no error text and a true boolean value. Anything
                    // else falls through to the error handling below.
                    if (resultLogin != null && string.IsNullOrEmpty(resultLogin.out_err) && resultLogin.out_value_bool == true)
                    {
                        await _authentication.GetAuthenticationStateAsync(); // Authentifizierungszustand abrufen
                        await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] Navigate to: " + NavigateTo);

                        _appState.ResetUserCredential(); //⚠️
                        _appState.UpdateAppLoadingStatus(APP_LOADING_STATUS.LoadingFinished); //The app is loaded and ready to be displayed!
                        // The forced reload restarts the app under the new authentication state at
                        // NavigateTo.
                        _navigationManager.NavigateTo(NavigateTo, forceLoad: true); //To load the route, forceLoad must be set to true for this to work!

                        goto nativ_end_tpc;
                    }

                    // The error message is shown only when the result carries error text. A false
                    // result without text gets no dialog but still sets WrongUserCredentials.
                    if (resultLogin != null && !String.IsNullOrEmpty(resultLogin.out_err))
                    {
                        await _messageBoxService.ShowOkAsync(_appState?.T("Error") ?? "Error", _appState?.T(_globalState != null ? _globalState.ConfigGeneral?.ErrorText ?? "We’re sorry, but an error occurred!" : "We’re sorry, but an error occurred!") + " " + resultLogin.out_err);
                    }
                    _appState.UpdateAppLoadingStatus(APP_LOADING_STATUS.WrongUserCredentials);
                    _eventAggregator.RoutesStateHasChanged();

                    goto nativ_end_tpc;
                }

                // Account and password path, used in native apps and in any other caller that
                // leaves Idp as tpc.
                if (Login.Idp == IdentityProvider.tpc)
                {
                    // Registering needs internet and a non-Local storage location. Either answer
                    // to the dialog ends the method, so the user has to press the button again
                    // after switching.
                    if (Login.Register && (!_appState.IsInternetConnected || _appState.StorageLocation == BlazorCore.Services.AppState.STORAGE_LOCATION.Local))
                    {
                        var btn = await _messageBoxService.ShowYesNoAsync(
                            _appState.T("Registration"),
                            _appState.T("Registration is only possible if you have Internet access and have selected Cloud or Cloud/Local as the storage location!") + " " +
                            _appState.T("Would you like to set the storage location to cloud/local?"),
                            dialogPurpose: DialogPurpose.Information,
                            yesButtonText: _appState.T("Cloud/Local"),
                            noButtonText: _appState.T("Cancel"));

                        // Only Yes changes the storage location, to Local_CloudOrFallbackToLocal,
                        // persisted as its integer value. None and No both just point to the web
                        // browser app.
                        switch (btn)
                        {
                            case MessageBoxResult.Yes:
                                await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.storagelocation, ((int)BlazorCore.Services.AppState.STORAGE_LOCATION.Local_CloudOrFallbackToLocal).ToString());
                                _appState.UpdateStorageLocation(BlazorCore.Services.AppState.STORAGE_LOCATION.Local_CloudOrFallbackToLocal);
                                this.StateHasChanged();
                                break;
                            case MessageBoxResult.None:
                            case MessageBoxResult.No:
                                await _messageBoxService.ShowOkAsync(_appState.T("Info"), _appState.T("Another way to create a new account is through the web browser app!"));
                                break;
                        }

                        // This return skips the shared label at the end, so the spinner is cleared
                        // here.
                        _isLoadingLoginButton = false;
                        return;
                    }

                    //2FA Authenticator OTP
                    OtpParametersModel otpParameters = new OtpParametersModel();

                    // Starts as the typed account and is replaced by a hash in the block below.
                    // The hash is later used as the SQLite database identifier and as
                    // tokendata.Email.
                    string emailEncrypt = Login.Account;
                    string storedPin = string.Empty;
                    string pinListEncrypt = string.Empty;

                    otpParameters.Account = Login.Account;
                    otpParameters.Password = Login.Password;

                    // Peppers are kept outside the using block, because the PIN cookie reads and
                    // the registration PIN list below need them after this security object is
                    // disposed.
                    var peppers = new PepperClientInfo();
                    using (var Aes = SecurityServerFactory.Create())
                    {
                        // Without global configuration there is no application name to hash with,
                        // so the method logs and returns here.
                        if (_globalState == null)
                        {
                            await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] _globalState == null");
                            return;
                        }

                        peppers.ApplicationName = _globalState.ConfigGeneral.ApplicationName;
                        peppers.ApplicationNamePepper = await Aes.DecryptPepperAsync("");
                        await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] Generate  peppers.ApplicationNamePepper");
                        // The credential hash is built from password, account and the application
                        // pepper. Together with the account hash and the application name it seeds
                        // the deterministic PIN pepper on the next lines.
                        peppers.PasHash = await Aes.HashCredentialsAsync(Login.Password, Login.Account, peppers.ApplicationNamePepper);
                        await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] Generate  peppers.PasHash");
                        peppers.AccountHash = await Aes.HashUsernameAsync(Login.Account, peppers.ApplicationNamePepper);
                        await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] Generate  peppers.AccountHash: " + peppers.AccountHash);
                        string pepperPinString = await Aes.GenerateDeterministicPepperAsync($"dynamicpepper: {peppers.PasHash} {_globalState.ConfigGeneral.ApplicationName} {peppers.AccountHash}");
                        await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] Generate  pepperPinString");
                        byte[] pepperPin = await Aes.DecryptPepperAsync(pepperPinString);
                        // The final account hash uses the PIN pepper bytes instead of the
                        // application pepper, so it depends on both the password and the account.
                        emailEncrypt = await Aes.HashUsernameAsync(Login.Account, pepperPin);
                        await _appState.Log($"[BLAZOR AuthenticationLogin.razor OnLoginClicked()] pepperPin: {pepperPin}, EmailEncrypt: {emailEncrypt}");
                    }

                    // Starting value: true for login, false for registration. Both the Local
                    // branch and the server check below replace it.
                    bool enabled2FA = (Login.Register == false);

                    // With Local storage, 2FA is decided by the stored PIN cookie instead of the
                    // server. A missing or unreadable cookie sends the user to the cloud-login
                    // dialog.
                    if (_appState.StorageLocation == BlazorCore.Services.AppState.STORAGE_LOCATION.Local)
                    {
                        bool forceLogout = false;

                        // Reads the encrypted PIN list from platform storage. An error, a null
                        // result or an empty value all count as "no PIN stored".
                        ScalarModel resultPin = await _platformStorage.GetAsync(_appState.Catalog.LocalStorage.pin);
                        await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] Generate  resultPin:", AppLogLevel.Div, resultPin);

                        // Yields and then waits the configured TaskDelay_Capacitor milliseconds
                        // after the storage read before any decoding starts.
                        await Task.Yield();
                        await Task.Delay(_globalState.ConfigGeneral.TaskDelay_Capacitor);

                        if (resultPin != null && string.IsNullOrEmpty(resultPin.out_err) && !string.IsNullOrEmpty(resultPin.out_value_str))
                        {
                            (string pinId, string PinName, string PinObj) resultPinVal = await CookiePins.GetPinCookieValue(resultPin.out_value_str!, peppers);
                            // A value of "-1" in either field is the marker for a missing cookie
                            // or a decode error, which forces the cloud-login dialog below.
                            if ((resultPinVal.PinName == "-1") || (resultPinVal.PinObj == "-1")) //cookie not found or decode error
                            {
                                forceLogout = true;
                            }
                            await _appState.Log($"[BLAZOR AuthenticationLogin.razor OnLoginClicked()] pinid: {resultPinVal.pinId}, pinname: {resultPinVal.PinName}, forceLogout: {forceLogout}, enabled2FA: true");
                            // A non-empty stored PIN makes the prompt below show the "PIN" title
                            // and pass the PIN to the Otp dialog.
                            storedPin = resultPinVal.PinObj;
                            enabled2FA = true;
                        } 
                        else
                        {
                            forceLogout = true;
                        }

                        // A forced logout asks about storage in SetCloudStorage, removes the
                        // stored OAuth token and reloads NavigateTo. It then jumps to the shared
                        // label.
                        if (forceLogout) //local account is not found, logoutcloud
                        {
                            await SetCloudStorage();
                            await _platformStorage.RemoveAsync(_appState.Catalog.LocalStorage.oauth_token);
                            _navigationManager.NavigateTo(NavigateTo, forceLoad: true); //To load the route, forceLoad must be set to true for this to work!
                            goto nativ_end_tpc;
                        }
                    }
                    else
                    {
                        // For cloud-capable locations the OTP service asks the server whether this
                        // account has 2FA enabled.
                        enabled2FA = await _otp.CheckServerLoginState(otpParameters);
                    }

                    await _appState.Log($"[BLAZOR AuthenticationLogin.razor OnLoginClicked()] Enabled 2FA: {enabled2FA}", AppLogLevel.Div, enabled2FA);

                    // The dialog returns four strings. The title is "OTP Code" when no PIN is
                    // stored and "PIN" when one is.
                    if (enabled2FA && Login.Register == false)
                    {
                        this.StateHasChanged();
                        (string otpUserInput, string backupCode, string, string) result = await _messageBoxService.ShowAsync<Otp.Otp, (string, string, string, string)>(new { EmailHash = Login.Account, PasswordHash = Login.Password, FocusDelayMilliseconds = 150, Pin = storedPin }, string.IsNullOrEmpty(storedPin) ? _appState.T("OTP Code") : _appState.T("PIN"), CssClassModalContent = "tpc-form-bg-01", false);

                        // Only non-null values are copied, so cancelling the dialog leaves the OTP
                        // fields empty and the token request below goes ahead without them.
                        if (result.otpUserInput != null)
                        {
                            otpParameters.OtpUserDigitInput = result.otpUserInput;
                        }

                        if (result.backupCode != null)
                        {
                            otpParameters.OtpBackupCode = result.backupCode;
                        }
                    }
                    else
                    {
                        // During registration the PIN list in platform storage gets an entry for
                        // this account with an empty PIN, or the current entry's PIN is cleared.
                        if(Login.Register)
                        {
                            //Register
                            var list_pin = new List<PinsModel>();
                            // Empty unless the stored cookie decodes cleanly. Otherwise it holds
                            // the nonce of the current entry.
                            var pinId = string.Empty;

                            using (var aes = SecurityServerFactory.Create())
                            {
                                // The same deterministic PIN pepper as in the hash block above,
                                // computed again because that block's security object is disposed.
                                string hexChars = await aes.GenerateDeterministicPepperAsync($"dynamicpepper: {peppers.PasHash} {_globalState.ConfigGeneral.ApplicationName} {peppers.AccountHash}");
                                byte[] pepperPin = await aes.DecryptPepperAsync(hexChars);
                                // Read again here because this branch needs the list even when the
                                // Local branch above did not run.
                                ScalarModel resultPin = await _platformStorage.GetAsync(_appState.Catalog.LocalStorage.pin);
                                await Task.Yield();
                                await Task.Delay(_globalState.ConfigGeneral.TaskDelay_Capacitor);

                                if (resultPin != null && string.IsNullOrEmpty(resultPin.out_err) && !string.IsNullOrEmpty(resultPin.out_value_str))
                                {
                                    (string pinId, string pinName, string pinObj) resultPinVal = await CookiePins.GetPinCookieValue(resultPin.out_value_str!, peppers);
                                    // A "-1" in any of the three values marks a missing cookie or
                                    // a decode error. In that case pinId stays empty.
                                    if ((resultPinVal.pinId != "-1") && (resultPinVal.pinName != "-1") && (resultPinVal.pinObj != "-1")) //cookie not found or decode error
                                    {
                                        pinId = resultPinVal.pinId;
                                    }

                                    // The whole list is decoded with the application peppers, so
                                    // entries for other accounts are kept and written back below.
                                    list_pin = await CookiePins.GetPinPinstatusCookieList(resultPin.out_value_str!, peppers);

                                    // An existing entry with the current nonce gets its PIN
                                    // cleared in place. Otherwise a new entry is added with the
                                    // account encrypted by the PIN pepper and a fresh GUID nonce.
                                    if (list_pin.Any(x => x.Nonce == pinId))
                                    {
                                        list_pin.Where(x => x.Nonce == pinId).FirstOrDefault()!.Pin = "";
                                    }
                                    else
                                    {
                                        list_pin.Add(new PinsModel
                                        {
                                            EmailHash = await aes.EncryptBase32SecretAsync(Login.Account, pepperPin),
                                            Pin = "",
                                            Nonce = Guid.NewGuid().ToString()
                                        });
                                    }
                                }
                                else
                                {
                                    // With nothing stored, the list starts with this account's
                                    // entry only.
                                    list_pin.Add(new PinsModel
                                    {
                                        EmailHash = await aes.EncryptBase32SecretAsync(Login.Account, pepperPin),
                                        Pin = "",
                                        Nonce = Guid.NewGuid().ToString()
                                    });
                                }

                                // Serialized with the generated JsonContext for List<PinsModel>,
                                // then encrypted with the application pepper, not the per-account
                                // PIN pepper.
                                var serializedList_pinEncrypt = JsonSerializer.Serialize(list_pin, BlazorCore.JsonContext.Default.ListPinsModel);

                                pinListEncrypt = await aes.EncryptBase32SecretAsync(serializedList_pinEncrypt, peppers.ApplicationNamePepper);
                                // The old value is removed before the new one is written under the
                                // same pin key.
                                await _platformStorage.RemoveAsync(_appState.Catalog.LocalStorage.pin);
                                await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.pin, pinListEncrypt);
                            }
                        }
                    }

                    // A new id is generated on every attempt but sent only when registering. Login
                    // requests send an empty UnixTS.
                    string newUnixTS = _appState.GenerateUniqueId();
                    // Both login and registration use the Register>>AuthUsers case. For example
                    // Register true with Termseula false sends "1" and "0". The OTP values come
                    // from the prompt above and may be null.
                    var db_para = new Dictionary<string, string>
                    {
                        { "@Case_", "Register>>AuthUsers" },
                        { "@UnixTS", Login.Register ? newUnixTS : string.Empty },
                        { "@EmailHash", Login.Account },
                        { "@PasswordHash", Login.Password },
                        { "@Int__Registration",  Login.Register ? "1" : "0" },
                        { "@TermsAccepted",  Login.Termseula ? "1" : "0" },
                        { "@IdP", "tpc" },
                        { "@active", "1" },
                        { "@OtpBackupCode", otpParameters.OtpBackupCode },
                        { "tmp_userinputiode", otpParameters.OtpUserDigitInput },
                    };

                    await _appState.Log($"[BLAZOR AuthenticationLogin.razor OnLoginClicked()] _appState.StorageLocation={_appState.StorageLocation}");

                    ClientStorageModel tokendata = new ClientStorageModel();

                    // Chooses where the token comes from. Any location not listed here, or Local
                    // without a SQLite service, leaves tokendata as an empty model, which ends in
                    // the error branch below.
                    switch (_appState.StorageLocation)
                    {
                        case BlazorCore.Services.AppState.STORAGE_LOCATION.Local:
                            // Resolved on demand, so a platform without a SQLite service simply
                            // skips the local branch.
                            var sqlite = ServiceProvider.GetService<ISqLiteBase>();

                            if (sqlite != null)
                            {
                                bool forceLogout = false;
                               
                                await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] SqLite initialize: register=false , Useraccount(hash)=" + emailEncrypt);
                                // Opens or creates the local database for the hashed account. An
                                // error result forces the storage dialog further down.
                                ScalarModel resultInitialize = await sqlite.InitializeAsync(true, emailEncrypt!);
                                await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] resultInitialize:", AppLogLevel.Div, resultInitialize);

                                if (resultInitialize == null || !string.IsNullOrEmpty(resultInitialize.out_err))
                                {
                                    forceLogout = true;
                                }

                                // Runs even after a failed initialization. Either failure alone is
                                // enough to force the storage dialog.
                                if (await CheckLocalAccount(Login.Account, Login.Password) == false)
                                {
                                    //Login is not possible because local account is not found
                                    forceLogout = true;
                                }

                                // SetLocalStorage lets the user change the storage location. The
                                // method then returns without a token and clears the spinner
                                // itself, because it skips the shared label.
                                if (forceLogout) //local account is not found, logout
                                {
                                    await SetLocalStorage();
                                    _isLoadingLoginButton = false;
                                    return;
                                }

                                // The cmd_no_cloud key, with an empty value, is added so the data
                                // layer handles this request on the local database only.
                                db_para.Add("cmd_no_cloud", string.Empty); //no web api request done, db_para has been popluated
                                tokendata = await _dam.GetTokenTPC(db_para);
                            }
                            break;

                        // Cloud-only location: cmd_no_local keeps the token request away from the
                        // local database.
                        case BlazorCore.Services.AppState.STORAGE_LOCATION.Cloud_UseLastAppStateFromLocalStorage:
                            db_para.Add("cmd_no_local", string.Empty); //no content
                            tokendata = await _dam.GetTokenTPC(db_para);
                            break;

                        // The token comes from the cloud. If that succeeds, the local database is
                        // initialized and the account is mirrored locally in the block below.
                        case BlazorCore.Services.AppState.STORAGE_LOCATION.Local_CloudOrFallbackToLocal:
                            db_para.Add("cmd_no_local", string.Empty); //no content
                            tokendata = await _dam.GetTokenTPC(db_para);
                            // Removed so that db_para no longer carries the cloud-only marker
                            // after the request.
                            db_para.Remove("cmd_no_local"); //Initialize sqlite file only 
                            break;
                    }

                    await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] db_para");
                    await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] tokendata");

                    // A usable token needs a result, no error text and a non-empty WebApiToken.
                    // Everything else clears the fields and reports below.
                    if (tokendata != null && string.IsNullOrEmpty(tokendata.out_err) && !String.IsNullOrEmpty(tokendata.WebApiToken))
                    {
                        // Outside Maui, a cloud login with fallback also creates the local
                        // database and a local account, so a later Local login can find this user.
                        if (_appState.StorageLocation == BlazorCore.Services.AppState.STORAGE_LOCATION.Local_CloudOrFallbackToLocal && _platform.GetCurrPlatform() != PLATFORMS.Maui)
                        {
                            var sqlite = ServiceProvider.GetService<ISqLiteBase>();
                            if (sqlite != null)
                            {
                                await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] SqLite initialize: register=true , Useraccount(hash)=" + emailEncrypt);
                                // A failed initialization offers the storage dialog and returns
                                // before any login call.
                                ScalarModel resultInitialize = await sqlite.InitializeAsync(true, emailEncrypt!);
                                await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] resultInitialize:", AppLogLevel.Div, resultInitialize);

                                if (resultInitialize == null || !string.IsNullOrEmpty(resultInitialize.out_err))
                                {
                                    //sqlite initialization failed
                                    await SetLocalStorage();
                                    _isLoadingLoginButton = false;
                                    return;
                                }

                            }
                           
                            await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] CreateLocalAccount");
                            // The local account is stored with the cloud UnixTS and the provider
                            // "tpc". CreateLocalAccount does nothing if the account already exists
                            // locally.
                            await CreateLocalAccount(Login.Account, Login.Password, tokendata.UnixTS, "tpc");
                        }

                        // The hashed account replaces Email before serializing, so the
                        // authentication service stores the hash rather than the typed account.
                        tokendata.Email = emailEncrypt;
                        string jsonString = JsonSerializer.Serialize(tokendata, BlazorCore.JsonContext.Default.ClientStorageModel);
                        await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] jsonString");
                        // Credentials are reset before the login call and again after success.
                        _appState.ResetUserCredential();
                        await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] ResetUserCredential");
                        BlazorCore.Services.SqlClient.ScalarModel resultLogin = await _authentication.Login(jsonString);
                        await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] resultLogin", AppLogLevel.Div, resultLogin);

                        // Success needs no error text and a true boolean value. A false value
                        // without error text shows nothing and ends at the shared label.
                        if (resultLogin != null && string.IsNullOrEmpty(resultLogin.out_err) && resultLogin.out_value_bool == true)
                        {
                            await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] GetAuthenticationStateAsync");
                            await _authentication.GetAuthenticationStateAsync(); // Authentifizierungszustand abrufen
                            await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] Navigate to: " + NavigateTo);

                            _appState.ResetUserCredential(); //⚠️
                            _appState.UpdateAppLoadingStatus(APP_LOADING_STATUS.LoadingFinished); //The app is loaded and ready to be displayed!
                            _navigationManager.NavigateTo(NavigateTo, forceLoad: true); //To load the route, forceLoad must be set to true for this to work!
                        }
                        else if(resultLogin != null && !string.IsNullOrEmpty(resultLogin.out_err))
                        {
                            // The server error text is appended to the configured general error
                            // text.
                            await _messageBoxService.ShowOkAsync(_appState?.T("Error") ?? "Error", _appState?.T(_globalState != null ? _globalState.ConfigGeneral?.ErrorText ?? "We’re sorry, but an error occurred!" : "We’re sorry, but an error occurred!") + " " + resultLogin.out_err);
                        }

                    }
                    else
                    {
                        // The typed account and password are cleared on every failed token
                        // request, so the user has to enter them again.
                        Login.Account= string.Empty;
                        Login.Password = string.Empty;

                        if(tokendata != null && _messageBoxService!=null)
                        {
                            // Enum.TryParse ignores case here, so "info_offline" matches
                            // INFO_OFFLINE. Numeric strings such as "3" also parse. A null or
                            // unknown text makes it fail.
                            MsgCodes = MSG_CODES.INFO_EMPTY;
                            if (Enum.TryParse(tokendata.out_err, true, out MsgCodes))
                            {
                                // An offline result opens the storage-location dialog. Any other
                                // parsed code is left in MsgCodes and is shown as an alert in the
                                // modal body on the next render.
                                if (MsgCodes == BlazorCore.MSG_CODES.INFO_OFFLINE)
                                {
                                    //Not internet connection on startup ⚠️ done by capacitor
                                    await SetLocalStorage();
                                }
                            }
                            else
                            {
                                // For text that is not a member of MSG_CODES, the raw error text
                                // is shown after the general error message.
                                await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState != null ? _globalState.ConfigGeneral?.ErrorText ?? "We’re sorry, but an error occurred!" : "We’re sorry, but an error occurred!") + " 'int.TryParse(tokendata.out_err, out int rawCode)' tokendata.out_err=" + tokendata.out_err);
                            }
                        }
                        else
                        {
                            // A null token result gets the general "no results" message.
                            await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState != null ? _globalState.ConfigGeneral?.ErrorText ?? "We’re sorry, but an error occurred!" : "We’re sorry, but an error occurred!") + " " + _appState.T("Server query returns no results. If the problems persist, please contact support."));
                        }

                        // Every failed token request ends with WrongUserCredentials and a route
                        // refresh, whatever message was shown before.
                        _appState.UpdateAppLoadingStatus(APP_LOADING_STATUS.WrongUserCredentials);
                        _eventAggregator.RoutesStateHasChanged();
                    }
                }
                else if (Login.Idp == IdentityProvider.microsoft || Login.Idp == IdentityProvider.google || Login.Idp == IdentityProvider.apple)
                {
                    // In a browser, external providers do not get a token here. Credentials are
                    // reset and the app reloads the provider route.
                    _appState.ResetUserCredential();
                    _appState.UpdateAppLoadingStatus(APP_LOADING_STATUS.LoadingFinished); //The app is loaded and ready to be displayed!
                    // For example the google provider loads "login/google" with forceLoad, so the
                    // server handles the provider redirect.
                    _navigationManager.NavigateTo("login/" + Login.Idp.ToString().ToLower(), forceLoad: true); //To load the route, forceLoad must be set to true for this to work!
                }

                // Meeting point of the native and account paths. Paths that return earlier clear
                // the spinner themselves.
                nativ_end_tpc:;
                // The explicit StateHasChanged below is needed because this method can run from a
                // click, from OnValidSubmit or after awaited dialogs.
                _isLoadingLoginButton = false; //Hide loading login button...
                this.StateHasChanged();
            }
        }
        catch (Exception ex)
        {
            // Any exception clears the spinner and shows the general error text with ErrorHelper's
            // context for the message. The END log below still runs.
            _isLoadingLoginButton = false;
            await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState != null ? _globalState.ConfigGeneral?.ErrorText ?? "We’re sorry, but an error occurred!" : "We’re sorry, but an error occurred!") + " " + BlazorCore.ErrorHelper.GetErrorContext(ex.Message));
        }

        await _appState.Log("[BLAZOR AuthenticationLogin.razor OnLoginClicked()] END");
    }

    /// <summary>
    /// Storage-location dialog used after a local account check fails, after SQLite initialization
    /// fails, or after an offline result. Each choice is persisted as its integer value and applied
    /// to app state.
    /// </summary>
    private async Task SetLocalStorage()
    {
        // Same guard as OnLoginClicked, so the dialog never opens without the storage key catalog
        // or platform storage.
        if (_appState?.Catalog.LocalStorage == null || _platformStorage == null) return;

        await _appState.Log("[BLAZOR AuthenticationLogin.razor SetLocalStorage()] START");

        try
        {
            // On Maui there is no choice: storage is set to Cloud_UseLastAppStateFromLocalStorage
            // and only an info message follows.
            if (_platform.GetCurrPlatform() == PLATFORMS.Maui)
            {
                await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.storagelocation, ((int)BlazorCore.Services.AppState.STORAGE_LOCATION.Cloud_UseLastAppStateFromLocalStorage).ToString());
                _appState.UpdateStorageLocation(BlazorCore.Services.AppState.STORAGE_LOCATION.Cloud_UseLastAppStateFromLocalStorage);
                this.StateHasChanged();
                await _messageBoxService.ShowOkAsync(_appState.T("Login"), _appState.T("User account and/or password not found."));
                return;
            }
            else
            {
                // Button mapping: Yes is Local, No is Local_CloudOrFallbackToLocal and Cancel is
                // Cloud_UseLastAppStateFromLocalStorage. Any other result changes nothing.
                var res = await _messageBoxService.ShowYesNoCancelAsync(_appState.T("Login"), _appState.T("User account and/or password not found.") + " " + _appState.T("Register the account or, if the account is available locally, set the storage location to “Local” and try to log in with a local account."), dialogPurpose: DialogPurpose.Information, yesButtonText: _appState.T("Local"), noButtonText: _appState.T("Cloud/Local"), cancelButtonText: _appState.T("Cloud"));

                // Each case writes platform storage first and then updates app state, so the
                // stored value and the in-memory location match after the dialog.
                switch (res)
                {
                    case MessageBoxResult.Yes:
                        await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.storagelocation, ((int)BlazorCore.Services.AppState.STORAGE_LOCATION.Local).ToString());
                        _appState.UpdateStorageLocation(BlazorCore.Services.AppState.STORAGE_LOCATION.Local);
                        this.StateHasChanged();
                        break;
                    case MessageBoxResult.No:
                        await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.storagelocation, ((int)BlazorCore.Services.AppState.STORAGE_LOCATION.Local_CloudOrFallbackToLocal).ToString());
                        _appState.UpdateStorageLocation(BlazorCore.Services.AppState.STORAGE_LOCATION.Local_CloudOrFallbackToLocal);
                        this.StateHasChanged();
                        break;
                    case MessageBoxResult.Cancel:
                        await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.storagelocation, ((int)BlazorCore.Services.AppState.STORAGE_LOCATION.Cloud_UseLastAppStateFromLocalStorage).ToString());
                        _appState.UpdateStorageLocation(BlazorCore.Services.AppState.STORAGE_LOCATION.Cloud_UseLastAppStateFromLocalStorage);
                        this.StateHasChanged();
                        break;
                }
            }

        }
        catch (Exception ex)
        {
            await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState != null ? _globalState.ConfigGeneral?.ErrorText ?? "We’re sorry, but an error occurred!" : "We’re sorry, but an error occurred!") + " " + BlazorCore.ErrorHelper.GetErrorContext(ex.Message));
        }


        await _appState.Log("[BLAZOR AuthenticationLogin.razor SetLocalStorage()] END");
    }

    /// <summary>
    /// Same dialog and button mapping as SetLocalStorage, but with the warning message. It is used
    /// when the local PIN cookie is missing or cannot be decoded.
    /// </summary>
    private async Task SetCloudStorage()
    {
        if (_appState?.Catalog.LocalStorage == null || _platformStorage == null) return;

        await _appState.Log("[BLAZOR AuthenticationLogin.razor SetCloudStorage()] START");

        try
        {
            // On Maui storage is set to the cloud location and only the warning is shown.
            if (_platform.GetCurrPlatform() == PLATFORMS.Maui)
            {
                await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.storagelocation, ((int)BlazorCore.Services.AppState.STORAGE_LOCATION.Cloud_UseLastAppStateFromLocalStorage).ToString());
                _appState.UpdateStorageLocation(BlazorCore.Services.AppState.STORAGE_LOCATION.Cloud_UseLastAppStateFromLocalStorage);
                this.StateHasChanged();
                await _messageBoxService.ShowOkAsync(_appState.T("Login"), _appState.T("Local login is not possible due to suspected manipulation attempts! To confirm your identity, please log in via the cloud and delete your PIN in Settings!"));
                return;
            }
            else
            {
                // Yes is Local, No is Local_CloudOrFallbackToLocal and Cancel is
                // Cloud_UseLastAppStateFromLocalStorage. A dialog closed any other way leaves the
                // location unchanged.
                var res = await _messageBoxService.ShowYesNoCancelAsync(_appState.T("Login"), _appState.T("Local login is not possible due to suspected manipulation attempts! To confirm your identity, please log in via the cloud and delete your PIN in Settings!"), dialogPurpose: DialogPurpose.Information, yesButtonText: _appState.T("Local"), noButtonText: _appState.T("Cloud/Local"), cancelButtonText: _appState.T("Cloud"));

                switch (res)
                {
                    case MessageBoxResult.Yes:
                        await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.storagelocation, ((int)BlazorCore.Services.AppState.STORAGE_LOCATION.Local).ToString());
                        _appState.UpdateStorageLocation(BlazorCore.Services.AppState.STORAGE_LOCATION.Local);
                        this.StateHasChanged();
                        break;
                    case MessageBoxResult.No:
                        await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.storagelocation, ((int)BlazorCore.Services.AppState.STORAGE_LOCATION.Local_CloudOrFallbackToLocal).ToString());
                        _appState.UpdateStorageLocation(BlazorCore.Services.AppState.STORAGE_LOCATION.Local_CloudOrFallbackToLocal);
                        this.StateHasChanged();
                        break;
                    case MessageBoxResult.Cancel:
                        await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.storagelocation, ((int)BlazorCore.Services.AppState.STORAGE_LOCATION.Cloud_UseLastAppStateFromLocalStorage).ToString());
                        _appState.UpdateStorageLocation(BlazorCore.Services.AppState.STORAGE_LOCATION.Cloud_UseLastAppStateFromLocalStorage);
                        this.StateHasChanged();
                        break;
                }
            }
        }
        catch (Exception ex)
        {
            await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState != null ? _globalState.ConfigGeneral?.ErrorText ?? "We’re sorry, but an error occurred!" : "We’re sorry, but an error occurred!") + " " + BlazorCore.ErrorHelper.GetErrorContext(ex.Message));
        }

        await _appState.Log("[BLAZOR AuthenticationLogin.razor SetCloudStorage()] END");
    }

    /// <summary>
    /// Checks the local database for an account and password pair. It returns false both when the
    /// pair is not found and when the query fails, so callers treat an error like a missing
    /// account.
    /// </summary>
    private async Task<bool> CheckLocalAccount(string email, string pas)
    {
        bool result = false;

        await _appState.Log("[BLAZOR AuthenticationLogin.razor CheckLocalAccount()] START");

        // The cmd_no_cloud key keeps this query on the local database.
        var db_para = new Dictionary<string, string>
        {
            { "@Case_", "ExistsEmailHashPasswordHash>>AuthUsers" },
            { "@EmailHash", email },
            { "@PasswordHash", pas },
            { "cmd_no_cloud", string.Empty }, //No web api request done, db_para has been popluated
        };

        // The data layer answers with a scalar. Its boolean value is the existence flag.
        ScalarModel resultCheckUser = await _dam.Scalar(db_para);
        await _appState.Log($"[BLAZOR AuthenticationLogin.razor CheckLocalAccount()] ExistsEmailHashPasswordHash>>AuthUsers: email={email}, resultCheckUser:", AppLogLevel.Div, resultCheckUser);
        // The boolean is trusted only when there is a result and no error text.
        if (resultCheckUser != null && string.IsNullOrEmpty(resultCheckUser.out_err))
        {
            result = resultCheckUser.out_value_bool;
        }
        else
        {
            // On failure the error text is logged, or a fixed marker when there is none, and the
            // user sees the general error message with an " err" suffix.
            var msg = (resultCheckUser != null && resultCheckUser.out_err != null) ? resultCheckUser.out_err : "CheckLocalAccount>>Scalar";
            await _appState.Log(msg);
            await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState != null ? _globalState.ConfigGeneral?.ErrorText ?? "We’re sorry, but an error occurred!" : "We’re sorry, but an error occurred!") + " err");
        }

        await _appState.Log("[BLAZOR AuthenticationLogin.razor CheckLocalAccount()] END");

        return result;
    }

    /// <summary>
    /// Mirrors an account into the local database when CheckLocalAccount does not find it. Failures
    /// are reported to the user but not thrown, so the calling login still goes ahead.
    /// </summary>
    private async Task CreateLocalAccount(string email, string pas, string unixts, string idp)
    {
        await _appState.Log("[BLAZOR AuthenticationLogin.razor CreateLocalAccount()] START");

        // Because CheckLocalAccount also returns false on a query error, an error there leads to
        // an attempt to create the account.
        if (await CheckLocalAccount(email, pas) == false)
        {
            //Not exists in local sqlite...
            var db_para = new Dictionary<string, string>
            {
                { "@Case_", "Register>>AuthUsers" },
                { "@UnixTS", unixts },
                { "@EmailHash", email },
                { "@PasswordHash", pas },
                { "@Int__Registration", "1" },
                { "@Int__TwoFA",  "0" },
                { "@active", "1" },
                { "@IdP", idp },
                { "cmd_no_cloud", string.Empty }
            };


            await _appState.Log("[BLAZOR AuthenticationLogin.razor CreateLocalAccount()] db_para");
            // The Register>>AuthUsers case with cmd_no_cloud runs on the local database only.
            // Registration is "1" and 2FA is "0" for the mirrored account.
            var result_sqlite = await _dam.GetTokenTPC(db_para);
            await _appState.Log("[BLAZOR AuthenticationLogin.razor CreateLocalAccount()] result_sqlite", AppLogLevel.Div, result_sqlite);
            // A null result or error text shows a message. The caller goes on to log in either
            // way.
            if (result_sqlite == null || !string.IsNullOrEmpty(result_sqlite.out_err))
            {
                await _appState.Log("[BLAZOR AuthenticationLogin.razor CreateLocalAccount()] Err=" + result_sqlite?.out_err);                
                await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState != null ? _globalState.ConfigGeneral?.ErrorText ?? "We’re sorry, but an error occurred!" : "We’re sorry, but an error occurred!") + " " + _appState.T("The local user could not be created. If the problem persists, please contact support."));
            }
        }

        await _appState.Log("[BLAZOR AuthenticationLogin.razor CreateLocalAccount()] END");
    }

    /// <summary>
    /// Close handler for the modal. The order is: hide locally, tell a two-way binding parent, then
    /// run the plain OnClose callback.
    /// </summary>
    private async Task OnCloseModal()
    {
        Visible = false;

        // Invoking a VisibleChanged with no delegate does nothing, so parents that do not bind
        // Visible are not affected.
        await VisibleChanged.InvokeAsync(Visible);

        // OnClose runs only when the parent set one.
        if (OnClose.HasDelegate)
        {
            await OnClose.InvokeAsync();
        }
    }

    /// <summary>
    /// Polls the cloud for a token stored under the polling id, about once a second. After
    /// maxSeconds attempts the user is asked whether to keep waiting. Declining, cancellation or an
    /// error returns the empty result.
    /// </summary>
    private async Task<ClientStorageModel> PollForAuthResult(string pollingId, CancellationToken cancellationToken, int maxSeconds = 30)
    {
        // Starts empty, so callers can detect "no token" by an empty WebApiToken instead of a null
        // check.
        var result = new ClientStorageModel { WebApiToken = string.Empty, UnixTS = string.Empty };

        // Each pass of the outer loop is one waiting round of maxSeconds polls. Answering Yes
        // starts another round.
        bool userWantsToContinue = true;

        try
        {
            while (userWantsToContinue)
            {
                // Example: maxSeconds 60 gives 60 queries, at least one second apart, before the
                // timeout question.
                for (int i = 0; i < maxSeconds; i++)
                {
                    // Checking before the delay stops at once when cancellation came in during the
                    // previous query.
                    cancellationToken.ThrowIfCancellationRequested();
                    await Task.Delay(1000, cancellationToken);

                    // The cmd_no_local key sends the lookup to the cloud, matching on the polling
                    // id that was sent in the external auth state.
                    var db_para = new Dictionary<string, string>
                    {
                        { "@Case_", "SelectByIdPClientIdent>>AuthUsers" },
                        { "@IdPClientIdent", pollingId },
                        { "cmd_no_local", string.Empty },
                    };

                    // Only WebApiToken and UnixTS are taken from the result.
                    var tokenData = await _dam.GetTokenIDP(db_para);

                    if (tokenData != null && !string.IsNullOrEmpty(tokenData.WebApiToken))
                    {
                        result.WebApiToken = tokenData.WebApiToken;
                        result.UnixTS = tokenData.UnixTS;
                        return result;
                    }
                }

                // Timeout – frage den Benutzer
                var confirm = await _messageBoxService.ShowYesNoAsync(
                    _appState.T("Info"),
                    _appState.T("Your sign-in process took longer than expected, and authentication was stopped. Would you like to continue account verification now?"),
                    DialogPurpose.Information, yesButtonText: _appState.T("Yes"), noButtonText: _appState.T("No")
                );

                // Any answer other than Yes ends the loop and returns the empty result.
                userWantsToContinue = confirm == MessageBoxResult.Yes;
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            // Errors other than cancellation are shown to the user. The method then returns the
            // empty result instead of throwing.
            await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState != null ? _globalState.ConfigGeneral?.ErrorText ?? "We’re sorry, but an error occurred!" : "We’re sorry, but an error occurred!") + " " + BlazorCore.ErrorHelper.GetErrorContext(ex.Message));
        }

        return result;
    }

    /// <summary>
    /// Waits for the external sign-in result in two ways at once: a SignalR push to this polling
    /// id, and background polling that starts two seconds later. The first result that arrives
    /// wins, because both sides complete the same TaskCompletionSource with TrySetResult.
    /// </summary>
    private async Task<ClientStorageModel> StartHybridAuth(string pollingId, CancellationToken cancellationToken)
    {
        await _appState.Log("[BLAZOR pE] START StartHybridAuth");
        // TrySetResult on both sides means a later push or poll result cannot replace the first
        // one or throw.
        var tcs = new TaskCompletionSource<ClientStorageModel>();

        // Built fresh on each call, with automatic reconnect, to the auth hub URL from the web API
        // configuration.
        _hubConnection = new HubConnectionBuilder()
            .WithUrl(_globalState.ConfigWebapi.url_AuthHub, options =>
            {
                // Allows WebSockets or long polling, so the hub still connects where WebSockets
                // are blocked.
                options.Transports = Microsoft.AspNetCore.Http.Connections.HttpTransportType.WebSockets | Microsoft.AspNetCore.Http.Connections.HttpTransportType.LongPolling;
            })
            .WithAutomaticReconnect()
            .Build();

        // Registered before StartAsync, so a ticket pushed right after the subscribe call is not
        // missed.
        _hubConnection.On<AuthTicketDto>("ReceiveAuthTicket", dto =>
        {
            tcs.TrySetResult(new ClientStorageModel
            {
                WebApiToken = dto.WebApiToken,
                UnixTS = dto.UnixTS,
            });
        });
        // Empty default returned when the wait is cancelled.
        ClientStorageModel result=new ClientStorageModel { WebApiToken = string.Empty, UnixTS = string.Empty };

        try
        {
            // Both the start and the subscribe call honour the token, so DisposeAsync can abort
            // them.
            await _hubConnection.StartAsync(cancellationToken);
            // Subscribes this connection to tickets for the polling id carried in the external
            // auth state.
            await _hubConnection.InvokeAsync("SubscribeToAuth", pollingId, cancellationToken);

            // parallel Polling
            _ = Task.Run(async () =>
            {
                try
                {
                    // The two-second wait gives the push channel a head start. Polling is skipped
                    // if a ticket has arrived or cancellation has come in by then.
                    await Task.Delay(2000, cancellationToken); // warten bis SignalR bereit ist
                    if (!tcs.Task.IsCompleted && !cancellationToken.IsCancellationRequested)
                    {
                        // Background rounds last 60 seconds each, instead of the default 30 used
                        // in the fallback below.
                        var pollingResult = await PollForAuthResult(pollingId, cancellationToken, 60);
                        if (pollingResult != null && !string.IsNullOrEmpty(pollingResult.WebApiToken))
                        {
                            // Only a non-empty token completes the wait here. Otherwise the
                            // finally block completes it with an empty model.
                            tcs.TrySetResult(pollingResult);
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception)
                {
                }
                finally
                {
                    // A poll that ends without a token (declined, failed or cancelled) ends the wait
                    // with an empty result; a ticket already received keeps its result.
                    tcs.TrySetResult(new ClientStorageModel { WebApiToken = string.Empty, UnixTS = string.Empty });
                }
            }, cancellationToken);

            // This await is not cancellable by itself. It ends through the hub handler or through
            // the background task's finally block.
            result = await tcs.Task;
        }
        catch (OperationCanceledException)
        {
            // Cancellation during start or subscribe ends here with the empty result.
            await _appState.Log("[BLAZOR AuthenticationLogin.razor StartHybridAuth()] canceled");
        }
        catch (Exception)
        {
            // fallback – dann Polling mit Rückfrage
            var pollingResult = await PollForAuthResult(pollingId, cancellationToken);
            // When the hub cannot be used, for example because it fails to start, polling in the
            // foreground with 30-second rounds and the continue question takes over.
            if (pollingResult != null && !string.IsNullOrEmpty(pollingResult.WebApiToken))
            {
                result = pollingResult;
            }
        }
        finally
        {
            if (_hubConnection != null)
            {
                // Stopping and disposing here also runs after a successful result, so DisposeAsync
                // later finds no live connection.
                await _hubConnection.StopAsync();
                await _hubConnection.DisposeAsync();
            }
        }

        return result;
    }

    /// <summary>
    /// Click handler for the browser HTML form. It asks the OTP service whether 2FA applies,
    /// collects the code if so, then has JavaScript submit the real form so the browser posts to
    /// ApiEndpoint.
    /// </summary>
    private async Task OnLoginClickedHtmlForm()
    {
        // Returns before showing the spinner when no OTP service is available.
        if (_otp == null) return;

        try
        {
            _isLoadingLoginButton = true;
            this.StateHasChanged();
            // The short delay lets the spinner render before the server call.
            await Task.Delay(10);

            OtpParametersModel otpParameters = new OtpParametersModel();
            otpParameters.Account = Login.Account;
            otpParameters.Password = Login.Password;

            // The server decides whether this account needs a second factor. Without one the form
            // is submitted with empty OTP fields.
            if (await _otp.CheckServerLoginState(otpParameters) == true)
            {
                //2FA OTP
                var result = await _messageBoxService.ShowAsync<Otp.Otp, (string, string, string, string)>(new { EmailHash = Login.Account, PasswordHash = Login.Password, FocusDelayMilliseconds = 150 }, "2FA", CssClassModalContent = "tpc-form-bg-01", true);

                // The first two tuple items are the OTP digits and the backup code. Non-null
                // values go into Login, which feeds the hidden form inputs.
                if (result.Item1 != null)
                {
                    Login.OtpUserDigitInput = result.Item1;
                }

                if (result.Item2 != null)
                {
                    Login.OtpBackupCode = result.Item2;
                }
            }

            // Re-render and wait so the hidden inputs hold the OTP values before the browser reads
            // the form.
            this.StateHasChanged();
            await Task.Delay(10);
            // Calls the helper defined in the injected script, which posts the form natively.
            await _jsRuntime.InvokeVoidAsync("loginHelper.submitLoginForm");
            // Waits 300 ms after triggering the post before updating the app state.
            await Task.Delay(300); //minimum
            // The status is set to ApplicationStart and route listeners are told to refresh. The
            // spinner flag is cleared without an explicit render because the event callback
            // re-renders after this handler finishes.
            _appState.UpdateAppLoadingStatus(APP_LOADING_STATUS.ApplicationStart);
            _eventAggregator.RoutesStateHasChanged();
            _isLoadingLoginButton = false; //Hide loading login button...
        }
        catch (Exception ex)
        {
            _isLoadingLoginButton = false;
            await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState != null ? _globalState.ConfigGeneral?.ErrorText ?? "We’re sorry, but an error occurred!" : "We’re sorry, but an error occurred!") + " " + BlazorCore.ErrorHelper.GetErrorContext(ex.Message));
        }
    }
}
