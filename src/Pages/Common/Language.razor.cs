/*
 * Renders a language drop-down and applies the user's choice across the app. On first
 * initialization, the options come from the Languages parameter or, if that is empty, from the
 * app-state catalog's key/value language map. On each parameter set, while no language is held
 * yet, the current language is taken from app state, then from platform storage, then from the
 * configured default. A pick goes through OnChangedLanguage, which sets text direction via
 * JavaScript, may persist the choice, reloads translations and notifies the parent and the event
 * aggregator.
 */
using Microsoft.JSInterop;
namespace galteVio.Shared.Pages.Common
{
    public class Language : Microsoft.AspNetCore.Components.ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // Nothing renders while _selectedLanguage is null or empty, which holds until
            // OnParametersSetAsync or a change fills it.
            if (!string.IsNullOrEmpty(_selectedLanguage))
            {
                __builder.OpenComponent<p11.UI.P11Select<BlazorCore.Pages.LanguagesModel, string>>(0);
                __builder.AddComponentParameter(1, "Id", (object)"fruitSelect");
                // OnChanged sends the picked code to OnChangedLanguage, which does all side
                // effects; ValueChanged below only mirrors the value into the local field.
                __builder.AddComponentParameter(2, "OnChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, new System.Func<string, System.Threading.Tasks.Task>((string val) =>
                {
                    return OnChangedLanguage(val);
                }))));
                __builder.AddComponentParameter(3, "Items", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<BlazorCore.Pages.LanguagesModel>>(_languages));
                // Each option's value is its LocaleCodes and its shown text is Language, so
                // OnChangedLanguage receives the code, not the display name.
                __builder.AddComponentParameter(4, "ItemValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<BlazorCore.Pages.LanguagesModel, string>>>((System.Linq.Expressions.Expression<System.Func<BlazorCore.Pages.LanguagesModel, string>>)(p => p.LocaleCodes)));
                __builder.AddComponentParameter(5, "ItemTextExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<BlazorCore.Pages.LanguagesModel, string>>>((System.Linq.Expressions.Expression<System.Func<BlazorCore.Pages.LanguagesModel, string>>)(p => p.Language)));
                // Placeholder and aria label go through _appState.T, so they follow whatever
                // translations are loaded.
                __builder.AddComponentParameter(6, "PlaceholderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(_appState.T("Languages")));
                __builder.AddComponentParameter(7, "AriaLabel", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(_appState.T("Select language")));
                __builder.AddComponentParameter(8, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(_selectedLanguage));
                // Two-way binding writes the new value straight into _selectedLanguage and calls
                // nothing else.
                __builder.AddComponentParameter(9, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, new System.Action<string>((string __value) =>
                {
                    _selectedLanguage = __value;
                    return;
                }), _selectedLanguage))));
                __builder.AddComponentParameter(10, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>((System.Linq.Expressions.Expression<System.Func<string>>)(() => _selectedLanguage)));
                __builder.CloseComponent();
            }
        }
        #pragma warning disable 1998
        [Microsoft.AspNetCore.Components.Inject]
        private Microsoft.JSInterop.IJSRuntime _jsRuntime { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private BlazorCore.Services.GlobalState.IGlobalStateBase _globalState { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private BlazorCore.Services.AppState.IAppStateBase _appState { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private BlazorCore.Services.EventAggregator.IEventAggregator _eventAggregator { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private BlazorCore.Services.Platform.IPlatformBase _platform { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private BlazorCore.Services.Platform.IPlatformStorageBase _platformStorage { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private BlazorCore.Services.Dam.IDamBase _dam { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private p11.UI.Services.IToastService _toastService { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private p11.UI.Services.IMessageBoxService _messageBoxService { get; set; }
        [Microsoft.AspNetCore.Components.Parameter]
        public Microsoft.AspNetCore.Components.EventCallback<string> SelectedLanguageChanged { get; set; }
        [Microsoft.AspNetCore.Components.Parameter]
        public System.Collections.Generic.List<BlazorCore.Pages.LanguagesModel> Languages { get; set; } = new System.Collections.Generic.List<BlazorCore.Pages.LanguagesModel>();
        [Microsoft.AspNetCore.Components.Parameter]
        public int Width { get; set; } = 100;
        [Microsoft.AspNetCore.Components.Parameter]
        public bool IsWidthInPixel { get; set; } = false;
        /// <summary>
        /// When true, OnChangedLanguage also writes the language and text direction to platform
        /// storage.
        /// </summary>
        [Microsoft.AspNetCore.Components.Parameter]
        public bool SaveLocalByChangeLanguage { get; set; } = false;
        #pragma warning restore 1998
        /// <summary>
        /// Options bound to the select; stays null if neither the parameter nor the catalog
        /// supplies languages.
        /// </summary>
        private System.Collections.Generic.List<BlazorCore.Pages.LanguagesModel> _languages { get; set; }
        /// <summary>
        /// Code currently shown; once set, OnParametersSetAsync stops looking it up.
        /// </summary>
        private string _selectedLanguage { get; set; }
        protected override async System.Threading.Tasks.Task OnInitializedAsync()
        {
            try
            {
                if (Languages != null && Languages.Count > 0)
                {
                
                    // The parameter list is assigned by reference, so the select shares the
                    // caller's list.
                    _languages = Languages;
                    return;
                }

                // Each catalog entry's key becomes the locale code and its value the display text.
                if (_appState?.Catalog.Languages != null)
                {
                    _languages = new System.Collections.Generic.List<BlazorCore.Pages.LanguagesModel>();

                    foreach (var item in _appState.Catalog.Languages)
                    {
                        _languages.Add(new BlazorCore.Pages.LanguagesModel() { LocaleCodes = item.Key, Language = item.Value });
                    }
                    return;
                }
            }
            catch (System.Exception ex)
            {
                // Errors are logged and shown in a dialog rather than rethrown, so the component
                // still renders with whatever _languages holds.
                await _appState.Error("[Blazor Language.razor] ERROR OnInitialized: " + ex.Message);
                await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState?.ConfigGeneral.ErrorText ?? "We’re sorry, but an error occurred!") + " " + BlazorCore.ErrorHelper.GetErrorContext(ex.Message, "OnInitializedAsync"));
            }
        }
        protected override async System.Threading.Tasks.Task OnParametersSetAsync()
        {
            try
            {
                // Runs on every parameter update but resolves the language only once; after
                // _selectedLanguage is set, later passes do nothing.
                if (string.IsNullOrWhiteSpace(_selectedLanguage))
                {
                    // Without a storage key catalog or a storage service, the language stays unset
                    // and the select never renders.
                    if (_appState?.Catalog.LocalStorage != null && _platformStorage != null)
                    {
                        // A selection already held in app state takes priority over the stored
                        // value.
                        if (_appState != null && _appState.HasSelectedLanguage())
                        {
                            _selectedLanguage = _appState.SelectedLanguage;
                            return;
                        }

                        // A stored result counts only when out_err is empty and out_value_str is
                        // non-empty.
                        var res = await _platformStorage.GetAsync(_appState.Catalog.LocalStorage.language);
                        if (res != null && string.IsNullOrEmpty(res.out_err) && !string.IsNullOrEmpty(res.out_value_str))
                        {
                            _selectedLanguage = res.out_value_str;
                            return;
                        }

                        // Reached when storage gave no usable value: an error dialog shows
                        // out_err, or a fixed text when res is null. Then the configured default
                        // language is used.
                        await _messageBoxService.ShowOkAsync(_appState?.T("Error") ?? "Error", _appState?.T(_globalState?.ConfigGeneral.ErrorText ?? "We’re sorry, but an error occurred!") + " " + (res != null ? res.out_err : "Unknown: Eula"));

                        _selectedLanguage = _globalState.ConfigGeneral.DefaultLanguage;
                    }
                }
            }
            catch (System.Exception ex)
            {
                await _appState.Error("[Blazor Language.razor] ERROR OnParametersSetAsync: " + ex.Message);
                await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState?.ConfigGeneral.ErrorText ?? "We’re sorry, but an error occurred!") + " " + BlazorCore.ErrorHelper.GetErrorContext(ex.Message, "OnParametersSetAsync"));
            }
        }
        /// <summary>
        /// Order matters: update app state, set direction, optionally persist, reload translations,
        /// then update local fields and notify the parent and the aggregator. Listeners therefore
        /// see translations that are already loaded.
        /// </summary>
        private async System.Threading.Tasks.Task OnChangedLanguage(string selectedLanguage)
        {
            await _appState.Log("[Blazor Language.razor] START OnChangedLanguage");
            try
            {
                // Picking the language already active in app state is a no-op, as is a missing
                // event aggregator; returning here also skips the END log below.
                if ((_appState != null && _appState.SelectedLanguage == selectedLanguage) || _eventAggregator == null)
                {
                    return;
                }

                // A null or empty code leaves app state's selection unchanged. The steps after
                // this still run, and the ?? fallbacks replace only null, not an empty string.
                if (!string.IsNullOrEmpty(selectedLanguage))
                {            
                    _appState.UpdateSelectedLanguage(selectedLanguage);
                }
             
                await _appState.Log("[Blazor Language.razor] selectedLanguage: " + selectedLanguage);

                // Only the exact code "AR" switches to right-to-left; any other code, including
                // "ar", resets to left-to-right. Both branches call the pE_Web.setRtl JavaScript
                // function, record the direction in app state and refresh the landing page.
                if (selectedLanguage == "AR")
                {
                    await _jsRuntime.InvokeVoidAsync("pE_Web.setRtl", true);

                    _appState.UpdateLtrRtl(BlazorCore.Services.AppState.LTR_RTL.RTL);

                    // The notice dialog is awaited, so the landing page refresh waits until it is
                    // closed.
                    await _messageBoxService.ShowOkAsync(_appState.T("ملاحظة مهمة"), _appState.T("هذه النسخة العربية لا تزال قيد التطوير وقد تحتوي على أخطاء، لأن فريقنا لا يضم متحدثين باللغة العربية كلغة أم. يُرجى إبلاغنا بأي مشكلات أو أخطاء – بهذا تساعدنا على التحسين! شكراً لكم."));

                    _eventAggregator.RefreshLandingpage();
                }
                else
                {
                    await _jsRuntime.InvokeVoidAsync("pE_Web.setRtl", false);

                    _appState.UpdateLtrRtl(BlazorCore.Services.AppState.LTR_RTL.LTR);

                    _eventAggregator.RefreshLandingpage();
                }

                await _appState.Log($"[Blazor Language.razor] SaveLocalByChangeLanguage: {SaveLocalByChangeLanguage}");

                // Direction is stored as the enum name (RTL or LTR) under the ltrrtl key and the
                // language under the language key. OnParametersSetAsync reads that language key
                // back on a later load.
                if (SaveLocalByChangeLanguage && _appState.Catalog.LocalStorage != null && _platformStorage != null)
                {
                    if (selectedLanguage == "AR")
                        await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.ltrrtl, BlazorCore.Services.AppState.LTR_RTL.RTL.ToString());
                    else
                        await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.ltrrtl, BlazorCore.Services.AppState.LTR_RTL.LTR.ToString());

                    await _platformStorage.SetAsync(_appState.Catalog.LocalStorage.language, selectedLanguage ?? _globalState.ConfigGeneral.DefaultLanguage);
                }

                if (_appState != null)
                {
                    // Translations are reloaded with true on every change; the default language
                    // replaces selectedLanguage only when it is null.
                    await _appState.LoadTranslations(true, selectedLanguage ?? _globalState.ConfigGeneral.DefaultLanguage);
                }

                _selectedLanguage = selectedLanguage;
                // The accessibility config gets the same code, with the default substituted for
                // null.
                _appState.AccessibilityConfig.SelectedLanguage = selectedLanguage ?? _globalState.ConfigGeneral.DefaultLanguage;
                
                await SelectedLanguageChanged.InvokeAsync(selectedLanguage);

                // Raised last, after the parent callback, so subscribers act on updated state and
                // translations.
                _eventAggregator.LanguageHasChanged();
            }
            catch (System.Exception ex)
            {
                await _appState.Error("[Blazor Language.razor] ERROR OnChangedLanguage: " + ex.Message);
                await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState?.ConfigGeneral.ErrorText ?? "We’re sorry, but an error occurred!") + " " + BlazorCore.ErrorHelper.GetErrorContext(ex.Message, "OnChangedLanguage"));
            }
            await _appState.Log("[Blazor Language.razor] END OnChangedLanguage");
        }
    }
}
