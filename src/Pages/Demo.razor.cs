#pragma warning disable CA1416
using BlazorCore.Constants;
using BlazorCore.Models;
using BlazorCore.Services;
using BlazorCore.Services.AppState;
using BlazorCore.Services.Dam;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.Platform;
using BlazorCore.Services.Shared;
using BlazorCore.Services.StorageEngine;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using p11.UI;
using p11.UI.Models;
using p11.UI.Services;
using System.Diagnostics;
using galteVio.Shared.Pages.Common.Authentication;
using static BlazorCore.Services.StorageEngine.StorageEngine;
using JSL = BlazorCore.Services.JsLoader.JsLoader;
using Lists = BlazorCore.Models.Lists;
using M = BlazorCore.Models;

namespace galteVio.Shared.Pages;

/// <summary>
/// Served at the site root; IDisposable is implemented so the EventAggregator subscription added in
/// OnInitialized can be removed.
/// </summary>
[Route("/")]
public class Demo : ComponentBase, IDisposable
{

    // inject
    [Inject] private IGlobalStateBase GlobalState { get; set; } = default!;

    [Inject] private IAppStateBase AppState { get; set; } = default!;

    [Inject] private IPlatformBase Platform { get; set; } = default!;

    [Inject] private IDamBase Dam { get; set; } = default!;

    /// <summary>
    /// Raises OnOpenAboutHome, which this page uses to open its About modal from outside the
    /// component.
    /// </summary>
    [Inject] private BlazorCore.Services.EventAggregator.IEventAggregator EventAggregator { get; set; } = default!;

    /// <summary>
    /// Rows shown in the storage table; LoadData replaces the whole list and the storage-type
    /// change handler clears it.
    /// </summary>
    private List<M.AppParameterModel> _parameters = new();
    /// <summary>
    /// Bound two-way to the name input; SaveParameter ignores a blank or whitespace-only name and
    /// resets both new-parameter fields after saving.
    /// </summary>
    private string _newParameterName = "";
    private string _newParameterValue = "";

    // Persönliche Formular - Felder:
    private string _imgJpeg = string.Empty;
    /// <summary>
    /// Base64 thumbnail from the media component; when empty, the placeholder picture is shown and
    /// the page's own delete button is hidden.
    /// </summary>
    private string _imgJpegThumbnail = string.Empty;
    /// <summary>
    /// Shown in the chart section's "Last Interaction" box only when it is non-empty.
    /// </summary>
    private string _lastClickedInfo = "";


    /// <summary>
    /// Translated result of the last email send; the alert under the email form appears only while
    /// this is non-empty.
    /// </summary>
    private string ShowEmailresult = string.Empty;

    // private variable
    private PLATFORMS _platform = PLATFORMS.UNKNOWN;

    private string _title = "Blazor-Cross Host";

    // private class
    private DemoModel _demo = new();

    // Class
    private class DemoModel
    {
        /// <summary>
        /// Each flag decides whether the login panel or a modal is part of the render tree;
        /// callbacks set them and the next render adds or drops the component.
        /// </summary>
        public bool IsVisibleLogin { get; set; } = false;
        public bool IsOpenModalAbout { get; set; } = false;
        public bool IsOpenModalDonate { get; set; } = false;
        public bool IsOpenModalCookies { get; set; } = false;
        public bool IsOpenDropdownDownloadApp { get; set; } = false;
        /// <summary>
        /// Created once per page instance and passed as the modals' Id, so each modal keeps the
        /// same id across renders.
        /// </summary>
        public Guid IdAbout = Guid.NewGuid();
        public Guid IdDonate = Guid.NewGuid();
        public Guid IdCookies = Guid.NewGuid();
    }

    protected override async Task OnInitializedAsync()
    {
        AppState.UpdateUserAccount("<ARGON2_PASSWORD_HASH>");
        AppState.UpdateUnixTS("T0008249382151875264382696222072918");
        AppState.InitializeUnixTSUser(AppState.UnixTS);
        AppState.InitializeUnixTSDeviceId(Platform.GetDeviceInfo());

        await LoadData();
    }


    /// <summary>
    /// Asks only for rows in the "demo-test" scope. A null out_list becomes an empty list and null
    /// entries are dropped, so the table loop never meets a null row; StateHasChanged requests a
    /// render once the new list is in place.
    /// </summary>
    private async Task LoadData()
    {
        var queryparams = new Dictionary<string, string>
        {
            { "@Case_", "Select>>AppParameter" },
            { "@Scope", "demo-test" },  // ✅ Nur "demo-test" Einträge
            { "@AuthUsers_unixTS", AppState.UnixTS }
        };

        var result = await Dam.ReadData<M.AppParameterModel>(queryparams);
        _parameters = result.out_list?.Where(x => x != null).Cast<M.AppParameterModel>().ToList() ?? new List<M.AppParameterModel>();
        StateHasChanged();
    }


    /// <summary>
    /// Saves one row keyed by a fresh id from AppState.GenerateUniqueId; an empty value is allowed,
    /// only the name is required. For example, name "AppTheme" and value "DarkMode" give one Save
    /// call with both, scope "demo-test", then both inputs are cleared and LoadData rereads the
    /// table.
    /// </summary>
    private async Task SaveParameter()
    {
        if (string.IsNullOrWhiteSpace(_newParameterName)) return;

        var nr = AppState.GenerateUniqueId();

        var queryParams = new Dictionary<string, string>()
        {
            { "@Case_", "Save>>AppParameter" },
            { "@UnixTS", nr },
            { "@ParameterName", _newParameterName },
            { "@ParameterValue", _newParameterValue },
            { "@Scope", "demo-test" }, // ✅ Nur für Demo/Test
            { "@AuthUsers_unixTS", AppState.UnixTS }
        };

        await Dam.Save(queryParams);
        // Inputs are reset before the reload, so the refreshed render shows an empty form.
        _newParameterName = "";
        _newParameterValue = "";
        await LoadData();
    }

    /// <summary>
    /// Deletes by the row's UnixTS alone, with no scope or user entry, through ExecQuery rather
    /// than Save, then reloads so the row disappears from the table.
    /// </summary>
    private async Task DeleteParameter(M.AppParameterModel param)
    {
        var queryParams = new Dictionary<string, string>()
        {
            { "@Case_", "Delete>>AppParameter" },
            { "@UnixTS", param.UnixTS }
        };
        await Dam.ExecQuery(queryParams);
        await LoadData();
    }

    /// <summary>
    /// Turns the shared config into a radar chart. Type, labels and both datasets are replaced
    /// outright, so earlier bar or randomized data is gone, and the radial scale is suggested to
    /// run from 0 to 100 to match the skill scores.
    /// </summary>
    private void LoadRadarChart()
    {
        if (_config == null) return;
        _config.Type = P11ChartType.Radar.ToChartJs();
        _config.Data.Labels = new() { "Coding", "Design", "A11y", "Testing", "DevOps", "Documentation" };
        _config.Data.Datasets.Clear();

        var set1 = new P11Dataset
        {
            Label = "Senior Developer",
            Data = new() { 95, 70, 90, 85, 80, 75 }
        };
        set1.SetStyle("backgroundColor", "rgba(52, 152, 219, 0.2)");
        set1.SetStyle("borderColor", "#3498db");
        set1.SetStyle("borderWidth", 3);

        var set2 = new P11Dataset
        {
            Label = "Junior Developer",
            Data = new() { 60, 85, 40, 55, 30, 90 }
        };
        set2.SetStyle("backgroundColor", "rgba(231, 76, 60, 0.2)");
        set2.SetStyle("borderColor", "#e74c3c");
        set2.SetStyle("borderWidth", 3);

        _config.Data.Datasets.Add(set1);
        _config.Data.Datasets.Add(set2);

        _config.SetOption("scales.r.suggestedMin", 0);
        _config.SetOption("scales.r.suggestedMax", 100);
        _config.SetOption("animation.easing", P11ChartAnimationEasing.EaseInOutQuad);

        StateHasChanged();
    }

    /// <summary>
    /// Changes only the chart type and line tension and keeps the current labels and datasets;
    /// after a radar switch, the line chart shows the six skill labels and both developer datasets.
    /// </summary>
    private void LoadLineChart()
    {
        if (_config == null) return;
        _config.Type = P11ChartType.Line.ToChartJs();
        _config.SetOption("elements.line.tension", 0.4);
        StateHasChanged();
    }

    private void RandomizeData()
    {
        // The count check keeps the indexer below from failing when no dataset exists.
        if (_config == null || _config.Data.Datasets.Count == 0) return;

        var rand = new Random();
        // This replaces only the first dataset, with one value per label (Q1–Q4, or the radar's
        // six). Random.Next excludes the upper bound, so each value is 1000–9999.
        _config.Data.Datasets[0].Data = _config.Data.Labels.Select(_ => (double?)rand.Next(1000, 10000)).ToList();
        StateHasChanged();
    }

    /// <summary>
    /// Maps the contact form's completion flag to a translated message that RenderEmail shows below
    /// the form.
    /// </summary>
    private async Task HandleEmailResult(bool success)
    {
        if (success)
        {
            ShowEmailresult = AppState.T("Email sent successfully");
        }
        else
        {
            ShowEmailresult = AppState.T("Email failed");
        }
    }

    // Overrides
    protected override void OnInitialized()
    {
        // Pairs with the unsubscribe in Dispose; without that, the aggregator would keep calling
        // OpenAboutHome on a disposed page.
        EventAggregator.OnOpenAboutHome += OpenAboutHome;
        if (Platform != null)
        {
            // Native features are turned on only for Windows and Mac; they hide the page's own
            // image preview and trash button in RenderMedia. Other platforms, or a null Platform,
            // leave them off.
            _platform = Platform.GetCurrPlatform();
            if (_platform == PLATFORMS.WINDOWS || _platform == PLATFORMS.MAC)
            {
                _useNativeFeatures = true;
            }
        }

        // Built here in the synchronous initializer so the chart section has a config on its first
        // render: four quarterly values, Y axis starting at zero, aspect ratio not kept.
        _config = new P11ChartConfig();
        _config.Data.Labels = new() { "Q1", "Q2", "Q3", "Q4" };

        var dataset = new P11Dataset
        {
            Label = "Annual Revenue 2026",
            Data = new() { 4500.50, 8200.00, 6100.25, 9500.80 }
        };

        dataset.SetStyle("backgroundColor", "rgba(52, 152, 219, 0.6)");
        dataset.SetStyle("borderColor", "#2980b9");
        dataset.SetStyle("borderWidth", 2);
        _config.Data.Datasets.Add(dataset);

        _config.SetOption("responsive", true);
        _config.SetOption("maintainAspectRatio", false);
        _config.SetOption("scales.y.beginAtZero", true);
    }


    /// <summary>
    /// InvokeAsync runs the flag change and render on the component's dispatcher, as Blazor
    /// requires when the event is raised from another thread; the returned task is not awaited.
    /// </summary>
    private void OpenAboutHome() => InvokeAsync(() => { _demo.IsOpenModalAbout = true; StateHasChanged(); });

    public void Dispose() => EventAggregator.OnOpenAboutHome -= OpenAboutHome;

    /// <summary>
    /// Chart config shared by the chart section and its three buttons; each handler changes it in
    /// place and then renders.
    /// </summary>
    private P11ChartConfig? _config;

    private bool _useNativeFeatures;
    private bool _preventPhonePreviewOpen;
    private AuthenticationLogout? _logoutComponent;

    /// <summary>
    /// Top-level sequence numbers are fixed literals. Each helper takes one of them and opens a
    /// region, where numbering restarts at 0, so the helper's own literals cannot clash with the
    /// page's. The login panel and both modals appear only while their DemoModel flag is true.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "h1");
        builder.AddAttribute(1, "class", "display-4 p-4 text-white text-center");
        // An empty title falls back to the configured ApplicationName.
        builder.AddContent(2, string.IsNullOrEmpty(_title) ? GlobalState.ConfigGeneral.ApplicationName : _title);
        builder.CloseElement();

        // AuthorizeView chooses one of the two fragments by authentication state; the context
        // argument is ignored and the method group serves as the fragment.
        builder.OpenComponent<AuthorizeView>(3);
        builder.AddComponentParameter(4, "Authorized", (RenderFragment<AuthenticationState>)(context => RenderAuthorized));
        builder.AddComponentParameter(5, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => RenderNotAuthorized));
        builder.CloseComponent();

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "my-4 d-flex justify-content-center align-items-center text-white");
        builder.OpenElement(8, "div");
        builder.AddContent(9, AppState.T("Platform"));
        builder.AddContent(10, " ");
        builder.AddContent(11, _platform.ToString());
        builder.AddContent(12, " | ");
        builder.CloseElement();
        builder.OpenElement(13, "small");
        builder.AddContent(14, AppState.T("Test the framework functionality on each platform here."));
        builder.CloseElement();
        builder.CloseElement();

        // These buttons only set a flag; the matching modal is rendered further down on the next
        // pass.
        RenderCenteredButton(builder, 15, AppState.T("Cookies"), () => _demo.IsOpenModalCookies = true);
        RenderCenteredButton(builder, 16, AppState.T("About"), () => _demo.IsOpenModalAbout = true);

        RenderAccordion(builder, 17, AppState.T("Storage Engine (RAM memory and local file storage)"), RenderStorageEngine);
        RenderAccordion(builder, 18, AppState.T("Media (image selection as file or camera shot)"), RenderMedia);
        RenderAccordion(builder, 19, AppState.T("Chart display"), RenderChart);
        // Inline fragment holding a fixed-size div whose background comes from its CSS class.
        RenderAccordion(builder, 20, AppState.T("Background image"), content =>
        {
            content.AddMarkupContent(0, "<div class=\"jaltetor-landing-hero-bg\" style=\"width: 200px; height: 200px;\"></div>");
        });
        RenderAccordion(builder, 21, AppState.T("Email"), RenderEmail);
        RenderAccordion(builder, 22, AppState.T("Next section..."), content => { });

        // Both OnClose and VisibleChanged write IsVisibleLogin back, so closing the panel from
        // inside removes it on the next render.
        if (_demo.IsVisibleLogin)
        {
            builder.OpenComponent<AuthenticationLogin>(23);
            builder.AddComponentParameter(24, "OnClose", EventCallback.Factory.Create(this, () => _demo.IsVisibleLogin = false));
            builder.AddComponentParameter(25, "IsOpenButtonHidden", true);
            builder.AddComponentParameter(26, "CssClassButton", "btn-lg px-4 me-sm-3 shadow-lg fw-bold");
            builder.AddComponentParameter(27, "AccordionHeaderBackgroundVariant1", BackgroundVariant.Transparent);
            builder.AddComponentParameter(28, "AccordionHeaderBackgroundVariant2", BackgroundVariant.Transparent);
            // The button text depends on whether the app is running in a browser.
            builder.AddComponentParameter(29, "LoginText", AppState.NativeDeviceType == NativeDevice.Browser ? AppState.T("Start in browser") : AppState.T("Start app"));
            builder.AddComponentParameter(30, "Visible", _demo.IsVisibleLogin);
            builder.AddComponentParameter(31, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => _demo.IsVisibleLogin = value));
            builder.CloseComponent();
        }

        if (_demo.IsOpenModalAbout)
        {
            // The modal gets the current flag and a setter, and the About body's own OnClose also
            // clears the flag.
            RenderModal(builder, 32, _demo.IdAbout, "modalTitleAbout", AppState.T("About"), _demo.IsOpenModalAbout,
                value => _demo.IsOpenModalAbout = value,
                body =>
                {
                    body.OpenComponent<Common.About>(0);
                    body.AddComponentParameter(1, "OnClose", EventCallback.Factory.Create(this, () => _demo.IsOpenModalAbout = false));
                    body.AddComponentParameter(2, "CssClassModalContent", "jaltetor-form-bg-01");
                    body.CloseComponent();
                });
        }

        if (_demo.IsOpenModalCookies)
        {
            // The cookies body reports its visibility through OnChangeVisibleCookies, which writes
            // the same flag as the modal's VisibleChanged.
            RenderModal(builder, 33, _demo.IdCookies, "modalTitle1Cookies", AppState.T("Delete Cookies"), _demo.IsOpenModalCookies,
                value => _demo.IsOpenModalCookies = value,
                body =>
                {
                    body.OpenComponent<AuthenticationCookies>(0);
                    body.AddComponentParameter(1, "OauthTokenEnableDeleteButton", true);
                    body.AddComponentParameter(2, "OnChangeVisibleCookies", EventCallback.Factory.Create<bool>(this, value => _demo.IsOpenModalCookies = value));
                    body.CloseComponent();
                });
        }
    }

    /// <summary>
    /// Shown when authenticated: a logout button and a success alert. The button is told whether
    /// the app is native, and a null IsNativeApp counts as false.
    /// </summary>
    private void RenderAuthorized(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex w-25 mt-1");
        builder.OpenComponent<AuthenticationLogout>(2);
        builder.AddComponentParameter(3, "IsButtonHidden", false);
        builder.AddComponentParameter(4, "UseNativeFeatures", AppState.IsNativeApp.GetValueOrDefault());
        builder.AddComponentParameter(5, "CssClass", "w-100");
        // Stores the rendered logout component instance in _logoutComponent.
        builder.AddComponentReferenceCapture(6, component => _logoutComponent = (AuthenticationLogout)component);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "alert alert-success text-center");
        builder.AddAttribute(9, "role", "alert");
        builder.AddContent(10, AppState.T("Successfully logged in!"));
        builder.CloseElement();
    }

    private void RenderNotAuthorized(RenderTreeBuilder builder)
    {
        // Sequence 0 goes to RenderCenteredButton, which opens a region, so the element numbers
        // from 1 on cannot collide with it.
        RenderCenteredButton(builder, 0, AppState.T("Login"), () => _demo.IsVisibleLogin = true);

        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "my-3 d-flex justify-content-center align-items-center");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "alert alert-warning text-center w-50");
        builder.AddAttribute(5, "role", "alert");
        builder.AddContent(6, AppState.T("Not logged in!"));
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Puts a centered, success-styled P11Button in a region at the caller's sequence. The Action
    /// becomes a MouseEventArgs callback bound to this component, so the page re-renders after the
    /// flag changes.
    /// </summary>
    private void RenderCenteredButton(RenderTreeBuilder builder, int sequence, string text, Action onClick)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "my-3 d-flex justify-content-center align-items-center");
        builder.OpenComponent<P11Button>(2);
        builder.AddComponentParameter(3, "Text", text);
        builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddComponentParameter(5, "ButtonVariant", ButtonVariant.Success);
        builder.AddComponentParameter(6, "CssClass", "w-25");
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Static because it uses no instance state; the title string is wrapped in a span fragment for
    /// the accordion header, and content passes through as ChildContent.
    /// </summary>
    private static void RenderAccordion(RenderTreeBuilder builder, int sequence, string title, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "my-3 d-flex justify-content-center align-items-center");
        builder.OpenComponent<P11AccordionNative>(2);
        builder.AddComponentParameter(3, "CssClass", "w-50");
        builder.AddComponentParameter(4, "Title", (RenderFragment)(header =>
        {
            header.OpenElement(0, "span");
            header.AddContent(1, title);
            header.CloseElement();
        }));
        builder.AddComponentParameter(5, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds a large P11ModalNative inside a region, with visibility carried only by Visible and
    /// VisibleChanged; OnClose is a no-op. titleId is both the heading's id and AriaLabelledby, so
    /// the dialog is labelled by its own heading. Only on iOS does the back button get a chevron
    /// icon; elsewhere the icon is null.
    /// </summary>
    private void RenderModal(RenderTreeBuilder builder, int sequence, Guid id, string titleId, string title, bool visible, Action<bool> visibleChanged, RenderFragment body)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<P11ModalNative>(0);
        builder.AddComponentParameter(1, "OnClose", EventCallback.Factory.Create(this, () => { }));
        builder.AddComponentParameter(2, "Id", id);
        builder.AddComponentParameter(3, "NativeDevice", AppState.NativeDeviceType);
        builder.AddComponentParameter(4, "ShowHeaderSeparator", true);
        builder.AddComponentParameter(5, "CloseButtonText", AppState.T("Back"));
        builder.AddComponentParameter(6, "CloseButtonIconCss", AppState.NativeDeviceType == NativeDevice.IOS ? "bi bi-chevron-left" : null);
        builder.AddComponentParameter(7, "AriaLabelledby", titleId);
        builder.AddComponentParameter(8, "CssClassContent", "jaltetor-form-bg-01");
        builder.AddComponentParameter(9, "Size", Size.Large);
        builder.AddComponentParameter(10, "ShowDevelopmentErrors", true);
        builder.AddComponentParameter(11, "Visible", visible);
        builder.AddComponentParameter(12, "VisibleChanged", EventCallback.Factory.Create<bool>(this, visibleChanged));
        builder.AddComponentParameter(13, "HeaderContent", (RenderFragment)(header =>
        {
            header.OpenElement(0, "h5");
            header.AddAttribute(1, "id", titleId);
            header.AddAttribute(2, "class", "modal-title");
            header.AddContent(3, title);
            header.CloseElement();
        }));
        builder.AddComponentParameter(14, "BodyContent", body);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Storage section: a radio group choosing the storage type, an alert for the current type, an
    /// add form and the parameter table.
    /// </summary>
    private void RenderStorageEngine(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container mt-5");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "card p-4 mb-4 shadow-sm border-primary");
        builder.OpenComponent<P11ButtonRadio<LOCAL_STORAGE_TYPE>>(4);
        builder.AddComponentParameter(5, "Value", GlobalState.ConfigGeneral.LocalStorageType);
        builder.AddComponentParameter(6, "Label", "Wähle die Speicher-Technologie (GlobalConfig):");
        builder.AddComponentParameter(7, "ButtonVariant", ButtonVariant.Secondary);
        builder.AddComponentParameter(8, "ButtonSize", Size.Medium);
        // Steps run in this order. When switching to MEMORY, Dam.DeleteData runs while the config
        // still holds the previous type. Then the new type is stored, the table is cleared, JSON
        // storage is loaded only for JSON_HYBRID, and the list is reread under the new type.
        builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<LOCAL_STORAGE_TYPE>(this, async (LOCAL_STORAGE_TYPE newValue) =>
        {
            if (newValue == LOCAL_STORAGE_TYPE.MEMORY)
            {
                await Dam.DeleteData();
            }
            GlobalState.ConfigGeneral.LocalStorageType = newValue;
            _parameters.Clear();
            if (GlobalState.ConfigGeneral.LocalStorageType == LOCAL_STORAGE_TYPE.JSON_HYBRID)
            {
                await Dam.LoadJsonStorage();
            }
            await LoadData();
        }));
        builder.AddComponentParameter(10, "ChildContent", (RenderFragment)(options =>
        {
            options.OpenElement(0, "div");
            options.AddAttribute(1, "class", "d-flex gap-2");
            options.OpenComponent<P11ButtonRadioOption<LOCAL_STORAGE_TYPE>>(2);
            options.AddComponentParameter(3, "Value", LOCAL_STORAGE_TYPE.MEMORY);
            options.AddComponentParameter(4, "Text", "🧠 RAM (Memory)");
            options.AddComponentParameter(5, "IconClass", "bi bi-cpu");
            options.AddComponentParameter(6, "style", "width: 250px;");
            options.CloseComponent();
            options.OpenComponent<P11ButtonRadioOption<LOCAL_STORAGE_TYPE>>(7);
            options.AddComponentParameter(8, "Value", LOCAL_STORAGE_TYPE.JSON_HYBRID);
            options.AddComponentParameter(9, "Text", "📂 Disk (JSON Hybrid)");
            options.AddComponentParameter(10, "IconClass", "bi bi-hdd-network");
            options.AddComponentParameter(11, "style", "width: 250px;");
            options.CloseComponent();
            options.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "mt-3");
        // Any value other than JSON_HYBRID shows the MEMORY warning.
        if (GlobalState.ConfigGeneral.LocalStorageType == LOCAL_STORAGE_TYPE.JSON_HYBRID)
        {
            builder.AddMarkupContent(13, "<div class=\"alert alert-info d-flex align-items-center shadow-sm\" role=\"alert\"><i class=\"bi bi-info-circle-fill me-2\"></i>\r\n<div><strong>Modus: JSON_HYBRID.</strong> Deine Daten werden verschlüsselt in <em>%LocalAppData%</em> gesichert und bleiben nach einem Neustart erhalten.\r\n</div></div>");
        }
        else
        {
            builder.AddMarkupContent(14, "<div class=\"alert alert-warning d-flex align-items-center shadow-sm\" role=\"alert\"><i class=\"bi bi-exclamation-triangle-fill me-2\"></i>\r\n<div><strong>Modus: MEMORY.</strong> Alle Daten liegen nur im flüchtigen RAM. Nach einem Seiten-Refresh oder App-Neustart sind sie gelöscht.\r\n</div></div>");
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "card p-4 mb-5 shadow-sm");
        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "row g-3");

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "col-md-5");
        builder.OpenComponent<P11Input<string>>(21);
        builder.AddComponentParameter(22, "Placeholder", "z.B. AppTheme");
        builder.AddComponentParameter(23, "Label", "Parameter Name");
        builder.AddComponentParameter(24, "Value", _newParameterName);
        builder.AddComponentParameter(25, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _newParameterName = value));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(26, "div");
        builder.AddAttribute(27, "class", "col-md-5");
        builder.OpenComponent<P11Input<string>>(28);
        builder.AddComponentParameter(29, "Placeholder", "z.B. DarkMode");
        builder.AddComponentParameter(30, "Label", "Wert");
        builder.AddComponentParameter(31, "Value", _newParameterValue);
        builder.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _newParameterValue = value));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", "col-md-2 d-flex align-items-end");
        builder.OpenComponent<P11Button>(35);
        builder.AddComponentParameter(36, "Text", "Speichern");
        builder.AddComponentParameter(37, "IconClass", "bi bi-save");
        builder.AddComponentParameter(38, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveParameter));
        builder.AddComponentParameter(39, "CssClass", "w-100");
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(40, "div");
        builder.AddAttribute(41, "class", "table-responsive");
        builder.OpenElement(42, "table");
        builder.AddAttribute(43, "class", "table table-hover align-middle");
        builder.AddMarkupContent(44, "<thead class=\"table-light\"><tr><th>Storage-ID (UnixTS)</th>\r\n<th>Name</th>\r\n<th>Wert</th>\r\n<th class=\"text-end\">Aktion</th></tr></thead>");
        builder.OpenElement(45, "tbody");
        // An empty list shows one row spanning all four columns that names the current storage
        // type.
        if (!_parameters.Any())
        {
            builder.OpenElement(46, "tr");
            builder.OpenElement(47, "td");
            builder.AddAttribute(48, "colspan", "4");
            builder.AddAttribute(49, "class", "text-center text-muted py-4 italic");
            builder.AddContent(50, $"Keine Einträge für {GlobalState.ConfigGeneral.LocalStorageType} gefunden.");
            builder.CloseElement();
            builder.CloseElement();
        }
        else
        {
            // Each row reuses the same sequence numbers, as Blazor allows inside loops. Each
            // delete lambda captures its own row, because foreach gives a new variable on each
            // iteration.
            foreach (var param in _parameters)
            {
                builder.OpenElement(51, "tr");

                builder.OpenElement(52, "td");
                builder.OpenElement(53, "code");
                builder.AddAttribute(54, "class", "small");
                builder.AddContent(55, param.UnixTS);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(56, "td");
                builder.OpenElement(57, "strong");
                builder.AddContent(58, param.ParameterName);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(59, "td");
                builder.AddContent(60, param.ParameterValue);
                builder.CloseElement();

                builder.OpenElement(61, "td");
                builder.AddAttribute(62, "class", "text-end");
                builder.OpenComponent<P11Button>(63);
                builder.AddComponentParameter(64, "Text", "Löschen");
                builder.AddComponentParameter(65, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteParameter(param)));
                builder.AddComponentParameter(66, "Color", "P11Color.Danger");
                builder.AddComponentParameter(67, "Size", Size.Small);
                builder.AddComponentParameter(68, "IconClass", "bi bi-trash");
                builder.CloseComponent();
                builder.CloseElement();

                builder.CloseElement();
            }
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// With native features off, the page shows its own 130px round preview: a bundled empty image
    /// when there is no thumbnail, otherwise a data URL whose MIME type is detected from the base64
    /// text.
    /// </summary>
    private void RenderMedia(RenderTreeBuilder builder)
    {
        if (!_useNativeFeatures)
        {
            if (string.IsNullOrEmpty(_imgJpegThumbnail))
            {
                builder.OpenElement(0, "img");
                builder.AddAttribute(1, "class", "img-thumbnail rounded-circle");
                builder.AddAttribute(2, "style", "height: 130px; width: 130px; object-fit: cover;");
                builder.AddAttribute(3, "src", "_content/BlazorCore/img/empty.jpg");
                builder.AddAttribute(4, "alt", AppState.T("Account image"));
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(5, "img");
                builder.AddAttribute(6, "src", "data:" + BlazorCore.Utilities.DetectMimeFromBase64(_imgJpegThumbnail) + ";base64," + _imgJpegThumbnail);
                builder.AddAttribute(7, "class", "img-thumbnail rounded-circle");
                builder.AddAttribute(8, "style", "height: 130px; width: 130px; object-fit: cover;");
                builder.CloseElement();
            }
        }

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "mt-2");
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "d-flex flex-column");

        // Configured for square-cropped images at quality 65 with 64-pixel thumbnails and no
        // inline preview.
        builder.OpenComponent<Common.Media.Media>(13);
        builder.AddComponentParameter(14, "Size", Size.Small);
        builder.AddComponentParameter(15, "ImageQuality", 65);
        builder.AddComponentParameter(16, "ShowInlinePreview", false);
        builder.AddComponentParameter(17, "PreventPhonePreviewOpen", _preventPhonePreviewOpen);
        builder.AddComponentParameter(18, "CropToSquare", true);
        builder.AddComponentParameter(19, "ButtonOrientation", ButtonOrientation.Vertical);
        builder.AddComponentParameter(20, "ImageDataUrl", _imgJpeg);
        builder.AddComponentParameter(21, "ThumbnailDataUrl", _imgJpegThumbnail);
        builder.AddComponentParameter(22, "ThumbnailSize", 64);
        // The full image and the thumbnail come back through separate callbacks; only the
        // thumbnail is also passed to AppState through UpdateAliasImg.
        builder.AddComponentParameter(23, "ImageDataUrlChanged", EventCallback.Factory.Create<string>(this, (string newValue) =>
        {
            _imgJpeg = newValue;
            StateHasChanged();
        }));
        builder.AddComponentParameter(24, "ThumbnailDataUrlChanged", EventCallback.Factory.Create<string>(this, (string newValue) =>
        {
            _imgJpegThumbnail = newValue;
            AppState.UpdateAliasImg(newValue);
            StateHasChanged();
        }));
        // The media component's delete and the page's own trash button both call ClearImages.
        builder.AddComponentParameter(25, "OnDelete", EventCallback.Factory.Create(this, ClearImages));
        builder.CloseComponent();

        // Shown under the same conditions as the thumbnail preview above: a thumbnail exists and
        // native features are off.
        if (!string.IsNullOrEmpty(_imgJpegThumbnail) && !_useNativeFeatures)
        {
            builder.OpenComponent<P11Button>(26);
            builder.AddComponentParameter(27, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearImages));
            builder.AddComponentParameter(28, "IconClass", "bi bi-trash3");
            builder.AddComponentParameter(29, "AriaLabel", AppState.T("Delete"));
            builder.AddComponentParameter(30, "Size", Size.Small);
            builder.AddComponentParameter(31, "Title", AppState.T("Delete image"));
            builder.AddComponentParameter(32, "ButtonVariant", ButtonVariant.Dark);
            builder.CloseComponent();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Empties only the two local image fields and renders.
    /// </summary>
    private void ClearImages()
    {
        _imgJpeg = string.Empty;
        _imgJpegThumbnail = string.Empty;
        StateHasChanged();
    }

    /// <summary>
    /// The radar switch is a P11Button, while line and randomize are plain buttons with onclick
    /// callbacks. The chart renders only when _config exists, and the interaction alert only when
    /// _lastClickedInfo has text.
    /// </summary>
    private void RenderChart(RenderTreeBuilder builder)
    {
        builder.OpenComponent<P11Button>(0);
        builder.AddComponentParameter(1, "Text", AppState.T("Switch to Radar (Skills)"));
        builder.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, LoadRadarChart));
        builder.CloseComponent();

        builder.AddMarkupContent(3, "<h3 class=\"mb-3\">p11 Performance Test</h3>");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "p11-chart-wrapper shadow-sm");
        builder.AddAttribute(6, "style", "background: #fff; padding: 20px; border-radius: 12px; border: 1px solid rgba(0,0,0,0.1);");
        if (_config != null)
        {
            builder.OpenComponent<P11Chart>(7);
            builder.AddComponentParameter(8, "Config", _config);
            builder.AddComponentParameter(9, "Height", "350px");
            builder.AddComponentParameter(10, "AriaLabel", "Financial Performance Overview");
            builder.CloseComponent();
        }
        builder.CloseElement();

        if (!string.IsNullOrEmpty(_lastClickedInfo))
        {
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "alert alert-info mt-3 p11-fade-in");
            builder.AddMarkupContent(13, "<strong>Last Interaction:</strong> ");
            builder.AddContent(14, _lastClickedInfo);
            builder.CloseElement();
        }

        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "mt-4 d-flex gap-2");
        builder.OpenElement(17, "button");
        builder.AddAttribute(18, "class", "btn btn-primary");
        builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, LoadLineChart));
        builder.AddContent(20, "Switch to Line");
        builder.CloseElement();
        builder.OpenElement(21, "button");
        builder.AddAttribute(22, "class", "btn btn-secondary");
        builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RandomizeData));
        builder.AddContent(24, "Randomize Values");
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Contact form with a fixed recipient; its completion flag goes to HandleEmailResult, and the
    /// alert below appears once ShowEmailresult has text.
    /// </summary>
    private void RenderEmail(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Common.ContactformEmail>(0);
        builder.AddComponentParameter(1, "ToEmail", "office@company.example");
        builder.AddComponentParameter(2, "OnSendCompleted", EventCallback.Factory.Create<bool>(this, HandleEmailResult));
        builder.CloseComponent();

        if (!string.IsNullOrEmpty(ShowEmailresult))
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "alert alert-info text-center mt-3");
            builder.AddAttribute(5, "role", "alert");
            builder.AddContent(6, ShowEmailresult);
            builder.CloseElement();
        }
    }
}
#pragma warning restore CA1416
