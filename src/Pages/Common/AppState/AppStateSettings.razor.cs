/*
 * Lets the user edit the app's settings on cloned copies, then saves the changed ones through the
 * data-access service to cloud storage, to local storage or to both. On parameter set the settings
 * metadata is cloned into SettingsClone, and the render tree draws one accordion per clone with an
 * editor that writes back into that clone. Save and Cancel both funnel into SaveData, which sorts
 * changed clones into a cloud list and a local list and picks the targets from the storage
 * location. A storage-location change needs confirmation and then logs out through a hidden logout
 * component; any other completed save reinitializes the app. Navigation afterwards uses a full
 * reload to the configured URL, or the parent's callbacks when AutoRedirect is off.
 */
using BlazorCore;
using BlazorCore.Models;
using BlazorCore.Services.AppInitializer;
using BlazorCore.Services.AppState;
using BlazorCore.Services.Dam;
using BlazorCore.Services.EventAggregator;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.LanguageState;
using BlazorCore.Services.Platform;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.Json;
using System.Threading.Tasks;
using p11.UI;
using p11.UI.Services;
using galteVio.Shared.Pages.Common.Authentication;

// ReSharper disable SpecifyStringComparison

namespace galteVio.Shared.Pages.Common.AppState;

/// <summary>
/// Component written without Razor markup: the render tree is built by hand in BuildRenderTree, and
/// it subscribes to app state changes from initialization until Dispose.
/// </summary>
public class
    AppStateSettings : ComponentBase, IDisposable
{
    [Inject] private NavigationManager _navigationManager { get; set; }

    [Inject] private IAppInitializerBase _appInitializer { get; set; }

    [Inject] private IEventAggregator _eventAggregator { get; set; }

    [Inject] private IAppStateBase _appState { get; set; }

    [Inject] private IPlatformBase _platform { get; set; }

    [Inject] private IPlatformStorageBase _platformStorage { get; set; }

    [Inject] private IGlobalStateBase _globalState { get; set; }

    [Inject] private IDamBase _dam { get; set; }

    [Inject] private IToastService _toastService { get; set; }

    [Inject] private IMessageBoxService _messageBoxService { get; set; }

    /// <summary>
    /// Raised after a successful save only when AutoRedirect is false; with AutoRedirect the page
    /// navigates instead.
    /// </summary>
    [Parameter] public EventCallback OnClickSave { get; set; }

    /// <summary>
    /// Lets a parent get HandleSave as a delegate, which matters on phones where this component
    /// draws no Save button.
    /// </summary>
    [Parameter] public EventCallback<Func<Task>> OnProvideSaveAction { get; set; }

    [Parameter] public EventCallback OnClickCancel { get; set; }

    [Parameter] public bool ShowTitle { get; set; }

    /// <summary>
    /// Target of the forced reload after Save when AutoRedirect is true.
    /// </summary>
    [Parameter] public string SaveButtonUrl { get; set; } = "/";

    [Parameter] public string CancelButtonUrl { get; set; } = "/";

    /// <summary>
    /// When true, Save and the save-before-exit path reload the browser at the configured URL; when
    /// false, the parent's callbacks decide what happens next.
    /// </summary>
    [Parameter] public bool AutoRedirect { get; set; } = true;

    /// <summary>
    /// Starts true so the first render shows the loading text; OnParametersSet clears it.
    /// </summary>
    private bool _isLoading = true;

    /// <summary>
    /// Working copies of the settings metadata; editors write into these, and each copy's Changed
    /// flag decides what SaveData stores.
    /// </summary>
    private List<SettingMetadataModel> SettingsClone = new();

    private bool _hasChanges;

    /// <summary>
    /// Sequence numbers are fixed constants per source position, so the same number repeats on
    /// every loop pass and inside each lambda, which lets the diff match elements between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (ShowTitle)
        {
            builder.OpenElement(0, "h1");
            builder.AddContent(1, _appState.T("Settings"));
            builder.CloseElement();
        }

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col-12");

        if (_isLoading)
        {
            builder.OpenElement(6, "p");
            builder.AddContent(7, _appState.T("Loading..."));
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "d-flex flex-column gap-1");

            // One card per cloned setting: a hover-shadow wrapper around an accordion whose title
            // is the translated label and whose body is the type-specific editor.
            foreach (var setting in SettingsClone)
            {
                // The lambdas capture the loop variable, which is fresh on each pass of a foreach,
                // so each fragment binds to its own setting.
                RenderFragment title = titleBuilder =>
                {
                    titleBuilder.OpenElement(17, "span");
                    titleBuilder.AddContent(18, _appState.T(setting.Label));
                    titleBuilder.CloseElement();
                };

                RenderFragment editor = editorBuilder => RenderSettingEditor(editorBuilder, setting);

                RenderFragment accordion = accordionBuilder =>
                {
                    accordionBuilder.OpenComponent<P11AccordionNative>(15);
                    accordionBuilder.AddAttribute(16, "Title", title);
                    accordionBuilder.AddAttribute(19, "ChildContent", editor);
                    accordionBuilder.CloseComponent();
                };

                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "m-2");
                builder.OpenComponent<P11HoverEffect>(12);
                builder.AddComponentParameter(13, "HoverEffectVariant", HoverEffectVariant.Shadow);
                builder.AddAttribute(14, "ChildContent", accordion);
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();

        // Save and Cancel buttons are only drawn off phones; on a phone the parent must reach
        // HandleSave through OnProvideSaveAction.
        if (_appState is not null && !_appState.IsPhone)
        {
            builder.OpenElement(57, "div");
            builder.AddAttribute(58, "class", "d-flex w-100 gap-4 mt-4");

            builder.OpenComponent<P11Button>(59);
            builder.AddComponentParameter(60, "Text", _appState.T("Save"));
            builder.AddComponentParameter(61, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleSave));
            builder.AddComponentParameter(62, "CssClass", "flex-fill");
            builder.CloseComponent();

            builder.OpenComponent<P11Button>(64);
            builder.AddComponentParameter(65, "Text", _appState.T("Cancel"));
            builder.AddComponentParameter(66, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCancel));
            builder.AddComponentParameter(67, "ButtonVariant", ButtonVariant.Secondary);
            builder.AddComponentParameter(68, "CssClass", "flex-fill");
            builder.CloseComponent();

            builder.CloseElement();
        }

        // The logout component is rendered with its button hidden so SaveData can call
        // TriggerLogoutAsync on it after a storage-location change.
        builder.OpenComponent<AuthenticationLogout>(69);
        builder.AddComponentParameter(70, "IsButtonHidden", true);
        builder.AddComponentParameter(71, "UseNativeFeatures", _appState.IsNativeApp.GetValueOrDefault());
        // Holds the rendered instance in logoutComponent; until the first render that field stays
        // null and SaveData skips the logout.
        builder.AddComponentReferenceCapture(72, value => logoutComponent = (AuthenticationLogout)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Picks the editor from ParaType; text, select and color editors bind ValStr, toggle and
    /// checkbox bind ValBool, and any other type renders nothing.
    /// </summary>
    private void RenderSettingEditor(RenderTreeBuilder builder, SettingMetadataModel setting)
    {
        switch (setting.ParaType)
        {
            // Each ValueChanged callback writes straight into the clone, so the metadata in app
            // state stays untouched until a save.
            case SETTINGS_TYPE.INPUT:
                builder.OpenComponent<P11Input<string>>(20);
                builder.AddComponentParameter(21, "Label", _appState.T(setting.Label));
                builder.AddComponentParameter(22, "Description", _appState.T(setting.Desc));
                builder.AddComponentParameter(23, "Type", "text");
                builder.AddComponentParameter(24, "Value", setting.ValStr);
                builder.AddComponentParameter(25, "ValueChanged",
                    EventCallback.Factory.Create<string>(this, value => setting.ValStr = value));
                builder.CloseComponent();
                break;

            case SETTINGS_TYPE.SELECT:
                // ValTempl holds option pairs separated by semicolons, each pair being value and
                // text separated by a comma; for example "a,Alpha;b,Beta" gives two options with
                // values a and b shown as Alpha and Beta.
                var valueGroups = setting.ValTempl.Split(';');
                // Handed to the select as ValueExpression so the form component can identify which
                // field it edits.
                Expression<Func<string>> valueExpression = () => setting.ValStr;

                RenderFragment options = optionsBuilder =>
                {
                    foreach (var group in valueGroups)
                    {
                        // Only the first two parts are used; a pair without a comma throws when
                        // parts[1] is read.
                        var parts = group.Split(',');
                        optionsBuilder.OpenElement(34, "option");
                        optionsBuilder.AddAttribute(35, "value", parts[0]);
                        optionsBuilder.AddContent(36, parts[1]);
                        optionsBuilder.CloseElement();
                    }
                };

                builder.OpenComponent<P11Select<string, string>>(26);
                // Builds the element id by prefixing the parameter name with "id".
                builder.AddComponentParameter(27, "Id", "id" + setting.ParaName);
                builder.AddComponentParameter(28, "PlaceholderText", _appState.T(setting.Label));
                builder.AddComponentParameter(29, "AriaLabel", _appState.T(setting.Label));
                builder.AddComponentParameter(30, "Value", setting.ValStr);
                builder.AddComponentParameter(31, "ValueChanged",
                    EventCallback.Factory.Create<string>(this, value => setting.ValStr = value));
                builder.AddComponentParameter(32, "ValueExpression", valueExpression);
                builder.AddAttribute(33, "ChildContent", options);
                builder.CloseComponent();

                // The select receives no Description parameter, so the translated description is
                // drawn as a form-text div below it.
                builder.OpenElement(38, "div");
                builder.AddAttribute(39, "class", "form-text");
                builder.AddContent(40, _appState.T(setting.Desc));
                builder.CloseElement();
                break;

            case SETTINGS_TYPE.COLOR_PICKER:
                builder.OpenComponent<P11ColorPicker>(41);
                builder.AddComponentParameter(42, "Label", _appState.T(setting.Label));
                builder.AddComponentParameter(43, "Description", _appState.T(setting.Desc));
                builder.AddComponentParameter(44, "Value", setting.ValStr);
                builder.AddComponentParameter(45, "ValueChanged",
                    EventCallback.Factory.Create<string>(this, value => setting.ValStr = value));
                builder.CloseComponent();
                break;

            // Toggle and checkbox share the checkbox component; the toggle only adds IsSwitch.
            case SETTINGS_TYPE.TOGGLE:
                builder.OpenComponent<P11Checkbox<bool>>(46);
                builder.AddComponentParameter(47, "Label", _appState.T(setting.Label));
                builder.AddComponentParameter(48, "IsSwitch", true);
                builder.AddComponentParameter(49, "Description", _appState.T(setting.Desc));
                builder.AddComponentParameter(50, "Value", setting.ValBool);
                builder.AddComponentParameter(51, "ValueChanged",
                    EventCallback.Factory.Create<bool>(this, value => setting.ValBool = value));
                builder.CloseComponent();
                break;

            case SETTINGS_TYPE.CHECKBOX:
                builder.OpenComponent<P11Checkbox<bool>>(52);
                builder.AddComponentParameter(53, "Label", _appState.T(setting.Label));
                builder.AddComponentParameter(54, "Description", _appState.T(setting.Desc));
                builder.AddComponentParameter(55, "Value", setting.ValBool);
                builder.AddComponentParameter(56, "ValueChanged",
                    EventCallback.Factory.Create<bool>(this, value => setting.ValBool = value));
                builder.CloseComponent();
                break;
        }
    }

    /// <summary>
    /// Each run replaces SettingsClone with fresh clones of app state's SettingsMeta, so earlier
    /// edits in the copies are dropped; without user parameters the list stays as it was.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (_appState is not null)
            if (_appState?.Data.UserParameter is not null)
            {
                // Clone gives each entry its own object, so editing a setting here does not change
                // SettingsMeta.
                SettingsClone =
                    [.. _appState.SettingsMeta.Select(s => (SettingMetadataModel)s.Clone())];

                // The storage-mode setting is found by matching ParaName to the configured
                // StorageMode name.
                if (SettingsClone.Any(x => x.ParaName == _appState.Data.UserParameter.StorageMode))
                {
                    // Shows the live storage location as its enum number instead of whatever the
                    // metadata holds, for example CLOUD shown as the string of its numeric value.
                    SettingsClone.FirstOrDefault(x => x.ParaName == _appState.Data.UserParameter.StorageMode)!.ValStr 
                        =
                        ((int)_appState.StorageLocation).ToString();
                    
                    // Clears the Changed flag raised by the assignment above, so loading alone
                    // does not count as an edit and does not trigger the storage-location prompt.
                    SettingsClone.FirstOrDefault(x => x.ParaName == _appState.Data.UserParameter.StorageMode)!.ResetChanged();   
                }
            }

        // Cleared even when app state or user parameters are missing, so the page then renders an
        // empty list instead of the loading text.
        _isLoading = false;
    }

    protected override async Task OnInitializedAsync()
    {
        // OnChange can fire outside the renderer, so HandleStateChange routes the rerender through
        // InvokeAsync; Dispose removes the same handler.
        _appState.OnChange += HandleStateChange;

        // Handle save action registration
        if (OnProvideSaveAction.HasDelegate)
            await OnProvideSaveAction.InvokeAsync(HandleSave);
    }


    /// <summary>
    /// InvokeAsync runs StateHasChanged on the renderer's synchronization context.
    /// </summary>
    private void HandleStateChange() => InvokeAsync(StateHasChanged);

    /// <summary>
    /// Unsubscribing stops app state from keeping a reference to this component and calling it
    /// after removal.
    /// </summary>
    public void Dispose()
    {
        _appState.OnChange -= HandleStateChange;
    }

    /// <summary>
    /// SaveData returns false only when the user declines a storage-location change; in that case
    /// there is no navigation and no callback.
    /// </summary>
    private async Task HandleSave()
    {
        // A declined storage-location change saved nothing: the page stays with the edits.
        if (!await SaveData()) return;

        // The true flag on NavigateTo forces a full page load, so the app starts again with the
        // saved settings.
        if (AutoRedirect)
        {
            _navigationManager.NavigateTo(SaveButtonUrl, true);
        }
        else
        {
            if (OnClickSave.HasDelegate) await OnClickSave.InvokeAsync();
        }
    }

    /// <summary>
    /// Exits at once when nothing changed; otherwise asks whether to save first and, if saving,
    /// follows the same redirect-or-callback rule as Save but with CancelButtonUrl.
    /// </summary>
    private async Task HandleCancel()
    {
        var exit = true;

        // Changed is read from the clones, so only edits made since the last OnParametersSet
        // count.
        if (SettingsClone.Any(x => x.Changed))
        {
            // Pauses briefly and rerenders before the dialog is awaited.
            await Task.Delay(30);
            StateHasChanged();
            // A No answer leaves exit true and discards the edits; the other listed answers leave
            // exit false and lead into SaveData.
            switch (await _messageBoxService.ShowYesNoAsync(_appState.T("Exit without saving"),
                        _appState.T("Settings have been changed. Would you like to save them before exiting?"),
                        DialogPurpose.Warning, _appState.T("Yes"), _appState.T("No"), true))
            {
                case MessageBoxResult.Yes:
                    exit = false;
                    break;
                case MessageBoxResult.No:
                    exit = true;
                    break;
                case MessageBoxResult.Cancelled:
                    exit = false;
                    break;
            }
        }

        // Plain exit just raises OnClickCancel; there is no navigation here even when AutoRedirect
        // is true.
        if (exit)
        {
            if (OnClickCancel.HasDelegate) await OnClickCancel.InvokeAsync();
        }
        else
        {
            // A declined storage-location change stops here, leaving the user on the page with the
            // edits.
            if (!await SaveData()) return;

            if (AutoRedirect)
            {
                _navigationManager.NavigateTo(CancelButtonUrl, true);
            }
            else
            {
                if (OnClickCancel.HasDelegate) await OnClickCancel.InvokeAsync();
            }
        }
    }

    /// <summary>
    /// Filled by the reference capture on the hidden AuthenticationLogout element in
    /// BuildRenderTree.
    /// </summary>
    private AuthenticationLogout logoutComponent;

    /// <summary>
    /// Writes changed settings to the targets chosen by the storage location. A storage-location
    /// change asks for confirmation and ends in logout; any other save ends in app
    /// reinitialization. Returns false only when the storage-location change is declined.
    /// </summary>
    private async Task<bool> SaveData()
    {
        try
        {
            // Without platform storage or the local-storage catalog nothing is saved, and
            // returning true skips both the logout and the reinitialization.
            if (_platformStorage == null || _appState.Catalog.LocalStorage == null) return true;

            // saveChanges only turns false together with a return; isStorageLocationChanged
            // decides between logout and reinitialization at the end.
            var saveChanges = true;
            var isStorageLocationChanged = false;

            if (_appState is not null)
                if (_appState?.Data.UserParameter is not null)
                    if (_appState.Catalog.LocalStorage.storagelocation is not null)
                    {
                        // Check if storage location has changed
                        if (SettingsClone.Any(x =>
                                x.Changed && x.ParaName == _appState.Data.UserParameter.StorageMode))
                        {
                            // Runs an event-aggregator call, yields and rerenders before showing
                            // the confirmation dialog.
                            _eventAggregator.ToggleSettingsHome();
                            await Task.Delay(50);
                            StateHasChanged();

                            // Yes goes on with the save and later logs out; No or Cancelled
                            // returns false before anything is written.
                            switch (await _messageBoxService.ShowYesNoAsync(_appState.T("Info"),
                                        _appState.T("You have changed your storage location! If you save the new settings, you will be automatically logged out. Do you want to continue saving?"),
                                        DialogPurpose.Warning, _appState.T("Yes"), _appState.T("No"), true))
                            {
                                case MessageBoxResult.Yes:
                                    isStorageLocationChanged = true;
                                    break;
                                case MessageBoxResult.No:
                                    saveChanges = false;
                                    return false;
                                case MessageBoxResult.Cancelled:
                                    saveChanges = false;
                                    return false;
                            }
                        }

                        if (saveChanges)
                        {
                            // Each changed setting gets two records, one per target; they differ
                            // only in the storage-mode value.
                            List<AppParameterModel> SettingsSaveCloud = [];
                            List<AppParameterModel> SettingsSaveLocal = [];

                            foreach (var item in SettingsClone.Where(x => x.Changed))
                            {
                                // Types other than the five handled below leave the value as an
                                // empty string.
                                var parameterValue = string.Empty;

                                if (item.ParaType == SETTINGS_TYPE.INPUT || item.ParaType == SETTINGS_TYPE.SELECT ||
                                    item.ParaType == SETTINGS_TYPE.COLOR_PICKER)
                                    parameterValue = item.ValStr;

                                // Boolean settings are stored as "1" or "0".
                                if (item.ParaType == SETTINGS_TYPE.CHECKBOX || item.ParaType == SETTINGS_TYPE.TOGGLE)
                                    parameterValue = item.ValBool ? "1" : "0";

                                // Without a user timestamp no records are built, both lists stay
                                // empty and the whole write block below is skipped.
                                if (_appState is not null && !string.IsNullOrEmpty(_appState.UnixTS))
                                {
                                    await Task.Delay(5);
                                    // Create a unique timestamp for both operations
                                    var uniqueId = _appState.GenerateUniqueId();

                                    // The cloud copy always records CLOUD for the storage-mode
                                    // parameter, while the local copy keeps the chosen value.
                                    SettingsSaveCloud.Add(new AppParameterModel
                                    {
                                        UnixTS = uniqueId,
                                        ParameterName = item.ParaName,
                                        ParameterValue = item.ParaName == _appState.Data.UserParameter.StorageMode
                                            ? ((int)STORAGE_LOCATION.CLOUD).ToString()
                                            : parameterValue,
                                        Scope = "set",
                                        AuthUsers_UnixTS = _appState.UnixTS,
                                        LastUpdateUnixTS = DateTimeOffset.UtcNow.ToUnixTimeSeconds()
                                    });

                                    // Shares uniqueId with the cloud record so both copies of one
                                    // setting carry the same key.
                                    SettingsSaveLocal.Add(new AppParameterModel
                                    {
                                        UnixTS = uniqueId, // Same timestamp
                                        ParameterName = item.ParaName,
                                        ParameterValue = parameterValue,
                                        Scope = "set",
                                        AuthUsers_UnixTS = _appState.UnixTS,
                                        LastUpdateUnixTS = DateTimeOffset.UtcNow.ToUnixTimeSeconds()
                                    });
                                }
                            }

                            // Both lists grow together, so this holds whenever at least one
                            // changed setting produced records.
                            if (SettingsSaveCloud.Count > 0 && SettingsSaveLocal.Count > 0)
                            {
                                // The choice starts as BOTH and is replaced just below from either
                                // the edited setting or the current location.
                                var selectedStorageMode = STORAGE_LOCATION.BOTH;

                                // When the storage mode was among the edits, its chosen value
                                // decides the targets; otherwise the current location decides.
                                if (SettingsSaveLocal.Any(x => x.ParameterName == _appState?.Data.UserParameter.StorageMode))
                                {
                                    // If parsing fails, selectedNumeric becomes 0 and that is cast
                                    // to the enum as it stands; a missing record falls back to the
                                    // text of BOTH.
                                    int.TryParse(SettingsSaveLocal
                                        .FirstOrDefault(x => x.ParameterName == _appState?.Data.UserParameter.StorageMode)?.ParameterValue ?? ((int)STORAGE_LOCATION.BOTH).ToString(), out var selectedNumeric);

                                    selectedStorageMode = (STORAGE_LOCATION)selectedNumeric;
                                
                                    // App state takes the new location before any write, so later
                                    // reads of StorageLocation already see it.
                                    _appState.UpdateStorageLocation(selectedStorageMode);
                                }
                                else
                                {
                                    selectedStorageMode = _appState.StorageLocation;
                                }

                                //Save on Cloud
                                if (selectedStorageMode == STORAGE_LOCATION.BOTH || selectedStorageMode == STORAGE_LOCATION.CLOUD)
                                {
                                    // Serialized with the source-generated JsonContext for a list
                                    // of AppParameterModel.
                                    var json = JsonSerializer.Serialize(SettingsSaveCloud,
                                        JsonContext.Default.ListAppParameterModel);

                                    // Same stored case as the local save; the cmd_no_local key,
                                    // sent with an empty value, is the only difference between the
                                    // two parameter sets.
                                    var programParams = new Dictionary<string, string>
                                    {
                                        { "@Case_", "SaveJson>>AppParameter" },
                                        { "@Json", json },
                                        { "cmd_no_local", string.Empty }
                                    };

                                    var returnedScalarCloud = await _dam.Save(programParams);

                                    // A save counts as good only with a result, an empty out_err
                                    // and a non-null out_value_str that starts with one of the two
                                    // prefixes checked next.
                                    if (returnedScalarCloud is not null && string.IsNullOrEmpty(returnedScalarCloud.out_err) &&
                                        returnedScalarCloud.out_value_str is not null)
                                    {
                                        if (returnedScalarCloud.out_value_str.StartsWith("updated:-1:") ||
                                            returnedScalarCloud.out_value_str.StartsWith("saved:-1:"))
                                        {
                                            await _toastService.ShowSuccessAsync(
                                                _appState.T("Data has been successfully saved to the cloud."),
                                                _appState.T("Success"), 5000, true);
                                        }
                                        else
                                        {
                                            // Reached only with an empty out_err, so the text
                                            // shown is an empty string when out_err is empty
                                            // rather than null, and the case name when it is null.
                                            var errorMessageSaveJson = returnedScalarCloud != null && returnedScalarCloud.out_err != null
                                                ? returnedScalarCloud.out_err
                                                : "SaveJson>>AppParameter";

                                            // The message combines the translated general error
                                            // text, or a fixed fallback without global state, with
                                            // the error detail.
                                            await _messageBoxService.ShowOkAsync(_appState.T("Error"),
                                                $"{_appState.T(_globalState != null ? _globalState.ConfigGeneral.ErrorText : "We’re sorry, but an error occurred!")} {errorMessageSaveJson}");
                                        }
                                    }
                                    else
                                    {
                                        // Covers a null result, a non-empty out_err or a null
                                        // out_value_str; the case name is shown when there is no
                                        // out_err.
                                        var errorMessageSaveJson = returnedScalarCloud != null && returnedScalarCloud.out_err != null
                                            ? returnedScalarCloud.out_err
                                            : "SaveJson>>AppParameter";
                                        await _messageBoxService.ShowOkAsync(_appState.T("Error"),
                                            $"{_appState.T(_globalState != null ? _globalState.ConfigGeneral.ErrorText : "We’re sorry, but an error occurred!")} {errorMessageSaveJson}");
                                    }
                                }

                                //Save on localStorage
                                if (selectedStorageMode == STORAGE_LOCATION.BOTH || selectedStorageMode == STORAGE_LOCATION.LOCAL)
                                {
                                    // Local path mirrors the cloud path, using the local list and
                                    // a cmd_no_cloud flag.
                                    var json = JsonSerializer.Serialize(SettingsSaveLocal,
                                        JsonContext.Default.ListAppParameterModel);

                                    var programParams = new Dictionary<string, string>
                                    {
                                        { "@Case_", "SaveJson>>AppParameter" },
                                        { "@Json", json },
                                        { "cmd_no_cloud", string.Empty }
                                    };

                                    // Failures are only reported in a message box; SaveData still
                                    // returns true and proceeds to logout or reinitialization.
                                    var returnedScalarLocal = await _dam.Save(programParams);

                                    if (returnedScalarLocal is not null && string.IsNullOrEmpty(returnedScalarLocal.out_err) &&
                                        returnedScalarLocal.out_value_str is not null)
                                    {
                                        if (returnedScalarLocal.out_value_str.StartsWith("updated:-1:") ||
                                            returnedScalarLocal.out_value_str.StartsWith("saved:-1:"))
                                        {
                                            await _toastService.ShowSuccessAsync(
                                                _appState.T("Data has been successfully saved locally."),
                                                _appState.T("Success"), 5000, true);
                                        }
                                        else
                                        {
                                            var errorMessageSaveJson = returnedScalarLocal != null && returnedScalarLocal.out_err != null
                                                ? returnedScalarLocal.out_err
                                                : "SaveJson>>AppParameter";

                                            await _messageBoxService.ShowOkAsync(_appState.T("Error"),
                                                $"{_appState.T(_globalState != null ? _globalState.ConfigGeneral.ErrorText : "We’re sorry, but an error occurred!")} {errorMessageSaveJson}");
                                        }
                                    }
                                    else
                                    {
                                        var errorMessageSaveJson = returnedScalarLocal != null && returnedScalarLocal.out_err != null
                                            ? returnedScalarLocal.out_err
                                            : "SaveJson>>AppParameter";
                                        await _messageBoxService.ShowOkAsync(_appState.T("Error"),
                                            $"{_appState.T(_globalState != null ? _globalState.ConfigGeneral.ErrorText : "We’re sorry, but an error occurred!")} {errorMessageSaveJson}");
                                    }
                                }

                                // Handle storage location change
                                if (_appState.IsNativeApp != null && _appState.IsNativeApp.Value)
                                {
                                    // Native apps persist the chosen location as its enum number,
                                    // for example LOCAL stored as the text of its numeric value.
                                    await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.storagelocation,
                                        ((int)selectedStorageMode).ToString());
                                }
                                else
                                {
                                    // Outside a native app the stored location is always CLOUD,
                                    // whatever was chosen.
                                    await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.storagelocation,
                                        ((int)STORAGE_LOCATION.CLOUD).ToString());
                                }
                            }
                        }
                    }

            // Waits half a second after the writes and messages before logging out or
            // reinitializing.
            await Task.Delay(500);

            //Trigger logout
            if (isStorageLocationChanged)
            {
                // The logout is skipped when no logout component was captured, yet true is still
                // returned.
                if (logoutComponent != null) await logoutComponent.TriggerLogoutAsync();
            }
            else
            {
                // Reinitialize app state
                await _appInitializer.InitializeAfterSavingAsync();
            }
            // True tells the callers to go on with navigation or their callbacks.
            return true;
        }
        catch (Exception)
        {
            throw;
        }
    }
}
