/*
 * Renders a donation panel where the user picks a payment platform key and an amount, then opens
 * the matching payment link. OnInitialized decides once whether the current platform counts as
 * web, which means Desktop or Web. If it does, the Donate control is a plain anchor whose href
 * comes from GetDonationUrl; otherwise it is a button whose handler passes the same link to the
 * platform service. Both selections are component state set by the radio groups, and the amount
 * "none" disables donating. A Cancel button, shown only off phones, hides the panel and notifies
 * the parent through VisibleChanged and OnClose.
 */
using BlazorCore.Services.AppState;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.Platform;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using p11.UI;

namespace galteVio.Shared.Pages.Common;

public class Donate : ComponentBase
{
    /// <summary>
    /// Bindable two ways together with VisibleChanged; this component only ever sets it to false,
    /// in OnCloseModal.
    /// </summary>
    [Parameter]
    public bool Visible { get; set; }
    [Parameter]
    public EventCallback<bool> VisibleChanged { get; set; }
    [Parameter]
    public EventCallback OnClose { get; set; }
    [Parameter]
    public string CssClassModalContent { get; set; } = string.Empty;
    [Inject]
    private IGlobalStateBase _globalState { get; set; } = default!;
    [Inject]
    private IPlatformBase _platform { get; set; } = default!;
    [Inject]
    private IAppStateBase _appState { get; set; } = default!;

    /// <summary>
    /// Holds the platform key "paypal" or "stripe", matching the radio option values. Any other
    /// value makes GetDonationUrl return "#" and makes OnClickDonate do nothing.
    /// </summary>
    private string SelectedPaymentMethod { get; set; } = "paypal";
    /// <summary>
    /// Holds "none", "5", "10" or "20". It starts at "none", so the Donate control stays disabled
    /// until an amount is picked.
    /// </summary>
    private string SelectedDonationAmount { get; set; } = "none";

    #region Layout
    /// <summary>
    /// The panel content lives in the first container. The action row is emitted after that
    /// container closes, so it renders as a sibling element rather than inside it.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container py-2");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "alert alert-secondary border-0 rounded-3 mb-4");
        builder.AddAttribute(4, "role", "alert");
        builder.OpenElement(5, "p");
        builder.AddAttribute(6, "class", "mb-0");
        builder.OpenElement(7, "strong");
        builder.AddContent(8, _appState.T("Support the further development of the app"));
        builder.CloseElement();
        builder.AddContent(9, " ");
        builder.AddContent(10, _appState.T("by making a voluntary donation via the chosen platform (e.g., €5 for the current year)."));
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<P11HoverEffect>(12);
        builder.AddComponentParameter(13, "HoverEffectVariant", HoverEffectVariant.Lift);
        // The fieldset is passed to the hover wrapper as its ChildContent fragment and is built
        // when the wrapper renders it.
        builder.AddAttribute(14, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(15, "fieldset");
            content.AddAttribute(16, "class", "mb-4 p-3 border rounded-3 bg-white");
            content.OpenElement(17, "legend");
            content.AddAttribute(18, "class", "float-none w-auto px-2 fs-6");
            content.AddMarkupContent(19, "<i class=\"bi bi-credit-card-2-front-fill me-2\"></i>");
            content.AddContent(20, _appState.T("Select payment platform"));
            content.CloseElement();

            content.OpenComponent<P11Radio<string>>(22);
            content.AddComponentParameter(23, "Name", "payment_method");
            content.AddComponentParameter(24, "CssClassGroup", "w-100");
            content.AddComponentParameter(25, "Value", SelectedPaymentMethod);
            // Writes the chosen key back to SelectedPaymentMethod; the Donate link's href is
            // recomputed on the next render.
            content.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedPaymentMethod = value));
            content.AddAttribute(27, "ChildContent", (RenderFragment)(options =>
            {
                options.OpenElement(28, "div");
                options.AddAttribute(29, "class", "d-flex w-100 gap-3");

                options.OpenComponent<P11RadioOption<string>>(30);
                // These option values are the keys that GetDonationUrl and OnClickDonate switch
                // on, so renaming one here means changing both methods.
                options.AddComponentParameter(31, "Value", "paypal");
                options.AddComponentParameter(32, "IconClass", "bi bi-paypal");
                options.AddComponentParameter(33, "IconPosition", IconPosition.Left);
                options.AddComponentParameter(34, "Text", "PayPal");
                options.AddComponentParameter(35, "CssClass", "flex-fill");
                options.CloseComponent();

                options.OpenComponent<P11RadioOption<string>>(37);
                options.AddComponentParameter(38, "Value", "stripe");
                options.AddComponentParameter(39, "IconClass", "bi bi-stripe");
                options.AddComponentParameter(40, "IconPosition", IconPosition.Left);
                options.AddComponentParameter(41, "Text", "STRIPE");
                options.AddComponentParameter(42, "CssClass", "flex-fill");
                options.CloseComponent();

                options.CloseElement();
            }));
            content.CloseComponent();

            content.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenComponent<P11HoverEffect>(44);
        builder.AddComponentParameter(45, "HoverEffectVariant", HoverEffectVariant.Lift);
        builder.AddAttribute(46, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(47, "fieldset");
            content.AddAttribute(48, "class", "mb-4 p-3 border rounded-3 bg-white");
            content.OpenElement(49, "legend");
            content.AddAttribute(50, "class", "float-none w-auto px-2 fs-6");
            content.AddMarkupContent(51, "<i class=\"bi bi-cash-stack me-2\"></i>");
            content.AddContent(52, _appState.T("Select your donation amount"));
            content.CloseElement();

            content.OpenComponent<P11ButtonRadio<string>>(54);
            content.AddComponentParameter(55, "ButtonVariant", ButtonVariant.OutlinePrimary);
            content.AddComponentParameter(56, "CssClassGroup", "w-100");
            content.AddComponentParameter(57, "ButtonSize", Size.Medium);
            content.AddComponentParameter(58, "Value", SelectedDonationAmount);
            // Picking an amount updates SelectedDonationAmount, and the Donate control becomes
            // enabled on the next render.
            content.AddComponentParameter(59, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SelectedDonationAmount = value));
            content.AddAttribute(60, "ChildContent", (RenderFragment)(options =>
            {
                options.OpenElement(61, "div");
                options.AddAttribute(62, "class", "d-flex flex-wrap w-100 gap-3");

                options.OpenComponent<P11ButtonRadioOption<string>>(63);
                // "none" disables donating in both render branches and makes OnClickDonate return
                // early.
                options.AddComponentParameter(64, "Value", "none");
                options.AddComponentParameter(65, "Text", _appState.T("None"));
                options.AddComponentParameter(66, "CssClass", "flex-fill");
                options.CloseComponent();

                options.OpenComponent<P11ButtonRadioOption<string>>(68);
                // Values are plain numeric strings and the shown text is translated separately, so
                // changing a label does not change which link is chosen.
                options.AddComponentParameter(69, "Value", "5");
                options.AddComponentParameter(70, "Text", _appState.T("5€/$"));
                options.AddComponentParameter(71, "CssClass", "flex-fill");
                options.CloseComponent();

                options.OpenComponent<P11ButtonRadioOption<string>>(73);
                options.AddComponentParameter(74, "Value", "10");
                options.AddComponentParameter(75, "Text", _appState.T("10€/$"));
                options.AddComponentParameter(76, "CssClass", "flex-fill");
                options.CloseComponent();

                options.OpenComponent<P11ButtonRadioOption<string>>(78);
                options.AddComponentParameter(79, "Value", "20");
                options.AddComponentParameter(80, "Text", _appState.T("20€/$"));
                options.AddComponentParameter(81, "CssClass", "flex-fill");
                options.CloseComponent();

                options.CloseElement();
            }));
            content.CloseComponent();

            content.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenElement(83, "p");
        builder.AddAttribute(84, "class", "text-center fw-bold mb-2");
        builder.AddContent(85, _appState.T("Thank you so much for your support! — The team at"));
        builder.AddContent(86, " ");
        // The company name from the global configuration is appended after the translated thanks.
        builder.AddContent(87, _globalState.ConfigGeneral.Company);
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenElement(89, "div");
        builder.AddAttribute(90, "class", "d-flex w-100 gap-4 mt-4");
        // _isWeb is set once in OnInitialized, so this branch choice does not change during the
        // component's lifetime.
        if (_isWeb)
        {
            builder.OpenElement(91, "a");
            // With "stripe" and "10" selected, the href is the link mapped to ("stripe", "10") in
            // GetDonationUrl; with "none" selected it is "#".
            builder.AddAttribute(92, "href", GetDonationUrl());
            builder.AddAttribute(93, "target", "_blank");
            builder.AddAttribute(94, "rel", "noopener noreferrer");
            // An anchor has no disabled state of its own, so the disabled class and aria-disabled
            // mark it inactive while no amount is chosen.
            builder.AddAttribute(95, "class", "btn btn-primary flex-fill text-center " + (SelectedDonationAmount == "none" ? "disabled" : ""));
            builder.AddAttribute(96, "aria-disabled", SelectedDonationAmount == "none" ? "true" : "false");
            builder.AddContent(97, _appState.T("Donate"));
            builder.CloseElement();
        }
        else
        {
            builder.OpenComponent<P11Button>(98);
            // Follows the same rule as the anchor branch: with no amount chosen, the button is
            // disabled.
            builder.AddComponentParameter(99, "IsDisabled", SelectedDonationAmount == "none");
            builder.AddComponentParameter(100, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClickDonate));
            builder.AddComponentParameter(101, "Text", _appState.T("Donate"));
            builder.AddComponentParameter(102, "ButtonVariant", ButtonVariant.Primary);
            builder.AddComponentParameter(103, "CssClass", "flex-fill");
            builder.CloseComponent();
        }
        // Cancel is left out on phones, which leaves only the Donate control in the row.
        if (_appState != null && !_appState.IsPhone)
        {
            builder.OpenComponent<P11Button>(104);
            builder.AddComponentParameter(105, "Text", _appState.T("Cancel"));
            builder.AddComponentParameter(106, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCloseModal));
            builder.AddComponentParameter(107, "ButtonVariant", ButtonVariant.Secondary);
            builder.AddComponentParameter(108, "CssClass", "flex-fill");
            builder.CloseComponent();
        }
        builder.CloseElement();
    }
    #endregion Layout

    #region Lifecycle
    private bool _isWeb = false;
    protected override void OnInitialized()
    {
        // If no platform service is available, _isWeb stays false and the button branch is used.
        if (_platform != null)
        {
            var platform = _platform.GetCurrPlatform();
            // Desktop counts as web here, so both Desktop and Web get the anchor. Every other
            // platform gets the button that calls AuthenticateAsync.
            if (platform == PLATFORMS.Desktop || platform == PLATFORMS.Web)
            {
                _isWeb = true;
            }
        }
    }
    #endregion Lifecycle

    #region Actions
    private async Task OnClickDonate()
    {
        try
        {
            // Noch keine Zahlung hinterlegt
            if (SelectedDonationAmount == "none") return;

            // The outer switch picks the platform and the inner switch picks the amount; a
            // combination that is not listed falls through with no call. This link table repeats
            // the one in GetDonationUrl, and the two must be kept in step.
            switch (SelectedPaymentMethod)
            {
                case "paypal":

                    switch (SelectedDonationAmount)
                    {
                        // Every branch passes its link to the platform service with the same
                        // second argument, false.
                        case "5": await _platform.AuthenticateAsync("https://www.paypal.com/ncp/payment/PAYPAL_PAYMENT_LINK_5", false); break;
                        case "10": await _platform.AuthenticateAsync("https://www.paypal.com/ncp/payment/PAYPAL_PAYMENT_LINK_10", false); break;
                        case "20": await _platform.AuthenticateAsync("https://www.paypal.com/ncp/payment/PAYPAL_PAYMENT_LINK_20", false); break;
                    }

                    break;

                case "stripe":

                    switch (SelectedDonationAmount)
                    {
                        case "5":
                            await _platform.AuthenticateAsync("https://buy.stripe.com/STRIPE_PAYMENT_LINK_5", false);
                            break;
                        case "10":
                            await _platform.AuthenticateAsync("https://buy.stripe.com/STRIPE_PAYMENT_LINK_10", false);
                            break;
                        case "20":
                            await _platform.AuthenticateAsync("https://buy.stripe.com/STRIPE_PAYMENT_LINK_20", false);
                            break;
                    }

                    break;
            }
        }
        catch (Exception)
        {
            throw;
        }
    }

    // Wird für die HTML-Anker darüber genutzt
    private string GetDonationUrl()
    {
        // Matches on the pair of selections. For example ("paypal", "20") yields its mapped link,
        // while ("paypal", "none") falls through to "#".
        return (SelectedPaymentMethod, SelectedDonationAmount) switch
        {
            ("paypal", "5") => "https://www.paypal.com/ncp/payment/PAYPAL_PAYMENT_LINK_5",
            ("paypal", "10") => "https://www.paypal.com/ncp/payment/PAYPAL_PAYMENT_LINK_10",
            ("paypal", "20") => "https://www.paypal.com/ncp/payment/PAYPAL_PAYMENT_LINK_20",
            ("stripe", "5") => "https://buy.stripe.com/STRIPE_PAYMENT_LINK_5",
            ("stripe", "10") => "https://buy.stripe.com/STRIPE_PAYMENT_LINK_10",
            ("stripe", "20") => "https://buy.stripe.com/STRIPE_PAYMENT_LINK_20",
            _ => "#"
        };
    }

    private async Task OnCloseModal()
    {
        // The local value is updated first, so the parent receives false through VisibleChanged
        // and a two-way binding stays in sync.
        Visible = false;
        await VisibleChanged.InvokeAsync(Visible);
        // OnClose is optional and is invoked only when the parent supplied a handler, after
        // VisibleChanged has run.
        if (OnClose.HasDelegate)
        {
            await OnClose.InvokeAsync();
        }
    }
    #endregion Actions
}
