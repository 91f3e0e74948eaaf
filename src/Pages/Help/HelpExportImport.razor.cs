/*
 * Shows the help text for the export and import screens: it works out a language code, picks the
 * matching built-in text and hands both to a shared Help component for display.
 * OnParametersSetAsync does the work. After a short delay it fills a blank Language from app
 * state, then from local storage, then from the configured default, and switches on that code to
 * set Body. BuildRenderTree only reads Body and Language, so each render shows whatever those two
 * hold at that moment. Body is the only state kept besides the Language parameter, which the
 * resolution step writes back into.
 */
using BlazorCore.Services;
using BlazorCore.Services.Platform;
using BlazorCore.Services.AppState;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.SqlClient;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using p11.UI.Services;

namespace galteVio.Shared.Pages.Help
{
    /// <summary>
    /// The route template has no parameter segment, so navigating here leaves Language unset and
    /// OnParametersSetAsync decides it; a parent that renders this component can pass Language
    /// directly and skip the lookup.
    /// </summary>
    [Route("/HelpExportImport")]
    public class HelpExportImport : ComponentBase
    {
        [Inject] protected IPlatformBase _platform { get; set; } = default!;
        /// <summary>
        /// Storage service that reads the saved language under the key taken from the app state
        /// catalog; its null check below also gates the whole lookup.
        /// </summary>
        [Inject] private IPlatformStorageBase _platformStorage { get; set; } = default!;
        /// <summary>
        /// Supplies ConfigGeneral, which is read for the default language and for the error text
        /// shown when the storage read fails.
        /// </summary>
        [Inject] private IGlobalStateBase _globalState { get; set; } = default!;
        /// <summary>
        /// Supplies the already selected language, the local-storage key catalog and the T
        /// translation used for the error message.
        /// </summary>
        [Inject] private IAppStateBase _appState { get; set; } = default!;
        /// <summary>
        /// Used only to report an error returned by the storage read.
        /// </summary>
        [Inject] private IMessageBoxService _messageBoxService { get; set; } = default!;

        /// <summary>
        /// Text handed to Help as DocumentBody. It starts empty and is replaced only when Language
        /// matches one of the cases, so otherwise it keeps its last value.
        /// </summary>
        private string Body = string.Empty;


        /// <summary>
        /// A non-blank value that arrives here is used as given, and no lookup happens. The lookup
        /// writes its result back into this property. Blazor keeps parameters a parent doesn't
        /// supply, so a later pass without Language finds it already filled and skips the lookup.
        /// </summary>
        [Parameter] public string? Language { get; set; }

        /// <summary>
        /// Emits no markup of its own; the whole page is the shared Help component with two
        /// parameters.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The sequence numbers 0 to 2 are constants, so Blazor's diff can match the same
            // frames between renders; computed or reordered numbers would defeat that matching.
            builder.OpenComponent<galteVio.Shared.Pages.Common.Help>(0);
            // Before OnParametersSetAsync has set Body, and whenever no case matches, Help
            // receives an empty string here.
            builder.AddComponentParameter(1, "DocumentBody", Body);
            // May still be null or blank on the first render, because resolution happens only
            // after the delay.
            builder.AddComponentParameter(2, "Language", Language);
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs on first load and each time parameters are set. Language resolution and text
        /// selection both happen here; the render tree only reads their result.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            // Awaiting an incomplete task here lets Blazor render once with the current Body,
            // empty on the first pass, and then render again when this method completes.
            await Task.Delay(30);

            //Language
            if (String.IsNullOrWhiteSpace(Language))
            {
                // Resolution runs only when both the key catalog and the storage service exist.
                // Otherwise Language stays blank, no case matches, and Body keeps its earlier
                // value.
                if (_appState.Catalog.LocalStorage != null && _platformStorage != null)
                {

                    // A language already chosen in app state wins over both storage and the
                    // default, so no storage read happens in that case.
                    if (_appState.HasSelectedLanguage())
                    {
                        // The ! only silences the nullable warning and adds no check, so this line
                        // relies on HasSelectedLanguage alone.
                        Language = _appState.SelectedLanguage!;
                    }
                    else
                    {
                        //read from localStorage
                        ScalarModel? languageDb = await _platformStorage.GetAsync(_appState.Catalog.LocalStorage.language);
                        // The stored value is used only when the read returned a result, out_err
                        // is empty and out_value_str is non-empty. For example, an empty out_err
                        // with out_value_str "FR" gives Language "FR" and selects the French text.
                        if (languageDb != null && String.IsNullOrEmpty(languageDb.out_err) && !string.IsNullOrEmpty(languageDb.out_value_str))
                        {
                            Language = languageDb.out_value_str;
                        }
                        else
                        {
                            // Only a result that carries an error text leads to a message. A null
                            // result, or an empty value without an error, falls straight through
                            // to the default silently.
                            if (languageDb != null && !string.IsNullOrEmpty(languageDb.out_err))
                            {
                                // Title and message both go through T, and the title falls back to
                                // the literal "Error" when T yields null. The message joins the
                                // translated error text, a space and the raw out_err. If T returns
                                // null there, string concatenation treats it as empty, so the
                                // message is just a space followed by out_err.
                                await _messageBoxService.ShowOkAsync(_appState?.T("Error") ?? "Error",
                                    _appState?.T(_globalState != null ? _globalState.ConfigGeneral.ErrorText : "We’re sorry, but an error occurred!") + " " + languageDb.out_err,
                                    default, "Ok", null, true);
                            }

                            // Reached both after a failed read and when no value was stored, and
                            // only once the awaited message box call has returned. The configured
                            // default is used as is, so it must equal one of the exact codes below
                            // for any text to appear.
                            Language = _globalState.ConfigGeneral.DefaultLanguage;     //default Language
                        }
                    }
                }

            }

            // Codes are compared exactly and case-sensitively, so "en" matches nothing. Any
            // unmatched code leaves Body as it was, which is empty on the first pass. All twelve
            // texts keep the same line layout: three numbered sections, the two image paths on
            // lines of their own, and a closing note with the manual link. An edit to one text
            // should be carried into the others. The link suffix is the resolved Language.
            switch (Language)
            {
                // Each case sets Body to the full text and appends the resolved Language to the
                // manual link. Here Language is "EN", so the link's file name ends in _EN.pdf.
                case "EN":
                    // The <b> tags are part of the string, so Help receives markup rather than
                    // plain text, with lines separated by \r\n and sections by an empty line.
                    Body =
"\r\n" +
"1. Export/Import (Data Management):\r\n" +
"- The menu option <b>Export/Import</b> allows access to saved data via the export function or the loading of existing data into the application via the import function.\r\n" +
"\r\n" +
"2. Export Function:\r\n" +
"- Data can be exported in three different formats: <b>CSV</b> (ideal for spreadsheets like Excel), <b>Json</b>, and <b>XML</b>.\r\n" +
"- The export is divided into individual application areas, including: To-Dos, Tasks, Sharing Users, Parameters, and the User Profile.\r\n" +
"_content/Shared/img/video_Export.gif\r\n" +
"\r\n" +
"3. Import Function:\r\n" +
"- Data is imported by pasting the formatted data into a <b>Textarea</b> on the Export/Import form.\r\n" +
"- The data must be structured line by line.\r\n" +
"- The correct formatting is: <b>To-Do Entry</b>, followed by a colon (':'), followed by the enumerated <b>Tasks</b>, separated by commas.\r\n" +
"- Example for formatting: 'Meeting: Room, Invitations, Reports'.\r\n" +
"_content/Shared/img/video_Import.gif\r\n" +
"\r\n" +
"Note\r\n" +
"A detailed description of the application can be found in our linked user manual\r\n" +
"https://manual.example/_doc/PROJECTAPPLICATIONNAME/PROJECTAPPLICATIONNAMEUserGuide_" + Language + ".pdf\r\n";
                    break;

                // Same layout as EN; only the prose and the example line differ, and the link's
                // file name ends in _DE.pdf.
                case "DE":
                    Body =
"\r\n" +
"1. Export/Import (Datenverwaltung):\r\n" +
"- Die Menüoption <b>Export/Import</b> ermöglicht den Zugriff auf gespeicherte Daten über die Export-Funktion oder das Laden bestehender Daten in die Anwendung über die Import-Funktion.\r\n" +
"\r\n" +
"2. Export-Funktion:\r\n" +
"- Daten können in drei verschiedenen Formaten exportiert werden: <b>CSV</b> (ideal für Tabellenkalkulationen wie Excel), <b>Json</b> und <b>XML</b>.\r\n" +
"- Der Export ist in einzelne Anwendungsbereiche unterteilt, darunter: To-Dos, Tasks, Sharing Users, Parameters und das User Profile.\r\n" +
"_content/Shared/img/video_Export.gif\r\n" +
"\r\n" +
"3. Import-Funktion:\r\n" +
"- Daten werden importiert, indem die formatierte Daten in ein <b>Textarea</b> auf dem Export/Import-Formular eingefügt werden.\r\n" +
"- Die Daten müssen zeilenweise strukturiert sein.\r\n" +
"- Das korrekte Format ist: <b>To-Do-Eintrag</b>, gefolgt von einem Doppelpunkt (':'), gefolgt von den aufgezählten <b>Tasks</b>, getrennt durch Kommas.\r\n" +
"- Beispiel für das Format: 'Meeting: Raum, Einladungen, Berichte'.\r\n" +
"_content/Shared/img/video_Import.gif\r\n" +
"\r\n" +
"Hinweis\r\n" +
"Eine detaillierte Beschreibung der Anwendung finden Sie in unserem verlinkten Benutzerhandbuch\r\n" +
"https://manual.example/_doc/PROJECTAPPLICATIONNAME/PROJECTAPPLICATIONNAMEUserGuide_" + Language + ".pdf\r\n";
                    break;

                // French prose puts a space before colons in headings and in the example line,
                // while the image path and link lines match EN apart from the _FR suffix.
                case "FR":
                    Body =
"\r\n" +
"1. Export/Import (Gestion des données) :\r\n" +
"- L'option de menu <b>Export/Import</b> permet d'accéder aux données enregistrées via la fonction d'export ou le chargement de données existantes dans l'application via la fonction d'import.\r\n" +
"\r\n" +
"2. Fonction Export :\r\n" +
"- Les données peuvent être exportées dans trois formats différents : <b>CSV</b> (idéal pour les tableurs comme Excel), <b>Json</b> et <b>XML</b>.\r\n" +
"- L'export est divisé en domaines d'application individuels, notamment : To-Dos, Tasks, Sharing Users, Parameters et le Profil utilisateur.\r\n" +
"_content/Shared/img/video_Export.gif\r\n" +
"\r\n" +
"3. Fonction Import :\r\n" +
"- Les données sont importées en collant les données formatées dans une <b>Textarea</b> sur le formulaire Export/Import.\r\n" +
"- Les données doivent être structurées ligne par ligne.\r\n" +
"- Le format correct est : <b>Entrée To-Do</b>, suivi d'un deux-points (':'), suivi des <b>Tasks</b> énumérés, séparés par des virgules.\r\n" +
"- Exemple de format : 'Réunion : Salle, Invitations, Rapports'.\r\n" +
"_content/Shared/img/video_Import.gif\r\n" +
"\r\n" +
"Note\r\n" +
"Une description détaillée de l'application se trouve dans notre manuel utilisateur lié\r\n" +
"https://manual.example/_doc/PROJECTAPPLICATIONNAME/PROJECTAPPLICATIONNAMEUserGuide_" + Language + ".pdf\r\n";
                    break;

                // Same sections and paths as EN; the link's file name ends in _IT.pdf.
                case "IT":
                    Body =
"\r\n" +
"1. Export/Import (Gestione dati):\r\n" +
"- L'opzione di menu <b>Export/Import</b> consente l'accesso ai dati salvati tramite la funzione di esportazione o il caricamento di dati esistenti nell'applicazione tramite la funzione di importazione.\r\n" +
"\r\n" +
"2. Funzione Export:\r\n" +
"- I dati possono essere esportati in tre diversi formati: <b>CSV</b> (ideale per fogli di calcolo come Excel), <b>Json</b> e <b>XML</b>.\r\n" +
"- L'esportazione è divisa in singole aree dell'applicazione, tra cui: To-Dos, Tasks, Sharing Users, Parameters e il Profilo utente.\r\n" +
"_content/Shared/img/video_Export.gif\r\n" +
"\r\n" +
"3. Funzione Import:\r\n" +
"- I dati vengono importati incollando i dati formattati in una <b>Textarea</b> sul modulo Export/Import.\r\n" +
"- I dati devono essere strutturati riga per riga.\r\n" +
"- Il formato corretto è: <b>Voce To-Do</b>, seguito da due punti (':'), seguito dai <b>Tasks</b> elencati, separati da virgole.\r\n" +
"- Esempio di formato: 'Riunione: Sala, Inviti, Rapporti'.\r\n" +
"_content/Shared/img/video_Import.gif\r\n" +
"\r\n" +
"Nota\r\n" +
"Una descrizione dettagliata dell'applicazione si trova nel nostro manuale utente collegato\r\n" +
"https://manual.example/_doc/PROJECTAPPLICATIONNAME/PROJECTAPPLICATIONNAMEUserGuide_" + Language + ".pdf\r\n";
                    break;

                // The Arabic prose runs right to left around left-to-right parts such as
                // <b>CSV</b>, the image paths and the link, which are identical to those in the
                // other texts.
                case "AR":
                    Body =
"\r\n" +
"1. تصدير/استيراد (إدارة البيانات):\r\n" +
"- خيار القائمة <b>تصدير/استيراد</b> يتيح الوصول إلى البيانات المحفوظة عبر وظيفة التصدير أو تحميل البيانات الموجودة في التطبيق عبر وظيفة الاستيراد.\r\n" +
"\r\n" +
"2. وظيفة التصدير:\r\n" +
"- يمكن تصدير البيانات بثلاث صيغ مختلفة: <b>CSV</b> (مثالية لجداول البيانات مثل Excel)، <b>Json</b>، و <b>XML</b>.\r\n" +
"- يتم تقسيم التصدير إلى مجالات التطبيق الفردية، بما في ذلك: المهام (To-Dos)، المهام الفرعية (Tasks)، مستخدمو المشاركة، المعلمات، وملف المستخدم الشخصي.\r\n" +
"_content/Shared/img/video_Export.gif\r\n" +
"\r\n" +
"3. وظيفة الاستيراد:\r\n" +
"- يتم استيراد البيانات بلصق البيانات المنسقة في <b>Textarea</b> على نموذج التصدير/الاستيراد.\r\n" +
"- يجب أن تكون البيانات مرتبة سطرًا بسطر.\r\n" +
"- الصيغة الصحيحة هي: <b>إدخال To-Do</b>، متبوعًا بنقطتين (':')، متبوعًا بالـ <b>Tasks</b> المُعددة، مفصولة بفواصل.\r\n" +
"- مثال على الصيغة: 'اجتماع: غرفة، دعوات، تقارير'.\r\n" +
"_content/Shared/img/video_Import.gif\r\n" +
"\r\n" +
"ملاحظة\r\n" +
"وصف مفصل للتطبيق موجود في دليل المستخدم المرتبط لدينا\r\n" +
"https://manual.example/_doc/PROJECTAPPLICATIONNAME/PROJECTAPPLICATIONNAMEUserGuide_" + Language + ".pdf\r\n";
                    break;

                // The prose uses full-width punctuation, but the example line keeps ASCII ':' and
                // ',' as in the import format it describes.
                case "ZH":
                    Body =
"\r\n" +
"1. 导出/导入（数据管理）：\r\n" +
"- 菜单选项 <b>导出/导入</b> 允许通过导出功能访问已保存数据，或通过导入功能将现有数据加载到应用程序中。\r\n" +
"\r\n" +
"2. 导出功能：\r\n" +
"- 数据可以三种不同格式导出：<b>CSV</b>（适合电子表格如 Excel）、<b>Json</b> 和 <b>XML</b>。\r\n" +
"- 导出分为单个应用程序区域，包括：待办事项 (To-Dos)、任务 (Tasks)、共享用户、参数和用户资料。\r\n" +
"_content/Shared/img/video_Export.gif\r\n" +
"\r\n" +
"3. 导入功能：\r\n" +
"- 通过将格式化数据粘贴到导出/导入表单上的 <b>Textarea</b> 中导入数据。\r\n" +
"- 数据必须逐行结构化。\r\n" +
"- 正确格式为：<b>To-Do 条目</b>，后跟冒号 (':')，后跟枚举的 <b>Tasks</b>，用逗号分隔。\r\n" +
"- 格式示例：'会议: 房间, 邀请, 报告'。\r\n" +
"_content/Shared/img/video_Import.gif\r\n" +
"\r\n" +
"注意\r\n" +
"应用的详细描述可在我们链接的用户手册中找到\r\n" +
"https://manual.example/_doc/PROJECTAPPLICATIONNAME/PROJECTAPPLICATIONNAMEUserGuide_" + Language + ".pdf\r\n";
                    break;

                // Same structure as EN with Hindi prose; the embedded <b>Textarea</b>, the image
                // paths and the link with suffix _HI stay in Latin letters.
                case "HI":
                    Body =
"\r\n" +
"1. निर्यात/आयात (डेटा प्रबंधन):\r\n" +
"- मेनू विकल्प <b>निर्यात/आयात</b> निर्यात फ़ंक्शन के माध्यम से सहेजे गए डेटा तक पहुंच की अनुमति देता है या आयात फ़ंक्शन के माध्यम से मौजूदा डेटा को एप्लिकेशन में लोड करता है।\r\n" +
"\r\n" +
"2. निर्यात फ़ंक्शन:\r\n" +
"- डेटा तीन अलग-अलग प्रारूपों में निर्यात किया जा सकता है: <b>CSV</b> (एक्सेल जैसे स्प्रेडशीट के लिए आदर्श), <b>Json</b>, और <b>XML</b>।\r\n" +
"- निर्यात व्यक्तिगत एप्लिकेशन क्षेत्रों में विभाजित है, जिसमें शामिल हैं: टू-डूज़, टास्क्स, शेयरिंग यूज़र्स, पैरामीटर्स, और यूज़र प्रोफ़ाइल।\r\n" +
"_content/Shared/img/video_Export.gif\r\n" +
"\r\n" +
"3. आयात फ़ंक्शन:\r\n" +
"- डेटा को निर्यात/आयात फॉर्म पर <b>Textarea</b> में फॉर्मेटेड डेटा पेस्ट करके आयात किया जाता है।\r\n" +
"- डेटा को लाइन दर लाइन संरचित होना चाहिए।\r\n" +
"- सही फॉर्मेट है: <b>To-Do एंट्री</b>, उसके बाद कोलन (':'), उसके बाद गिनाए गए <b>Tasks</b>, अल्पविराम से अलग।\r\n" +
"- फॉर्मेट का उदाहरण: 'मीटिंग: कमरा, निमंत्रण, रिपोर्ट'।\r\n" +
"_content/Shared/img/video_Import.gif\r\n" +
"\r\n" +
"नोट\r\n" +
"एप्लिकेशन का विस्तृत विवरण हमारे लिंक किए गए यूज़र मैनुअल में मिल सकता है\r\n" +
"https://manual.example/_doc/PROJECTAPPLICATIONNAME/PROJECTAPPLICATIONNAMEUserGuide_" + Language + ".pdf\r\n";
                    break;

                // Same layout as EN; the link's file name ends in _ES.pdf.
                case "ES":
                    Body =
"\r\n" +
"1. Exportar/Importar (Gestión de datos):\r\n" +
"- La opción de menú <b>Exportar/Importar</b> permite acceder a los datos guardados mediante la función de exportación o cargar datos existentes en la aplicación mediante la función de importación.\r\n" +
"\r\n" +
"2. Función de Exportación:\r\n" +
"- Los datos se pueden exportar en tres formatos diferentes: <b>CSV</b> (ideal para hojas de cálculo como Excel), <b>Json</b> y <b>XML</b>.\r\n" +
"- La exportación está dividida en áreas individuales de la aplicación, incluyendo: To-Dos, Tasks, Sharing Users, Parameters y el Perfil de usuario.\r\n" +
"_content/Shared/img/video_Export.gif\r\n" +
"\r\n" +
"3. Función de Importación:\r\n" +
"- Los datos se importan pegando los datos formateados en un <b>Textarea</b> en el formulario Exportar/Importar.\r\n" +
"- Los datos deben estar estructurados línea por línea.\r\n" +
"- El formato correcto es: <b>Entrada To-Do</b>, seguido de dos puntos (':'), seguido de los <b>Tasks</b> enumerados, separados por comas.\r\n" +
"- Ejemplo de formato: 'Reunión: Sala, Invitaciones, Informes'.\r\n" +
"_content/Shared/img/video_Import.gif\r\n" +
"\r\n" +
"Nota\r\n" +
"Una descripción detallada de la aplicación se encuentra en nuestro manual de usuario vinculado\r\n" +
"https://manual.example/_doc/PROJECTAPPLICATIONNAME/PROJECTAPPLICATIONNAMEUserGuide_" + Language + ".pdf\r\n";
                    break;

                // Same layout as EN; the link's file name ends in _ID.pdf.
                case "ID":
                    Body =
"\r\n" +
"1. Ekspor/Impor (Manajemen Data):\r\n" +
"- Opsi menu <b>Ekspor/Impor</b> memungkinkan akses ke data yang disimpan melalui fungsi ekspor atau memuat data yang ada ke dalam aplikasi melalui fungsi impor.\r\n" +
"\r\n" +
"2. Fungsi Ekspor:\r\n" +
"- Data dapat diekspor dalam tiga format berbeda: <b>CSV</b> (ideal untuk spreadsheet seperti Excel), <b>Json</b>, dan <b>XML</b>.\r\n" +
"- Ekspor dibagi menjadi area aplikasi individu, termasuk: To-Dos, Tasks, Sharing Users, Parameters, dan Profil Pengguna.\r\n" +
"_content/Shared/img/video_Export.gif\r\n" +
"\r\n" +
"3. Fungsi Impor:\r\n" +
"- Data diimpor dengan menempelkan data yang diformat ke dalam <b>Textarea</b> pada formulir Ekspor/Impor.\r\n" +
"- Data harus terstruktur baris demi baris.\r\n" +
"- Format yang benar adalah: <b>Entri To-Do</b>, diikuti titik dua (':'), diikuti <b>Tasks</b> yang dienumerasi, dipisahkan koma.\r\n" +
"- Contoh format: 'Pertemuan: Ruangan, Undangan, Laporan'.\r\n" +
"_content/Shared/img/video_Import.gif\r\n" +
"\r\n" +
"Catatan\r\n" +
"Deskripsi rinci aplikasi dapat ditemukan di manual pengguna yang tertaut kami\r\n" +
"https://manual.example/_doc/PROJECTAPPLICATIONNAME/PROJECTAPPLICATIONNAMEUserGuide_" + Language + ".pdf\r\n";
                    break;

                // Same layout as EN; the link's file name ends in _PT.pdf.
                case "PT":
                    Body =
"\r\n" +
"1. Exportar/Importar (Gerenciamento de dados):\r\n" +
"- A opção de menu <b>Exportar/Importar</b> permite acessar os dados salvos pela função de exportação ou carregar dados existentes no aplicativo pela função de importação.\r\n" +
"\r\n" +
"2. Função de Exportação:\r\n" +
"- Os dados podem ser exportados em três formatos diferentes: <b>CSV</b> (ideal para planilhas como Excel), <b>Json</b> e <b>XML</b>.\r\n" +
"- A exportação é dividida em áreas individuais do aplicativo, incluindo: To-Dos, Tasks, Usuários de Compartilhamento, Parâmetros e o Perfil do usuário.\r\n" +
"_content/Shared/img/video_Export.gif\r\n" +
"\r\n" +
"3. Função de Importação:\r\n" +
"- Os dados são importados colando os dados formatados em uma <b>Textarea</b> no formulário Exportar/Importar.\r\n" +
"- Os dados devem ser estruturados linha por linha.\r\n" +
"- O formato correto é: <b>Entrada To-Do</b>, seguido de dois pontos (':'), seguido das <b>Tasks</b> enumeradas, separadas por vírgulas.\r\n" +
"- Exemplo de formato: 'Reunião: Sala, Convites, Relatórios'.\r\n" +
"_content/Shared/img/video_Import.gif\r\n" +
"\r\n" +
"Nota\r\n" +
"Uma descrição detalhada do aplicativo está disponível em nosso manual do usuário vinculado\r\n" +
"https://manual.example/_doc/PROJECTAPPLICATIONNAME/PROJECTAPPLICATIONNAMEUserGuide_" + Language + ".pdf\r\n";
                    break;

                // Text in Latin letters; the case label and link suffix are the three-letter code
                // SRL, so the file name ends in _SRL.pdf.
                case "SRL":
                    Body =
"\r\n" +
"1. Izvoz/Uvoz (Upravljanje podacima):\r\n" +
"- Opcija menija <b>Izvoz/Uvoz</b> omogućava pristup sačuvanim podacima preko funkcije izvoza ili učitavanje postojećih podataka u aplikaciju preko funkcije uvoza.\r\n" +
"\r\n" +
"2. Funkcija izvoza:\r\n" +
"- Podaci se mogu izvesti u tri različita formata: <b>CSV</b> (idealno za tabelarne programe kao Excel), <b>Json</b> i <b>XML</b>.\r\n" +
"- Izvoz je podeljen na pojedinačne oblasti aplikacije, uključujući: To-Dos, Tasks, Sharing Users, Parameters i Korisnički profil.\r\n" +
"_content/Shared/img/video_Export.gif\r\n" +
"\r\n" +
"3. Funkcija uvoza:\r\n" +
"- Podaci se uvoze lepljenjem formatiranih podataka u <b>Textarea</b> na obrascu Izvoz/Uvoz.\r\n" +
"- Podaci moraju biti strukturisani red po red.\r\n" +
"- Ispravan format je: <b>Unos To-Do</b>, praćen dvotačkom (':'), praćen nabrojanim <b>Tasks</b>, odvojenim zarezima.\r\n" +
"- Primer formata: 'Sastanak: Soba, Pozivnice, Izveštaji'.\r\n" +
"_content/Shared/img/video_Import.gif\r\n" +
"\r\n" +
"Napomena\r\n" +
"Detaljan opis aplikacije nalazi se u našem povezanom korisničkom priručniku\r\n" +
"https://manual.example/_doc/PROJECTAPPLICATIONNAME/PROJECTAPPLICATIONNAMEUserGuide_" + Language + ".pdf\r\n";
                    break;

                // Same text as the SRL case written in Cyrillic letters. The English terms, image
                // paths and link stay in Latin letters, and the suffix becomes _SRC.
                case "SRC":
                    Body =
"\r\n" +
"1. Извоз/Увоз (Управљање подацима):\r\n" +
"- Опција менија <b>Извоз/Увоз</b> омогућава приступ сачуваним подацима преко функције извоза или учитавање постојећих података у апликацију преко функције увоза.\r\n" +
"\r\n" +
"2. Функција извоза:\r\n" +
"- Подаци се могу извести у три различита формата: <b>CSV</b> (идеално за табеларне програме као Excel), <b>Json</b> и <b>XML</b>.\r\n" +
"- Извоз је подељен на појединачне области апликације, укључујући: To-Dos, Tasks, Sharing Users, Parameters и Кориснички профил.\r\n" +
"_content/Shared/img/video_Export.gif\r\n" +
"\r\n" +
"3. Функција увоза:\r\n" +
"- Подаци се увозе лепљењем форматираних података у <b>Textarea</b> на обрасцу Извоз/Увоз.\r\n" +
"- Подаци морају бити структурисани ред по ред.\r\n" +
"- Исправан формат је: <b>Унос To-Do</b>, праћен двотачком (':'), праћен набројаним <b>Tasks</b>, одвојеним зарезима.\r\n" +
"- Пример формата: 'Састанак: Соба, Позивнице, Извештаји'.\r\n" +
"_content/Shared/img/video_Import.gif\r\n" +
"\r\n" +
"Напомена\r\n" +
"Детаљан опис апликације налази се у нашем повезаном корисничком приручнику\r\n" +
"https://manual.example/_doc/PROJECTAPPLICATIONNAME/PROJECTAPPLICATIONNAMEUserGuide_" + Language + ".pdf\r\n";
                    // After the switch the method returns, and Blazor renders again, passing the
                    // new Body and Language to Help.
                    break;
            }
        }
    }
}
