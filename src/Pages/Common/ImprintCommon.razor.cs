/*
 * Shows a company-details card in the user's language. It resolves a language code, picks a fixed
 * header and body text for that code, and renders the body with one paragraph per line.
 * OnParametersSetAsync fills Language, Header, Body and BodyBlocks; BuildRenderTree only reads
 * them and draws nothing while Language is null. Language comes from the app state's current
 * choice, or else from platform local storage, or else, after an error message box, from the
 * configured default. Each body builds its e-mail address from the configured application name in
 * lower case.
 */
using BlazorCore.Services.AppState;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.Platform;
using BlazorCore.Services.SqlClient;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using p11.UI.Services;
using System;
using System.Threading.Tasks;

namespace galteVio.Shared.Pages.Common
{
    /// <summary>
    /// Displays common information such as:
    ///  - Owner/Sender
    /// </summary>
    public class ImprintCommon : ComponentBase
    {
        /// <summary>
        /// Set by the parent; when true, the card starts directly with its body.
        /// </summary>
        [Parameter]
        public bool IsHeaderHidden { get; set; } = false;

        [Inject] protected IPlatformBase? _platform { get; set; }
        // Persist settings in the local storage
        [Inject] private IPlatformStorageBase? _platformStorage { get; set; }
        [Inject] private IGlobalStateBase? _globalState { get; set; }
        [Inject] private IAppStateBase? _appState { get; set; }
        [Inject] private IMessageBoxService? _messageBoxService { get; set; }


        // From Localstore
        private string? Language { get; set; }

        // Rendering content //
        private string Header = string.Empty;
        /// <summary>
        /// Newline-separated text chosen by language. It is kept between parameter sets, so a code
        /// with no matching case keeps the previous text, which starts out empty.
        /// </summary>
        private string Body = string.Empty;
        /// <summary>
        /// Body split into lines; each entry, empty ones included, becomes its own paragraph.
        /// </summary>
        private string[] BodyBlocks { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Language != null)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "card");
                builder.AddAttribute(2, "role", "region");
                builder.AddAttribute(3, "aria-labelledby", IsHeaderHidden ? null : "impressum-header");
                // Same code-to-tag mapping as in Help: SRL becomes sr-Latn, SRC becomes sr-Cyrl,
                // and any other code is lowercased.
                builder.AddAttribute(4, "lang", Language switch { "SRL" => "sr-Latn", "SRC" => "sr-Cyrl", _ => Language.ToLower() });
                builder.AddAttribute(5, "tabindex", "0");

                // Hiding the header removes the element whose id the card's aria-labelledby refers
                // to, so the card then has no aria-labelledby.
                if (!IsHeaderHidden)
                {
                    builder.OpenElement(6, "div");
                    builder.AddAttribute(7, "class", "card-header");
                    builder.OpenElement(8, "h2");
                    builder.AddAttribute(9, "id", "impressum-header");
                    builder.AddContent(10, Header);
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "card-body");
                builder.AddAttribute(13, "aria-live", "polite");
                builder.AddAttribute(14, "role", "article");

                if (BodyBlocks != null)
                {
                    foreach (string block in BodyBlocks)
                    {
                        builder.OpenElement(15, "p");
                        // AddContent with a string escapes it, so lines render as plain text,
                        // unlike the markup lines in Help. A body ending in \r\n gives a trailing
                        // empty paragraph, and one starting with \r\n gives a leading empty one.
                        builder.AddContent(16, block);
                        builder.CloseElement();
                    }
                }

                builder.CloseElement();
                builder.CloseElement();
            }
        }

        protected override async Task OnParametersSetAsync()
        {
            // Awaiting lets Blazor render once before Language is resolved; Language is null on
            // that first pass, so the card appears only after this method completes.
            await Task.Delay(30);
            // Retrieve language setting from the local store if it's not supplied 
            if (string.IsNullOrWhiteSpace(Language) && _appState.Catalog.LocalStorage != null && _platformStorage != null)
            {
                // A language already chosen in app state takes precedence over the stored setting.
                if (_appState.HasSelectedLanguage())
                {
                    Language = _appState.SelectedLanguage;
                }
                else
                {
                    // Reads the stored language. The result counts only if it exists, has no
                    // out_err and has a non-empty out_value_str.
                    ScalarModel? langSetting = await _platformStorage.GetAsync(_appState.Catalog.LocalStorage.language);
                    if (langSetting != null && string.IsNullOrEmpty(langSetting.out_err) && !string.IsNullOrEmpty(langSetting.out_value_str))
                    {
                        Language = langSetting.out_value_str;
                    }
                    else
                    {
                        // On a failed read, shows an error box. Its text is the translated
                        // configured error text, or a fixed apology when there is no global state,
                        // followed by the storage error or a fixed fallback. The configured
                        // default language is used afterwards.
                        await _messageBoxService.ShowOkAsync(_appState?.T("Error") ?? "Error", _appState?.T(_globalState != null ? _globalState.ConfigGeneral.ErrorText : "We’re sorry, but an error occurred!") + " " + (langSetting != null ? langSetting.out_err : "Unknown: Eula"),
                           p11.UI.DialogPurpose.Error, verificationText: "Ok");
                        Language = _globalState.ConfigGeneral.DefaultLanguage;
                    }
                }
            }

            // Twelve codes have texts. Matching is case-sensitive, so 'de' matches no case and
            // falls to default.
            switch (Language)
            {
                case "EN":
                    Header = "Our Company Details";
                    Body = $"Company: Northwind Software\r\nAddress: Example Street 1, Sampletown, Serbia\r\nEmail: {_globalState.ConfigGeneral.ApplicationName.ToLower()}@northwind.example\r\nCompany Reg. No./VAT ID: 000000000\r\nResponsible: Jane Doe, Certified IT Engineer (Swiss HF)\r\n";
                    break;
                case "DE":
                    Header = $"Unsere Unternehmensdetails";
                    Body = $"Firma: Northwind Software\r\nAdresse: Example Street 1, Sampletown, Serbien\r\nE-Mail: {_globalState.ConfigGeneral.ApplicationName.ToLower()}@northwind.example\r\nFirmen-Reg.Nr./Umsatzsteuer-ID: 000000000\r\nVerantwortlich: Jane Doe, dipl. Techniker HF (eidg. anerkannt)\r\n";
                    break;
                case "AR":
                    Header = $"تفاصيل شركتنا";
                    Body = $"الشركة: Northwind Software\r\nالعنوان: Example Street 1, Sampletown, Serbia\r\nالبريد الإلكتروني: {_globalState.ConfigGeneral.ApplicationName.ToLower()}@northwind.example\r\nرقم السجل التجاري/رقم ضريبة القيمة المضافة: 000000000\r\nالمسؤول: Jane Doe، فني دبلوم عالي (معترف به اتحادياً)\r\n";
                    break;
                case "FR":
                    Header = $"Détails de Notre Entreprise";
                    Body = $"\r\nEntreprise : Northwind Software\r\nAdresse : Example Street 1, Sampletown, Serbie\r\nE-mail : {_globalState.ConfigGeneral.ApplicationName.ToLower()}@northwind.example\r\nN° d'entreprise/N° TVA : 000000000\r\nResponsable : Jane Doe, Ingénieur informaticien diplômé (HF suisse)\r\n";
                    break;
                case "IT":
                    Header = $"Dettagli della Nostra Azienda";
                    Body = $"\r\nAzienda: Northwind Software\r\nIndirizzo: Example Street 1, Sampletown, Serbia\r\nEmail: {_globalState.ConfigGeneral.ApplicationName.ToLower()}@northwind.example\r\nNumero di registrazione/Partita IVA: 000000000\r\nResponsabile: Jane Doe, Ingegnere informatico certificato (HF svizzero)\r\n";
                    break;
                case "ZH":
                    Header = $"我们的公司详情";
                    Body = $"\r\n公司:Northwind Software\r\n地址:Example Street 1, Sampletown, 塞尔维亚\r\n电子邮箱:{_globalState.ConfigGeneral.ApplicationName.ToLower()}@northwind.example\r\n公司注册号/增值税号:000000000\r\n负责人:Jane Doe,认证IT工程师(瑞士HF)\r\n";
                    break;
                case "HI":
                    Header = $"हमारी कंपनी का विवरण";
                    Body = $"\r\nकंपनी: Northwind Software\r\nपता: Example Street 1, Sampletown, सर्बिया\r\nईमेल: {_globalState.ConfigGeneral.ApplicationName.ToLower()}@northwind.example\r\nकंपनी पंजीकरण संख्या/वैट आईडी: 000000000\r\nजिम्मेदार: Jane Doe, प्रमाणित आईटी इंजीनियर (स्विस एचएफ)\r\n";
                    break;
                case "ES":
                    Header = $"Detalles de Nuestra Empresa";
                    Body = $"\r\nEmpresa: Northwind Software\r\nDirección: Example Street 1, Sampletown, Serbia\r\nCorreo electrónico: {_globalState.ConfigGeneral.ApplicationName.ToLower()}@northwind.example\r\nNúmero de registro/NIF: 000000000\r\nResponsable: Jane Doe, Ingeniero informático certificado (HF suizo)\r\n";
                    break;
                case "ID":
                    Header = $"Detail Perusahaan Kami";
                    Body = $"\r\nPerusahaan: Northwind Software\r\nAlamat: Example Street 1, Sampletown, Serbia\r\nEmail: {_globalState.ConfigGeneral.ApplicationName.ToLower()}@northwind.example\r\nNomor Registrasi Perusahaan/NPWP: 000000000\r\nPenanggung Jawab: Jane Doe, Insinyur IT Bersertifikat (HF Swiss)\r\n";
                    break;
                case "PT":
                    Header = $"Detalhes da Nossa Empresa";
                    Body = $"\r\nEmpresa: Northwind Software\r\nEndereço: Example Street 1, Sampletown, Sérvia\r\nE-mail: {_globalState.ConfigGeneral.ApplicationName.ToLower()}@northwind.example\r\nNúmero de Registro/NIF: 000000000\r\nResponsável: Jane Doe, Engenheiro de TI Certificado (HF suíço)\r\n";
                    break;
                case "SRC":
                    Header = $"Детаљи о нашој компанији";
                    Body = $"\r\nФирма: Northwind Software\r\nАдреса: Example Street 1, Sampletown, Србија\r\nИмејл: {_globalState.ConfigGeneral.ApplicationName.ToLower()}@northwind.example\r\nМатични број/ПИБ: 000000000\r\nОдговорно лице: Jane Doe, дипломирани техничар (швајцарски HF)\r\n";
                    break;
                case "SRL":
                    Header = $"Detalji o našoj kompanij";
                    Body = $"\r\nKompanija: Northwind Software\r\nAdresa: Example Street 1, Sampletown, Srbija\r\nEmail: {_globalState.ConfigGeneral.ApplicationName.ToLower()}@northwind.example\r\nMatični broj/PIB: 000000000\r\nOdgovoran: Jane Doe, Sertifikovani IT inženjer (Švajcarski HF)\r\n";
                    break;
                default:
                    break;
            }

            // Runs on every parameter set after the switch. \r\n comes first so a CRLF counts as
            // one break, and None keeps empty lines.
            BodyBlocks = Body.Split(["\r\n", "\r", "\n"], StringSplitOptions.None);
        }
    }
}
