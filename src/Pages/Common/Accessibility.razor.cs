/*
 * Renders an accessibility dropdown built in code: a toggle button opens a panel of language, font
 * and monochrome controls, each two-way bound to the shared appState.AccessibilityConfig. Every
 * child's change callback writes straight into that config, so it holds the live, unsaved choices.
 * The Save button then writes them to platform storage, shows a toast, closes the dropdown and
 * invokes OnClickSave. When no app state is injected, nothing renders and no event subscription is
 * made. Otherwise the component listens for language changes from the event aggregator and
 * re-renders so translated labels refresh.
 */
using BlazorCore.Services.EventAggregator;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using p11.UI;
using p11.UI.Models;
using p11.UI.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace galteVio.Shared.Pages.Common;

/// <summary>
/// Mapped as a routable page, yet it renders only a dropdown, so it can also be embedded in other
/// components with the parameters below.
/// </summary>
[Route("/Accessibility")]
public class Accessibility : ComponentBase, IDisposable
{
    /// <summary>
    /// Read only in the save error path, where a null instance falls back to a fixed error text.
    /// </summary>
    [Inject]
    private BlazorCore.Services.GlobalState.IGlobalStateBase? _globalState { get; set; }

    [Inject]
    private IEventAggregator _eventAggregator { get; set; } = default!;

    [Inject]
    private BlazorCore.Services.AppState.IAppStateBase? _appState { get; set; }

    [Inject]
    protected BlazorCore.Services.Platform.IPlatformBase? _platform { get; set; }
    /// <summary>
    /// Dereferenced with the null-forgiving operator in OnSaveAccessibility, so a missing instance
    /// throws there and the catch block turns it into an error message box.
    /// </summary>
    [Inject]
    protected BlazorCore.Services.Platform.IPlatformStorageBase? _platformStorage { get; set; }

    [Inject]
    private IMessageBoxService _messageBoxService { get; set; } = default!;

    [Inject]
    private IToastService _toastService { get; set; } = default!;

    /// <summary>
    /// Forwarded unchanged to the P11Dropdown panel.
    /// </summary>
    [Parameter]
    public int MinWidth { get; set; } = 200;

    [Parameter]
    public EventCallback OnClickSave { get; set; } = default!;

    [Parameter]
    public string CssClass { get; set; } = "mt-0";

    [Parameter]
    public string StylePanel { get; set; } = "margin-top: -10px;";

    [Parameter]
    public string ButtonIconClass { get; set; } = "bi bi-universal-access";

    [Parameter]
    public string ButtonText { get; set; } = string.Empty;

    /// <summary>
    /// Null leaves the private alignment field at its current value, which starts as End; see
    /// OnParametersSet.
    /// </summary>
    [Parameter]
    public DropdownAlignment? Alignment { get; set; } = null;

    [Parameter]
    public ButtonVariant ButtonVariantDropdown { get; set; } = ButtonVariant.Primary;

    [Parameter]
    public string CssClassDropdownContent { get; set; } = "d-flex flex-column gap-2";

    [Parameter]
    public bool VisibleLanguage { get; set; } = true;

    [Parameter]
    public bool VisibleFontFamily { get; set; } = true;

    [Parameter]
    public bool VisibleFontSize { get; set; } = true;

    [Parameter]
    public bool VisibleFontWeight { get; set; } = true;

    [Parameter]
    public bool VisibleFontSpacing { get; set; } = true;

    [Parameter]
    public bool VisibleFontLineheight { get; set; } = true;

    [Parameter]
    public bool VisibleMonoMode { get; set; } = true;

    /// <summary>
    /// This and the mono-mode parameters that follow are forwarded unchanged to P11MonoMode.
    /// </summary>
    [Parameter]
    public bool ClearCurrentCssThemeMonoMode { get; set; } = false;

    [Parameter]
    public bool HideColorsSelectionMonoMode { get; set; } = false;

    [Parameter]
    public bool UseCssDefaultMonoMode { get; set; } = false;

    [Parameter]
    public ButtonOrientation ButtonOrientationMonoMode { get; set; } = ButtonOrientation.RightToLeft;

    [Parameter]
    public int GapSizeMonoMode { get; set; } = 3;

    /// <summary>
    /// Size of the buttons inside the four font controls; ButtonSizeDropdown sizes only the toggle
    /// button.
    /// </summary>
    [Parameter]
    public Size ButtonSize { get; set; } = Size.Normal;

    [Parameter]
    public Size ButtonSizeDropdown { get; set; } = Size.Medium;

    /// <summary>
    /// Sequence numbers are fixed literals, unique across both nested fragments, because Blazor's
    /// diffing matches frames by them; a new frame needs its own unused number rather than reusing
    /// or shifting existing ones.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Without app state the component renders nothing at all, not even the toggle button.
        if (null == _appState)
        {
            return;
        }

        // The non-null local is captured by every lambda below, so the fragments and callbacks
        // need no further null checks.
        var appState = _appState;

        builder.OpenComponent<P11Dropdown>(0);
        builder.AddComponentParameter(1, "MinWidth", MinWidth);
        builder.AddComponentParameter(2, "CloseOnOutsideClick", true);
        builder.AddComponentParameter(3, "CssClass", CssClass);
        builder.AddComponentParameter(4, "StylePanel", StylePanel);
        // Uses the private field set in OnParametersSet, not the nullable parameter.
        builder.AddComponentParameter(5, "Alignment", alignment);
        // Open state lives in the shared config, so the toggle button, the dropdown's own
        // outside-click closing and the save handler all change the same flag.
        builder.AddComponentParameter(6, "IsOpen", appState.AccessibilityConfig.IsOpenDropdownAccessibility);
        builder.AddComponentParameter(7, "IsOpenChanged", EventCallback.Factory.Create<bool>(this, value => appState.AccessibilityConfig.IsOpenDropdownAccessibility = value));
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<P11Button>(9);
            // Flips the shared flag on each click, so a second click closes the panel.
            content.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => appState.AccessibilityConfig.IsOpenDropdownAccessibility = !appState.AccessibilityConfig.IsOpenDropdownAccessibility));
            content.AddComponentParameter(11, "IconClass", ButtonIconClass);
            content.AddComponentParameter(12, "Text", ButtonText);
            content.AddComponentParameter(13, "Size", ButtonSizeDropdown);
            content.AddComponentParameter(14, "AriaLabel", appState.T("Accessibility"));
            content.AddComponentParameter(15, "Title", appState.T("Accessibility"));
            content.AddComponentParameter(16, "ButtonVariant", ButtonVariantDropdown);
            content.CloseComponent();
        }));
        // An outer div wraps a bordered block of optional controls followed by the always-present
        // Save button.
        builder.AddComponentParameter(17, "DropdownContent", (RenderFragment)(content =>
        {
            content.OpenElement(18, "div");
            content.AddAttribute(19, "class", CssClassDropdownContent);

            // Every optional control sits inside this bordered div, so hiding all of them still
            // leaves the Save button below an empty border.
            content.OpenElement(20, "div");
            content.AddAttribute(21, "class", "border-bottom border-2 mb-2");

            if (VisibleLanguage)
            {
                // Receives no parameters from here.
                content.OpenComponent<Language>(22);
                content.CloseComponent();
            }

            if (VisibleFontFamily)
            {
                content.OpenComponent<P11FontFamily>(23);
                content.AddComponentParameter(24, "Fonts", appState.Catalog.Fonts);
                content.AddComponentParameter(25, "CssClass", "mt-2");
                content.AddComponentParameter(26, "ShowSystemFonts", true);
                content.AddComponentParameter(27, "PlaceholderText", appState.T("Fontfamily"));
                // Value reads from and ValueChanged writes to the same config property; the font
                // size, weight, spacing, line-height and mono-mode controls below follow this same
                // pattern.
                content.AddComponentParameter(28, "Value", appState.AccessibilityConfig.SelectedFontFamily);
                content.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => appState.AccessibilityConfig.SelectedFontFamily = value));
                content.CloseComponent();
            }

            if (VisibleFontSize)
            {
                content.OpenComponent<P11FontSize>(30);
                // Fixed offset passed to the font size control; the other font controls receive no
                // offset parameter.
                content.AddComponentParameter(31, "OffsetFontSize", 0.05);
                content.AddComponentParameter(32, "Size", ButtonSize);
                content.AddComponentParameter(33, "ButtonVariant", ButtonVariant.Dark);
                content.AddComponentParameter(34, "TitleIncrease", appState.T("Increase"));
                content.AddComponentParameter(35, "TitleReduce", appState.T("Reduce"));
                content.AddComponentParameter(36, "TitleReset", appState.T("Reset"));
                content.AddComponentParameter(37, "Value", appState.AccessibilityConfig.SelectedFontSize);
                content.AddComponentParameter(38, "ValueChanged", EventCallback.Factory.Create<FontSizeModel>(this, value => appState.AccessibilityConfig.SelectedFontSize = value));
                content.CloseComponent();
            }

            if (VisibleFontWeight)
            {
                content.OpenComponent<P11FontWeight>(39);
                content.AddComponentParameter(40, "Size", ButtonSize);
                content.AddComponentParameter(41, "ButtonVariant", ButtonVariant.Dark);
                content.AddComponentParameter(42, "TitleIncrease", appState.T("Increase"));
                content.AddComponentParameter(43, "TitleReduce", appState.T("Reduce"));
                content.AddComponentParameter(44, "TitleReset", appState.T("Reset"));
                content.AddComponentParameter(45, "Value", appState.AccessibilityConfig.SelectedFontWeight);
                content.AddComponentParameter(46, "ValueChanged", EventCallback.Factory.Create<FontWeightModel>(this, value => appState.AccessibilityConfig.SelectedFontWeight = value));
                content.CloseComponent();
            }

            if (VisibleFontSpacing)
            {
                content.OpenComponent<P11FontSpacing>(47);
                content.AddComponentParameter(48, "Size", ButtonSize);
                content.AddComponentParameter(49, "ButtonVariant", ButtonVariant.Dark);
                content.AddComponentParameter(50, "TitleIncrease", appState.T("Increase"));
                content.AddComponentParameter(51, "TitleReduce", appState.T("Reduce"));
                content.AddComponentParameter(52, "TitleReset", appState.T("Reset"));
                content.AddComponentParameter(53, "Value", appState.AccessibilityConfig.SelectedSpacingValue);
                content.AddComponentParameter(54, "ValueChanged", EventCallback.Factory.Create<double>(this, value => appState.AccessibilityConfig.SelectedSpacingValue = value));
                content.CloseComponent();
            }

            if (VisibleFontLineheight)
            {
                content.OpenComponent<P11FontLineheight>(55);
                content.AddComponentParameter(56, "Size", ButtonSize);
                content.AddComponentParameter(57, "ButtonVariant", ButtonVariant.Dark);
                content.AddComponentParameter(58, "TitleIncrease", appState.T("Increase"));
                content.AddComponentParameter(59, "TitleReduce", appState.T("Reduce"));
                content.AddComponentParameter(60, "TitleReset", appState.T("Reset"));
                content.AddComponentParameter(61, "Value", appState.AccessibilityConfig.SelectedLineHeightValue);
                content.AddComponentParameter(62, "ValueChanged", EventCallback.Factory.Create<double>(this, value => appState.AccessibilityConfig.SelectedLineHeightValue = value));
                content.CloseComponent();
            }

            if (VisibleMonoMode)
            {
                // The mono-mode switch gets its own div with a top border, nested inside the
                // bordered block.
                content.OpenElement(63, "div");
                content.AddAttribute(64, "class", "border-top border-2 mt-2");
                content.OpenComponent<P11MonoMode>(65);
                content.AddComponentParameter(66, "LabelSwitch", appState.T("Monomode"));
                content.AddComponentParameter(67, "CssClassContainer", "my-2");
                content.AddComponentParameter(68, "CssCustomerDefault", appState.AccessibilityConfig.cssDefault);
                content.AddComponentParameter(69, "CssCustomerMono", appState.AccessibilityConfig.cssMono);
                content.AddComponentParameter(70, "ButtonOrientation", ButtonOrientationMonoMode);
                content.AddComponentParameter(71, "ClearCurrentCssTheme", ClearCurrentCssThemeMonoMode);
                content.AddComponentParameter(72, "HideColorsSelection", HideColorsSelectionMonoMode);
                content.AddComponentParameter(73, "UseCssDefault", UseCssDefaultMonoMode);
                content.AddComponentParameter(74, "GapSize", GapSizeMonoMode);
                content.AddComponentParameter(75, "ValueSwitch", appState.AccessibilityConfig.IsActivatedMonochrome);
                content.AddComponentParameter(76, "ValueSwitchChanged", EventCallback.Factory.Create<bool>(this, value => appState.AccessibilityConfig.IsActivatedMonochrome = value));
                content.AddComponentParameter(77, "ValuePrimary", appState.AccessibilityConfig.SelectedPrimaryColor);
                content.AddComponentParameter(78, "ValuePrimaryChanged", EventCallback.Factory.Create<string>(this, value => appState.AccessibilityConfig.SelectedPrimaryColor = value));
                content.AddComponentParameter(79, "ValueSecondary", appState.AccessibilityConfig.SelectedSecondaryColor);
                content.AddComponentParameter(80, "ValueSecondaryChanged", EventCallback.Factory.Create<string>(this, value => appState.AccessibilityConfig.SelectedSecondaryColor = value));
                content.CloseComponent();
                content.CloseElement();
            }

            content.CloseElement();

            content.OpenComponent<P11Button>(81);
            content.AddComponentParameter(82, "Text", appState.T("Save"));
            content.AddComponentParameter(83, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSaveAccessibility));
            content.AddComponentParameter(84, "Size", Size.Normal);
            // Bound to isSaving, so the button shows its loading state only while
            // OnSaveAccessibility runs.
            content.AddComponentParameter(85, "IsLoading", isSaving);
            content.CloseComponent();

            content.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Subscribes only when app state exists; Dispose checks the same condition so each
    /// subscription is matched by exactly one removal.
    /// </summary>
    protected override void OnInitialized()
    {
        if (null != _appState)
        {
            // List to events
            _eventAggregator.OnLanguageHasChanged += HandleStateChange;
        }
    }

    /// <summary>
    /// Removes the handler so the aggregator stops calling into this component after it leaves the
    /// page.
    /// </summary>
    public void Dispose()
    {
        if (null != _appState)
        {
            // Un list to events
            _eventAggregator.OnLanguageHasChanged -= HandleStateChange;
        }
    }

    
    /// <summary>
    /// Effective alignment; starts as End and is overwritten only by a non-null Alignment
    /// parameter, so a parameter that later becomes null keeps the last value.
    /// </summary>
    private DropdownAlignment alignment = DropdownAlignment.End;



    /// <summary>
    /// Runs on every parameter update before rendering, so the field is current when
    /// BuildRenderTree passes it on.
    /// </summary>
    protected override void OnParametersSet()
    {


        if (Alignment.HasValue)
        {
            alignment = Alignment.GetValueOrDefault();
        }
    }

    /// <summary>
    /// The aggregator event can be raised outside the renderer's context, so InvokeAsync queues the
    /// re-render there; it is not awaited, so the log line runs right away.
    /// </summary>
    private void HandleStateChange()
    {
        InvokeAsync(StateHasChanged);
        _appState?.Log("[Blazor Accessibility.razor] HandleStateChange, _appState.T(Save)", BlazorCore.Services.AppState.AppLogLevel.Information, _appState?.T("Save"));
    }

    /// <summary>
    /// Set while saving and read by the Save button's IsLoading parameter.
    /// </summary>
    bool isSaving = false;

    /// <summary>
    /// Writes each accessibility setting to platform storage under the catalog's key names, then
    /// confirms, closes the panel and notifies the parent.
    /// </summary>
    private async Task OnSaveAccessibility()
    {
        // A null app state or missing key catalog returns silently: nothing is saved and no
        // message is shown.
        if (null == _appState?.Catalog.LocalStorage)
        {
            return;
        }

        try
        {
            // Sets the flag and re-renders manually so the Save button shows loading during the
            // storage writes; the 100 ms await happens first.
            isSaving = true; await Task.Delay(100); StateHasChanged();

            // A blank language skips both the language and direction keys; otherwise direction is
            // written alongside it.
            if (!string.IsNullOrWhiteSpace(_appState.AccessibilityConfig.SelectedLanguage))
            {
                await _platformStorage!.SetAsync(_appState.Catalog.LocalStorage.language, _appState.AccessibilityConfig.SelectedLanguage);
                // Case-sensitive match: "AR" stores RTL, while any other value, including "ar",
                // stores LTR.
                if (_appState.AccessibilityConfig.SelectedLanguage == "AR")
                {
                    await _platformStorage!.SetAsync(_appState.Catalog.LocalStorage.ltrrtl, BlazorCore.Services.AppState.LTR_RTL.RTL.ToString());
                }
                else
                {
                    await _platformStorage!.SetAsync(_appState.Catalog.LocalStorage.ltrrtl, BlazorCore.Services.AppState.LTR_RTL.LTR.ToString());
                }
            }

            // A blank font family is skipped, so the previously stored value stays in storage.
            if (!string.IsNullOrWhiteSpace(_appState.AccessibilityConfig.SelectedFontFamily))
            {
                await _platformStorage!.SetAsync(_appState.Catalog.LocalStorage.fontfamily, _appState.AccessibilityConfig.SelectedFontFamily);
            }
            // Font size and weight are stored as JSON via the source-generated serializer context;
            // a null model skips its key.
            if (null != _appState.AccessibilityConfig.SelectedFontSize)
            {
                var selectedFontSizeContent = System.Text.Json.JsonSerializer.Serialize(_appState.AccessibilityConfig.SelectedFontSize, BlazorCore.JsonContext.Default.FontSizeModel);
                await _platformStorage!.SetAsync(_appState.Catalog.LocalStorage.fontsize, selectedFontSizeContent);
            }
            if (null != _appState.AccessibilityConfig.SelectedFontWeight)
            {
                var selectedFontWeightContent = System.Text.Json.JsonSerializer.Serialize(_appState.AccessibilityConfig.SelectedFontWeight, BlazorCore.JsonContext.Default.FontWeightModel);
                await _platformStorage!.SetAsync(_appState.Catalog.LocalStorage.fontweigh, selectedFontWeightContent);
            }

            // Spacing and line height are written unconditionally as double.ToString(), which uses
            // the current culture, so 1.5 is stored as "1,5" under a culture with a comma decimal
            // separator.
            await _platformStorage!.SetAsync(_appState.Catalog.LocalStorage.fontspacing, _appState.AccessibilityConfig.SelectedSpacingValue.ToString());
            await _platformStorage!.SetAsync(_appState.Catalog.LocalStorage.fontlineheight, _appState.AccessibilityConfig.SelectedLineHeightValue.ToString());

            // Stores the enum name Mono when monochrome is active and Default otherwise.
            await _platformStorage!.SetAsync(_appState.Catalog.LocalStorage.thememode, _appState.AccessibilityConfig.IsActivatedMonochrome ? BlazorCore.Services.Platform.THEMEMODE.Mono.ToString() : BlazorCore.Services.Platform.THEMEMODE.Default.ToString());

            // The success toast appears at the top center.
            await _toastService!.ShowSuccessAsync(_appState.T("Data has been successfully saved."), _appState.T("Success"), 2000, true, ToastPosition.TopCenter);

            // Closing the panel through the shared flag takes effect on the re-render just below.
            _appState.AccessibilityConfig.IsOpenDropdownAccessibility = false;

            // Loading is cleared and the component re-rendered before the parent callback, so the
            // closed panel and normal button show while the parent handles the save.
            isSaving = false;
            StateHasChanged();

            // The parent callback runs only if a handler was supplied, and only after every write
            // has succeeded.
            if (OnClickSave.HasDelegate)
            {
                await OnClickSave.InvokeAsync();
            }
        }
        catch (Exception ex)
        {
            // Any exception from storage, the toast or the parent callback lands here, even after
            // all values were written; the flag is reset, and the render that follows the event
            // handler clears the loading state.
            isSaving = false;
            // The configured error text, or the fixed fallback when no global state exists, is
            // translated and then followed by context built from the exception message and this
            // method's name.
            await _messageBoxService!.ShowOkAsync(
                _appState.T("Error"),
                _appState.T(_globalState != null ? _globalState.ConfigGeneral.ErrorText : "We’re sorry, but an error occurred!") + " " + BlazorCore.ErrorHelper.GetErrorContext(ex.Message, nameof(OnSaveAccessibility))
            );
        }
    }
}
