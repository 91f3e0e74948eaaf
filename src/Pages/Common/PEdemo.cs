/*
 * Renders a demo page at /PEdemo whose content appears only for authorized users: a
 * local-notification scheduler, an image picker, two OTP inputs, three legal-text accordions with
 * language selects, app settings and a translation preview. The render tree is built by hand.
 * BuildRenderTree wraps RenderAuthorized in an AuthorizeView, RenderAuthorized calls
 * RenderLegalSection, which calls RenderLanguageSelect, which fills its options from
 * RenderLanguageOptions. Bound values live in the component's fields, and each ValueChanged
 * callback writes back into one of them. OnInitialized seeds the legal-section languages from the
 * global configuration, and the first OnAfterRenderAsync pulls the native flag and the selected
 * language from app state.
 */
using System;
using System.Linq.Expressions;
using BlazorCore.Helpers;
using BlazorCore.Services.Authentication;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.LocalNotification;
using BlazorCore.Services.Otp;
using BlazorCore.Services.AppState;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using p11.UI;
using p11.UI.Services;
using galteVio.Shared.Pages.Common.Media;
using galteVio.Shared.Pages.Common.Otp;
using Task = System.Threading.Tasks.Task;

namespace galteVio.Shared.Pages.Common;

[Route("/PEdemo")]
public class PEdemo : ComponentBase
{
    BlazorCore.Services.Authentication.LoginModel loginModel = new BlazorCore.Services.Authentication.LoginModel();

    bool showLoginModal;
    bool isLoading;
    /// <summary>
    /// Set once after the first render from the app state's IsNativeApp, falling back to false when
    /// no app state was injected.
    /// </summary>
    bool UseNativeFeatures;

    /// <summary>
    /// Two-way bound to the notification textarea; empty means Send only shows an error toast, and
    /// it is reset to empty after a notification is scheduled.
    /// </summary>
    private string NotificationMessage = string.Empty;
    /// <summary>
    /// Passed to the media component as ImageDataUrl and replaced through its ImageDataUrlChanged
    /// callback.
    /// </summary>
    private string ImageData = string.Empty;
    private string ThumbnailData = string.Empty;

    /// <summary>
    /// Read only in OnInitialized, for ConfigGeneral.DefaultLanguage.
    /// </summary>
    [Inject] private IGlobalStateBase? _globalState { get; set; }
    /// <summary>
    /// Supplies the translation lookup T, IsNativeApp, SelectedLanguage and LoadTranslations used
    /// by this page.
    /// </summary>
    [Inject] private IAppStateBase? _appState { get; set; }
    [Inject] private ILocalNotification? LocalNotification { get; set; }
    [Inject] private IToastService? ToastService { get; set; }

    /// <summary>
    /// Language
    /// </summary>
    string LanguageImprint = string.Empty;
    /// <summary>
    /// Like LanguageImprint and LanguageTerm, backs one legal section's language select and starts
    /// at the configured default language.
    /// </summary>
    string LanguagePolicy = string.Empty;
    string LanguageTerm = string.Empty;
    /// <summary>
    /// Backs the translation select; after the first render it takes the app state's
    /// SelectedLanguage.
    /// </summary>
    string LanguageTranslation = string.Empty;
    string LanguageText = string.Empty;

    OtpRevokeTextModel? _revokeTexts;


    /// <summary>
    /// The NotAuthorized fragment emits only spacing, so unauthenticated users see just the page
    /// heading.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3>pE Demo</h3>\r\n<br>\r\n<hr>\r\n<br>\r\n\r\n");
        builder.OpenComponent<AuthorizeView>(1);
        // The authentication state passed as context is not used; the method group
        // RenderAuthorized serves directly as the fragment.
        builder.AddAttribute(2, "Authorized", (RenderFragment<AuthenticationState>)(context => RenderAuthorized));
        builder.AddAttribute(3, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => notAuthorized =>
        {
            notAuthorized.AddMarkupContent(0, "<br><br><br>");
        }));
        builder.CloseComponent();
    }


    /// <summary>
    /// Frame sequence numbers here are fixed literals so Blazor's diff can match frames between
    /// renders; the helper calls are wrapped in regions because each helper numbers its own frames
    /// from 0.
    /// </summary>
    private void RenderAuthorized(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3>Abmeldung aus der App</h3>\r\n\r\n\r\n        <br> <br>\r\n\r\n\r\n        ");
        builder.AddMarkupContent(1, "<h3>Passwort ändern</h3>\r\n\r\n\r\n        <br> <hr> <br>\r\n\r\n\r\n        ");

        builder.AddMarkupContent(2, "<h3>Lokale Notifikation (aktivieren in 20 Sekunden)</h3>\r\n        ");
        builder.OpenComponent<P11Textarea<string>>(3);
        builder.AddComponentParameter(4, "Label", "Ihre Benachrichtigungsbeldung");
        builder.AddComponentParameter(5, "Description", "Schreiben Sie hier einen Text");
        builder.AddComponentParameter(6, "Value", NotificationMessage);
        // With Value, this forms a two-way binding; creating the callback with this as receiver
        // re-renders the page after the assignment.
        builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, value => NotificationMessage = value));
        builder.CloseComponent();
        builder.AddMarkupContent(8, "\r\n        ");
        builder.OpenComponent<P11Button>(9);
        builder.AddComponentParameter(10, "Text", "Send");
        // SendNotificationAsync takes no arguments, so the factory wraps it as a Func<Task> and
        // ignores the mouse event.
        builder.AddComponentParameter(11, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SendNotificationAsync));
        builder.AddComponentParameter(12, "ButtonVariant", ButtonVariant.Secondary);
        builder.CloseComponent();
        builder.AddMarkupContent(13, "\r\n        <br> <hr> <br>\r\n\r\n\r\n        ");

        builder.AddMarkupContent(14, "<h3>Bild laden (Speicher / Kamera)</h3>\r\n        ");
        builder.OpenComponent<Media.Media>(15);
        builder.AddComponentParameter(16, "ButtonMinWidth", "40px");
        builder.AddComponentParameter(17, "Size", Size.Medium);
        builder.AddComponentParameter(18, "PreviewModalTitle", "Bild");
        builder.AddComponentParameter(19, "ImageQuality", 5);
        builder.AddComponentParameter(20, "CropToSquare", true);
        builder.AddComponentParameter(21, "ButtonOrientation", ButtonOrientation.Horizontal);
        builder.AddComponentParameter(22, "ImageDataUrl", ImageData);
        builder.AddComponentParameter(23, "ThumbnailDataUrl", ThumbnailData);
        builder.AddComponentParameter(24, "ThumbnailSize", 64);
        builder.AddComponentParameter(25, "ImageDataUrlChanged", EventCallback.Factory.Create<string>(this, newValue => ImageData = newValue));
        builder.CloseComponent();
        builder.AddMarkupContent(26, "\r\n        <br> <hr> <br>\r\n\r\n\r\n        ");

        builder.AddMarkupContent(27, "<h3>OTP-Setup</h3>\r\n        <br> <hr> <br>\r\n\r\n\r\n        ");

        builder.AddMarkupContent(28, "<h3>2FA</h3>\r\n        ");
        builder.OpenComponent<Otp.Otp>(29);
        builder.AddComponentParameter(30, "FocusDelayMilliseconds", 80);
        builder.CloseComponent();
        builder.AddMarkupContent(31, "\r\n        <br> <hr> <br>\r\n\r\n        ");

        builder.AddMarkupContent(32, "<h3>Pin</h3>\r\n        ");
        // A second, independent Otp instance; its distinct sequence number keeps its state apart
        // from the first one.
        builder.OpenComponent<Otp.Otp>(33);
        builder.AddComponentParameter(34, "FocusDelayMilliseconds", 80);
        builder.CloseComponent();
        builder.AddMarkupContent(35, "\r\n        <br> <hr> <br>\r\n\r\n\r\n        ");

        // Regions give each helper call its own sequence-number scope, so the helper's frames
        // numbered 0 to 4 do not clash with the numbers in this method.
        builder.OpenRegion(36);
        // The setter lambda and getter expression go on to the select's ValueChanged and
        // ValueExpression; picking "de-DE" here assigns LanguageImprint = "de-DE".
        RenderLegalSection<ImprintCommon>(builder, "Impressum anzeige", "idLanguage1", "languageImprint",
            LanguageImprint, value => LanguageImprint = value, () => LanguageImprint);
        builder.CloseRegion();

        builder.OpenRegion(37);
        RenderLegalSection<PrivacyCommon>(builder, "Datenschutz anzeige", "idLanguage2", "languagePolicy",
            LanguagePolicy, value => LanguagePolicy = value, () => LanguagePolicy);
        builder.CloseRegion();

        builder.OpenRegion(38);
        RenderLegalSection<TermsCommon>(builder, "AGB anzeige", "idLanguage3", "languageAGB",
            LanguageTerm, value => LanguageTerm = value, () => LanguageTerm);
        builder.CloseRegion();

        builder.OpenElement(39, "div");
        builder.AddAttribute(40, "class", "col-12 col-md-6 mx-auto");
        builder.AddMarkupContent(41, "<h3>Einstellungen</h3>\r\n            ");
        builder.OpenComponent<global::galteVio.Shared.Pages.Common.AppState.AppStateSettings>(42);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(43, "\r\n        <br> <hr> <br>\r\n\r\n\r\n        ");

        builder.AddMarkupContent(44, "<h3>Sprachübersetzung</h3>\r\n        ");
        builder.AddMarkupContent(45, "<label for=\"idLanguage4\" class=\"form-label\">Sprache</label>\r\n        ");
        builder.OpenRegion(46);
        // Only this select passes OnChanged, so a change updates LanguageTranslation and also
        // calls OnChanged_Translation.
        RenderLanguageSelect(builder, "idLanguage4", "languageTranslation",
            LanguageTranslation, value => LanguageTranslation = value, () => LanguageTranslation,
            EventCallback.Factory.Create<string>(this, OnChanged_Translation));
        builder.CloseRegion();
        builder.AddMarkupContent(47, "\r\n        <br>\r\n        ");
        builder.OpenComponent<P11Label>(48);
        // These labels look up fixed keys through the app state on every render, so they show
        // whichever translations are loaded at that time.
        builder.AddComponentParameter(49, "Text", _appState.T("English"));
        builder.CloseComponent();
        builder.AddMarkupContent(50, "<br>\r\n        ");
        builder.OpenComponent<P11Label>(51);
        builder.AddComponentParameter(52, "Text", _appState.T("Hi, how are you!"));
        builder.CloseComponent();
        builder.AddMarkupContent(53, "<br>\r\n        ");
        builder.OpenComponent<P11Label>(54);
        builder.AddComponentParameter(55, "Text", _appState.T("Hello"));
        builder.CloseComponent();
        builder.AddMarkupContent(56, "<br>\r\n\r\n        <br><br><br>");
    }


    /// <summary>
    /// Emits a heading, then an accordion with a fixed title whose body holds a language label, a
    /// select bound through the given value, setter and expression, and a parameterless TContent
    /// instance; the IComponent constraint is what allows OpenComponent&lt;TContent&gt;.
    /// </summary>
    private void RenderLegalSection<TContent>(RenderTreeBuilder builder, string heading, string selectId, string selectName,
        string value, Action<string> valueChanged, Expression<Func<string>> valueExpression) where TContent : IComponent
    {
        builder.AddMarkupContent(0, "<h3>" + heading + "</h3>\r\n        ");
        builder.OpenComponent<P11AccordionNative>(1);
        // Title and ChildContent are separate RenderFragments, each with its own builder, so their
        // sequence numbers restart at 0.
        builder.AddAttribute(2, "Title", (RenderFragment)(title =>
        {
            title.AddMarkupContent(0, "<span>öffnen</span>");
        }));
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
        {
            // selectId is also passed as the select's Id, pairing this label with that select.
            content.AddMarkupContent(0, "<label for=\"" + selectId + "\" class=\"form-label\">Sprache</label>\r\n                ");
            content.OpenRegion(1);
            // A nested region is needed because RenderLanguageSelect numbers its frames from 0 as
            // well.
            RenderLanguageSelect(content, selectId, selectName, value, valueChanged, valueExpression);
            content.CloseRegion();
            content.AddMarkupContent(2, "\r\n\r\n                <hr>\r\n\r\n                ");
            content.OpenComponent<TContent>(3);
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(4, "\r\n        <br> <hr> <br>\r\n\r\n\r\n        ");
    }


    /// <summary>
    /// Builds a P11Select&lt;string, string&gt; bound two-way to one field; onChanged is optional,
    /// and when it is null the OnChanged parameter is left out entirely, so sequence 2 is simply
    /// skipped.
    /// </summary>
    private void RenderLanguageSelect(RenderTreeBuilder builder, string id, string name, string value,
        Action<string> valueChanged, Expression<Func<string>> valueExpression, EventCallback<string>? onChanged = null)
    {
        builder.OpenComponent<P11Select<string, string>>(0);
        builder.AddComponentParameter(1, "Id", id);
        if (onChanged.HasValue)
        {
            builder.AddComponentParameter(2, "OnChanged", onChanged.Value);
        }
        builder.AddComponentParameter(3, "Name", name);
        builder.AddComponentParameter(4, "PlaceholderText", "Sprache auswählen");
        builder.AddComponentParameter(5, "AriaLabel", "Sprache auswählen");
        builder.AddComponentParameter(6, "Value", value);
        // Wrapping the Action with this as receiver makes the page re-render after the bound field
        // changes.
        builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
        builder.AddComponentParameter(8, "ValueExpression", valueExpression);
        // The option list comes from the static RenderLanguageOptions, used directly as the
        // select's child content.
        builder.AddAttribute(9, "ChildContent", (RenderFragment)RenderLanguageOptions);
        builder.CloseComponent();
    }


    /// <summary>
    /// Static because it uses no instance state; the four option values are culture names, and with
    /// no value chosen the select shows its placeholder.
    /// </summary>
    private static void RenderLanguageOptions(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<option value=\"sr-Cyrl\">Српски</option>\r\n                    ");
        builder.AddMarkupContent(1, "<option value=\"sr-Latn\">Srpski</option>\r\n                    ");
        builder.AddMarkupContent(2, "<option value=\"en-US\">English</option>\r\n                    ");
        builder.AddMarkupContent(3, "<option value=\"de-DE\">Deutsch</option>");
    }


    /// <summary>
    /// A non-empty message is scheduled 20 seconds after the current local time, a success toast is
    /// shown with 5000 as its duration, and the message is cleared so the textarea empties on the
    /// next render; a null or empty message shows an error toast with duration 0 instead.
    /// </summary>
    private async Task SendNotificationAsync()
    {
        if (!string.IsNullOrEmpty(NotificationMessage))
        {
            // Every notification is scheduled with the same id string "id".
            LocalNotification.ScheduleNotification("id", "Erinnerung", NotificationMessage, DateTime.Now.AddSeconds(20));
            await ToastService.ShowSuccessAsync("Lokale Benachrichtigung erfolgreich geplant!", "Erfolgreich", 5000, true, ToastPosition.BottomRight);
            NotificationMessage = string.Empty;
        }
        else
        {
            await ToastService.ShowErrorAsync("Bitte geben Sie eine lokale Benachrichtigung ein!", "Achtung", 0, true, ToastPosition.BottomRight);
        }
    }


    /// <summary>
    /// Runs before the first render, so the three legal selects start on the configured default
    /// language.
    /// </summary>
    protected override void OnInitialized()
    {
        if (_appState != null)
        {
            LanguageImprint = _globalState.ConfigGeneral.DefaultLanguage;
            LanguagePolicy = _globalState.ConfigGeneral.DefaultLanguage;
            LanguageTerm = _globalState.ConfigGeneral.DefaultLanguage;
        }
    }


    /// <summary>
    /// Acts only on the first render; since these fields change after rendering, StateHasChanged is
    /// needed for the new language and flag to reach the UI.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        try
        {
            if (firstRender == true)
            {
                // Yields for 10 ms before reading the app state.
                await Task.Delay(10);
                UseNativeFeatures = _appState?.IsNativeApp ?? false;
                LanguageTranslation = _appState.SelectedLanguage;
                StateHasChanged();
            }
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    private void OnChanged_Translation(string newLanguage)
    {
        // A null selection falls back to "en-US"; for example, choosing "de-DE" calls
        // LoadTranslations(true, "de-DE").
        _appState.LoadTranslations(true, newLanguage ?? "en-US");
    }

}
