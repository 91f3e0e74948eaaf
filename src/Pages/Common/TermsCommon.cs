/*
 * Shows a terms-and-conditions text in one of several languages by passing a header string and a
 * body string to a TextToHtml child component. Each time parameters are set, OnParametersSetAsync
 * first settles on a language code if none is held yet. It tries the app state's selected
 * language, then a value read from platform storage, and finally the configured default, showing
 * an error box if the storage read reports an error. A switch on that code then fills Header and
 * Body from hard-coded verbatim strings. BuildRenderTree forwards those two fields, along with
 * IsHeaderHidden, to TextToHtml on every render.
 */
using System;
using System.Threading.Tasks;
using BlazorCore.Services.Platform;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.AppState;
using BlazorCore.Services.SqlClient;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using p11.UI;
using p11.UI.Services;

namespace galteVio.Shared.Pages.Common
{
    /// <summary>
    /// Renders its markup in code rather than in a .razor file. All of its state is the three
    /// fields and the one property that BuildRenderTree reads, and OnParametersSetAsync is the only
    /// place they change.
    /// </summary>
    public class TermsCommon : ComponentBase
    {
        /// <summary>
        /// Supplied by the parent and forwarded unchanged to TextToHtml; this component never reads
        /// it itself. It defaults to false, so the header is shown unless the parent sets it to
        /// true.
        /// </summary>
        [Parameter] public bool IsHeaderHidden { get; set; } = false;
        [Inject] protected IPlatformBase _platform { get; set; } = default!;
        /// <summary>
        /// Used only when the app state has no selected language; the stored value under the
        /// catalog's language key is read through it. The lookup is skipped entirely when this is
        /// null.
        /// </summary>
        [Inject] private IPlatformStorageBase _platformStorage { get; set; } = default!;
        /// <summary>
        /// Supplies ConfigGeneral.DefaultLanguage, the last fallback for Language, and
        /// ConfigGeneral.ErrorText, the key translated for the storage-error message.
        /// </summary>
        [Inject] private IGlobalStateBase _globalState { get; set; } = default!;
        /// <summary>
        /// Consulted first for an already selected language, and used to translate the error box
        /// title and message through T. Its Catalog.LocalStorage must be non-null for the language
        /// lookup to run at all.
        /// </summary>
        [Inject] private IAppStateBase _appState { get; set; } = default!;
        /// <summary>
        /// Shows the modal error that is raised only when the platform storage read comes back with
        /// a non-empty out_err.
        /// </summary>
        [Inject] private IMessageBoxService _messageBoxService { get; set; } = default!;

        /// <summary>
        /// Not a [Parameter], so the framework never assigns it from markup. It starts as null and
        /// keeps its value across later parameter sets, so the lookup in OnParametersSetAsync runs
        /// only while it is null, empty or whitespace. It must match one of the switch labels
        /// exactly, in upper case, for any text to appear.
        /// </summary>
        public string Language { get; set; } = default!; 
        /// <summary>
        /// Starts empty, so the first render, and any render after an unmatched language code,
        /// passes an empty header to TextToHtml.
        /// </summary>
        private string Header = string.Empty;
        /// <summary>
        /// Holds one of the verbatim bodies from the switch. Each body begins with a line break,
        /// because the literal opens right after the @" on the assignment line, and ends with a
        /// line break before the closing quote.
        /// </summary>
        private string Body = string.Empty;
        private string[] BodyBlocks { get; set; } = default!;

        /// <summary>
        /// Emits a single TextToHtml component with three parameters and no wrapping element. The
        /// sequence numbers 0 to 3 are fixed literals, which lets the renderer diff successive
        /// renders by position, so they should stay constant if parameters are added or reordered.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The generic OpenComponent needs TextToHtml to be a component type. The parameters
            // below are matched to it by name, so the strings "Header", "Body" and
            // "IsHeaderHidden" must equal its property names exactly.
            builder.OpenComponent<TextToHtml>(0);
            builder.AddComponentParameter(1, "Header", Header);
            // The body text is passed raw. How its numbered section lines, leading "- " bullets
            // and *as is* style asterisk pairs turn into markup is decided entirely inside
            // TextToHtml.
            builder.AddComponentParameter(2, "Body", Body);
            builder.AddComponentParameter(3, "IsHeaderHidden", IsHeaderHidden);
            // Closes the component frame opened at sequence 0; every OpenComponent needs a
            // matching CloseComponent or the render tree is malformed.
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs after every parameter set. Because it awaits, Blazor renders once with the current
        /// Header and Body before this task finishes, and renders again when it completes. On the
        /// first visit the early render shows empty strings and the second render shows the chosen
        /// text. Later parameter sets skip the lookup once Language is set, but they still rerun
        /// the switch and the delay.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            // Yields for 30 milliseconds before any state is read. This makes the method always
            // complete asynchronously, so the intermediate render described above happens on every
            // parameter set, even when Language is already known.
            await Task.Delay(TimeSpan.FromMilliseconds(30));
            // The lookup runs only when no language is held and both the storage key catalog and
            // the storage service exist. If either is null, Language stays as it is, and when that
            // is blank the switch below matches no label, leaving Header and Body unchanged.
            if(string.IsNullOrWhiteSpace(Language) && _appState.Catalog.LocalStorage != null && _platformStorage != null)
            { 
                // An in-memory selection in the app state takes priority over the stored value, so
                // storage is read only when nothing has been chosen in this session.
                if (_appState.HasSelectedLanguage())
                {
                    // Copies the selection as is. If it is not one of the switch labels, for
                    // example a lower-case "en", no text is set.
                    Language = _appState.SelectedLanguage;
                }
                else
                { 
                    // Reads the value stored under the key that the catalog names for language.
                    // The result exposes an error string and a string value; a null result is
                    // handled below and leads to the default language.
                    var slSelectedLanguage = await _platformStorage.GetAsync(_appState.Catalog.LocalStorage.language);
                    // Accepts the stored value only when all three hold: a result came back, its
                    // error text is null or empty, and its value is non-empty. For example, a
                    // result with out_err empty and out_value_str "DE" selects the German text.
                    if (slSelectedLanguage != null && string.IsNullOrEmpty(slSelectedLanguage.out_err) && !string.IsNullOrEmpty(slSelectedLanguage.out_value_str))
                    {
                        // A whitespace-only stored value passes the IsNullOrEmpty check and is
                        // used as is. The switch then matches nothing, while the blank Language
                        // means the lookup will run again on the next parameter set.
                        Language = slSelectedLanguage.out_value_str;
                    }
                    else
                    {
                        // The error box is shown only when the read reported an error. A null
                        // result, or a successful read with an empty value, falls back to the
                        // default language silently.
                        if (slSelectedLanguage != null && !string.IsNullOrEmpty(slSelectedLanguage.out_err))
                        {
                            // Awaited, so the default language is assigned only after the call
                            // returns. The title falls back to the literal "Error" when the app
                            // state or its translation is null. The message is the translated
                            // configured error text (or the built-in sentence when the global
                            // state is null), then a space, then the raw storage error. A null
                            // translation adds nothing to the concatenation, so the message can be
                            // just a space and the error.
                            await _messageBoxService.ShowOkAsync(
                                title: _appState?.T("Error") ?? "Error",
                                message: _appState?.T(_globalState != null ? _globalState.ConfigGeneral.ErrorText : "We’re sorry, but an error occurred!") + " " + slSelectedLanguage.out_err
                            );
                        }
                        // Reached after a storage error, a null result or an empty stored value.
                        // Whatever the configuration holds is used as is, so a default that
                        // matches no switch label leaves the text empty.
                        Language = _globalState.ConfigGeneral.DefaultLanguage; 
                    }
                }
            
            }
            // String switch cases compare ordinally and are case-sensitive, and there is no
            // default branch. A null or unknown code therefore leaves Header and Body as they
            // were, which is empty strings on the first pass or the previous language's text if
            // Language were ever changed to an unknown code later.
            switch (Language)
            {
                // English text. Each case assigns both Header and Body in a single statement line,
                // so adding a language means adding a label, a header string and a verbatim body
                // in the same shape, followed by break.
                case "EN":
                    // Inside the verbatim literal, line breaks and indentation are kept exactly as
                    // typed. That is why the body lines start at column zero rather than following
                    // the code's indentation.
                    Header = "Usage Terms & Conditions"; Body = @"
1. General Provisions
- These Terms of Use govern the use of the applications and services provided by Brightfield Software. By using the application, users agree to these terms.

2. Use of the Application
- The application is provided *as is* without any express or implied warranties.
- Users are responsible for the security and confidentiality of their access credentials.
- The application stores technically necessary data such as user preferences and authentication information.
- Users are solely responsible for content or personal data they enter into the application. Brightfield Software does not process or monitor such content.
- The processing of personal data is governed exclusively by our separate Privacy Policy, which forms an integral part of these Terms of Use.

3. Limitation of Liability
- Brightfield Software shall only be liable for damages caused by intent or gross negligence, as well as for damages resulting from injury to life, body, or health, to the extent required by law.
- No liability is assumed – to the extent permitted by law – for indirect damages, data loss, loss of use, or lost profits.
- The user acknowledges that the use of the application is at their own responsibility.

4. Intellectual Property
- All rights (including software, source code, designs, trademarks, logos, and content) remain the property of Brightfield Software.
- Users receive a limited, non-exclusive, non-transferable license to use the application for its intended purpose.
- Any reproduction, modification, publication, or distribution without prior written consent is prohibited.

5. Termination of Services
- Users may delete their accounts as well as local and cloud data at any time themselves.
- Brightfield Software reserves the right to modify, suspend, or terminate the service at any time, to the extent permitted by law.
- Termination may occur in particular in cases of: misuse of the application, violation of these Terms of Use, necessity due to legal requirements

6. Changes to the Terms
- Brightfield Software may update these Terms of Use at any time.
- Users will be informed of changes in a timely manner.
- Continued use of the application after the changes take effect constitutes acceptance of the updated terms.

7. Applicable Law and Jurisdiction
- These Terms of Use are governed by the laws of the Republic of Serbia.
- For all disputes, the competent court in Belgrade, Serbia, shall have exclusive jurisdiction.

8. Severability Clause
- If any provision of these Terms of Use is or becomes invalid, the validity of the remaining provisions shall remain unaffected. In place of the invalid provision, a legally compliant provision shall apply that most closely approximates the economic purpose.
"
                ;
                    // This break sits on its own line, while the later cases put "; break;" after
                    // the literal; both forms end the case the same way.
                    break;
                // German text.
                case "DE":
                    // Unlike the other bodies, this one opens with a title line that repeats the
                    // Header string before section 1, so that title appears inside the body as
                    // well.
                    Header = "Allgemeine Geschäftsbedingungen"; Body = @"
Allgemeine Geschäftsbedingungen

1. Allgemeine Bestimmungen
- Diese Nutzungsbedingungen regeln die Nutzung der von Brightfield Software bereitgestellten Anwendungen und Dienstleistungen. Durch die Nutzung der Anwendung erklären sich Nutzer mit diesen Bedingungen einverstanden.

2. Nutzung der Anwendung
- Die Anwendung wird *wie gesehen* (*as is*) ohne ausdrückliche oder stillschweigende Garantien bereitgestellt.
- Nutzer sind für die Sicherheit und Vertraulichkeit ihrer Zugangsdaten verantwortlich.
- Die Anwendung speichert technisch notwendige Daten wie Nutzerpräferenzen und Authentifizierungsinformationen.
- Nutzer sind allein verantwortlich für Inhalte oder personenbezogene Daten, die sie in die Anwendung eingeben. Brightfield Software verarbeitet oder überwacht solche Inhalte nicht.
- Die Verarbeitung personenbezogener Daten richtet sich ausschließlich nach unserer separaten Datenschutzerklärung, die Bestandteil dieser Nutzungsbedingungen ist.

3. Haftungsbeschränkung
- Brightfield Software haftet nur für Schäden, die durch Vorsatz oder grobe Fahrlässigkeit verursacht werden, sowie für Schäden aus Verletzung von Leben, Körper oder Gesundheit, soweit gesetzlich verpflichtend.
- Für indirekte Schäden, Datenverlust, Nutzungsausfall oder entgangenen Gewinn wird – soweit gesetzlich zulässig – keine Haftung übernommen.
- Der Nutzer erkennt an, dass die Nutzung der Anwendung in eigener Verantwortung erfolgt.

4. Geistiges Eigentum
- Alle Rechte (einschließlich Software, Quellcode, Designs, Marken, Logos und Inhalte) verbleiben im Eigentum von Brightfield Software.
- Nutzer erhalten eine eingeschränkte, nicht exklusive, nicht übertragbare Lizenz zur Nutzung der Anwendung im Rahmen ihres vorgesehenen Zwecks.
- Jede Vervielfältigung, Bearbeitung, Veröffentlichung oder Weitergabe ohne vorherige schriftliche Zustimmung ist untersagt.

5. Beendigung der Dienstleistungen
- Nutzer können ihre Konten sowie lokale und Cloud-Daten jederzeit selbst löschen.
- Brightfield Software behält sich das Recht vor, den Dienst jederzeit zu ändern, auszusetzen oder zu beenden, soweit gesetzlich zulässig.
- Eine Beendigung kann insbesondere erfolgen bei: missbrauch der Anwendung, verstoß gegen diese Nutzungsbedingungen, erforderlichkeit aufgrund gesetzlicher Vorgaben

6. Änderungen der Bedingungen
- Brightfield Software kann diese Nutzungsbedingungen jederzeit aktualisieren.
- Nutzer werden rechtzeitig über Änderungen informiert.
- Die fortgesetzte Nutzung der Anwendung nach Inkrafttreten der Änderungen gilt als Zustimmung zu den aktualisierten Bedingungen.

7. Anwendbares Recht und Gerichtsstand
- Diese Nutzungsbedingungen unterliegen dem Recht der Republik Serbien.
- Für alle Streitigkeiten ist ausschließlich das sachlich zuständige Gericht in Belgrad, Serbien, zuständig.

8. Salvatorische Klausel
- Sollte eine Bestimmung dieser Nutzungsbedingungen unwirksam sein oder werden, bleibt die Wirksamkeit der übrigen Bestimmungen unberührt. Anstelle der unwirksamen Regelung gilt eine rechtskonforme Regel, die dem wirtschaftlichen Zweck am nächsten kommt.
"
                ; break;
                // French text.
                case "FR":
                    // The apostrophes inside the French strings need no escaping: in a verbatim
                    // literal only a doubled double quote is special, and the body contains none.
                    Header = "Conditions Générales d'Utilisation"; Body = @"
1. Dispositions générales
- Les présentes Conditions d'Utilisation régissent l'utilisation des applications et services fournis par Brightfield Software. En utilisant l'application, les utilisateurs acceptent ces conditions.

2. Utilisation de l'application
- L'application est fournie *telle quelle* (*as is*) sans garanties expresses ou implicites.
- Les utilisateurs sont responsables de la sécurité et de la confidentialité de leurs données d'accès.
- L'application stocke des données techniquement nécessaires telles que les préférences utilisateur et les informations d'authentification.
- Les utilisateurs sont seuls responsables des contenus ou données personnelles qu'ils saisissent dans l'application. Brightfield Software ne traite ni ne surveille ces contenus.
- Le traitement des données personnelles est régi exclusivement par notre Politique de confidentialité séparée, qui fait partie intégrante des présentes Conditions d'Utilisation.

3. Limitation de responsabilité
- Brightfield Software n'est responsable que des dommages causés par intention ou négligence grave, ainsi que des dommages résultant d'une atteinte à la vie, à l'intégrité physique ou à la santé, dans la mesure requise par la loi.
- Aucune responsabilité n'est assumée – dans la mesure permise par la loi – pour les dommages indirects, la perte de données, l'indisponibilité ou le manque à gagner.
- L'utilisateur reconnaît que l'utilisation de l'application se fait à ses propres risques.

4. Propriété intellectuelle
- Tous les droits (y compris logiciels, code source, designs, marques, logos et contenus) restent la propriété de Brightfield Software.
- Les utilisateurs reçoivent une licence limitée, non exclusive et non transférable pour utiliser l'application dans le cadre de son objectif prévu.
- Toute reproduction, modification, publication ou diffusion sans autorisation écrite préalable est interdite.

5. Résiliation des services
- Les utilisateurs peuvent supprimer leurs comptes ainsi que les données locales et cloud à tout moment eux-mêmes.
- Brightfield Software se réserve le droit de modifier, suspendre ou résilier le service à tout moment, dans la mesure permise par la loi.
- Une résiliation peut notamment intervenir en cas de : utilisation abusive de l'application, violation des présentes Conditions d'Utilisation, nécessité due à des exigences légales

6. Modifications des conditions
- Brightfield Software peut mettre à jour les présentes Conditions d'Utilisation à tout moment.
- Les utilisateurs seront informés des modifications en temps utile.
- L'utilisation continue de l'application après l'entrée en vigueur des modifications vaut acceptation des conditions mises à jour.

7. Droit applicable et juridiction compétente
- Les présentes Conditions d'Utilisation sont soumises au droit de la République de Serbie.
- Pour tous les litiges, le tribunal compétent de Belgrade, Serbie, a compétence exclusive.

8. Clause de sauvegarde
- Si une disposition des présentes Conditions d'Utilisation est ou devient invalide, la validité des autres dispositions n'en est pas affectée. À la place de la disposition invalide s'applique une disposition conforme à la loi qui se rapproche le plus de l'objectif économique visé.
"
                ; break;
                // Italian text.
                case "IT":
                    // Like the other non-English bodies, the "as is" phrase appears both
                    // translated and in English, each wrapped in asterisk pairs that reach
                    // TextToHtml unchanged.
                    Header = "Termini e Condizioni d'Uso"; Body = @"
1. Disposizioni generali
- Le presenti Condizioni d'Uso regolano l'utilizzo delle applicazioni e dei servizi forniti da Brightfield Software. Utilizzando l'applicazione, gli utenti accettano queste condizioni.

2. Utilizzo dell'applicazione
- L'applicazione viene fornita *così com'è* (*as is*) senza garanzie espresse o implicite.
- Gli utenti sono responsabili della sicurezza e della riservatezza delle proprie credenziali di accesso.
- L'applicazione memorizza dati tecnicamente necessari come preferenze utente e informazioni di autenticazione.
- Gli utenti sono gli unici responsabili dei contenuti o dei dati personali che inseriscono nell'applicazione. Brightfield Software non elabora né monitora tali contenuti.
- Il trattamento dei dati personali è regolato esclusivamente dalla nostra Informativa sulla privacy separata, che costituisce parte integrante delle presenti Condizioni d'Uso.

3. Limitazione di responsabilità
- Brightfield Software risponde solo dei danni causati da dolo o colpa grave, nonché dei danni derivanti da lesioni alla vita, all'integrità fisica o alla salute, nella misura richiesta dalla legge.
- Non si assume alcuna responsabilità – nella misura consentita dalla legge – per danni indiretti, perdita di dati, interruzione d'uso o mancato guadagno.
- L'utente riconosce che l'utilizzo dell'applicazione avviene a proprio rischio.

4. Proprietà intellettuale
- Tutti i diritti (inclusi software, codice sorgente, design, marchi, loghi e contenuti) restano di proprietà di Brightfield Software.
- Gli utenti ricevono una licenza limitata, non esclusiva e non trasferibile per utilizzare l'applicazione nell'ambito del suo scopo previsto.
- Qualsiasi riproduzione, modifica, pubblicazione o diffusione senza previo consenso scritto è vietata.

5. Cessazione dei servizi
- Gli utenti possono eliminare i propri account nonché i dati locali e cloud in qualsiasi momento da soli.
- Brightfield Software si riserva il diritto di modificare, sospendere o interrompere il servizio in qualsiasi momento, nella misura consentita dalla legge.
- La cessazione può avvenire in particolare in caso di: abuso dell'applicazione, violazione delle presenti Condizioni d'Uso, necessità dovuta a prescrizioni legali

6. Modifiche delle condizioni
- Brightfield Software può aggiornare le presenti Condizioni d'Uso in qualsiasi momento.
- Gli utenti verranno informati tempestivamente delle modifiche.
- L'uso continuato dell'applicazione dopo l'entrata in vigore delle modifiche vale come accettazione delle condizioni aggiornate.

7. Legge applicabile e foro competente
- Le presenti Condizioni d'Uso sono soggette al diritto della Repubblica di Serbia.
- Per tutte le controversie è competente in via esclusiva il tribunale materialmente competente di Belgrado, Serbia.

8. Clausola salvatoria
- Qualora una disposizione delle presenti Condizioni d'Uso sia o diventi invalida, la validità delle restanti disposizioni rimane impregiudicata. Al posto della disposizione invalida si applica una disposizione conforme alla legge che si avvicina maggiormente allo scopo economico perseguito.
"
                ; break;
                // Arabic text. Mixed-direction display of the Arabic body with embedded Latin
                // words depends on TextToHtml and the page, since this code adds no direction
                // information.
                case "AR":
                    // The section numbers and "- " prefixes are ASCII characters in the same
                    // layout as the other languages, so any line-based handling in TextToHtml sees
                    // the same structure.
                    Header = "شروط وأحكام الاستخدام"; Body = @"
1. الأحكام العامة
- تنظم شروط الاستخدام هذه استخدام التطبيقات والخدمات التي يقدمها Brightfield Software. باستخدام التطبيق، يوافق المستخدمون على هذه الشروط.

2. استخدام التطبيق
- يتم توفير التطبيق *كما هو* (*as is*) دون ضمانات صريحة أو ضمنية.
- يتحمل المستخدمون مسؤولية أمان وسرية بيانات الوصول الخاصة بهم.
- يخزن التطبيق بيانات ضرورية تقنيًا مثل تفضيلات المستخدم ومعلومات المصادقة.
- يتحمل المستخدمون وحدهم مسؤولية المحتويات أو البيانات الشخصية التي يدخلونها في التطبيق. لا يعالج Brightfield Software أو يراقب مثل هذه المحتويات.
- يخضع معالجة البيانات الشخصية حصريًا لسياسة الخصوصية المنفصلة لدينا، والتي تشكل جزءًا لا يتجزأ من شروط الاستخدام هذه.

3. تحديد المسؤولية
- لا يتحمل Brightfield Software المسؤولية إلا عن الأضرار الناتجة عن القصد أو الإهمال الجسيم، وعن الأضرار الناتجة عن الإضرار بالحياة أو الجسم أو الصحة، في الحدود المطلوبة قانونيًا.
- لا تُتحمل أي مسؤولية – في الحدود المسموح بها قانونيًا – عن الأضرار غير المباشرة أو فقدان البيانات أو انقطاع الاستخدام أو الربح الفائت.
- يقر المستخدم بأن استخدام التطبيق يتم على مسؤوليته الخاصة.

4. الملكية الفكرية
- تبقى جميع الحقوق (بما في ذلك البرمجيات والكود المصدري والتصاميم والعلامات التجارية والشعارات والمحتويات) ملكًا لـ Brightfield Software.
- يحصل المستخدمون على ترخيص محدود وغير حصري وغير قابل للنقل لاستخدام التطبيق في إطار غرضه المقصود.
- يُحظر أي تكاثر أو تعديل أو نشر أو توزيع بدون موافقة كتابية مسبقة.

5. إنهاء الخدمات
- يمكن للمستخدمين حذف حساباتهم وبياناتهم المحلية والسحابية في أي وقت بأنفسهم.
- يحتفظ Brightfield Software بالحق في تعديل أو تعليق أو إنهاء الخدمة في أي وقت، في الحدود المسموح بها قانونيًا.
- يمكن أن يتم الإنهاء خاصة في حالات: سوء استخدام التطبيق، انتهاك شروط الاستخدام هذه، الضرورة بسبب متطلبات قانونية

6. تعديلات الشروط
- يمكن لـ Brightfield Software تحديث شروط الاستخدام هذه في أي وقت.
- سيتم إبلاغ المستخدمين بالتعديلات في الوقت المناسب.
- يُعتبر الاستخدام المستمر للتطبيق بعد دخول التعديلات حيز التنفيذ موافقة على الشروط المحدثة.

7. القانون المعمول به ومكان الاختصاص القضائي
- تخضع شروط الاستخدام هذه لقانون جمهورية صربيا.
- يكون المحكمة المختصة ماديًا في بلغراد، صربيا، مختصة حصريًا بجميع النزاعات.

8. شرط الانفصالية
- إذا كان أي بند من بنود شروط الاستخدام هذه غير صالح أو أصبح كذلك، فإن صلاحية البنود المتبقية تبقى غير متأثرة. يُطبق بدلاً من البند غير الصالح بند يتوافق مع القانون ويقترب أكثر من الغرض الاقتصادي المقصود.
"
                ; break;
                // Chinese text.
                case "ZH":
                    // Full-width punctuation such as the Chinese brackets and colons is part of
                    // the literal and passes through as is.
                    Header = "使用条款与条件"; Body = @"
1. 一般规定
- 本使用条款规定了 Brightfield Software 提供的应用程序和服务的使用。通过使用应用程序，用户同意这些条款。

2. 应用程序的使用
- 应用程序按*现状*（*as is*）提供，不附带任何明示或暗示的保证。
- 用户负责其访问凭证的安全性和保密性。
- 应用程序存储技术上必要的数据，如用户偏好设置和认证信息。
- 用户对自己在应用程序中输入的内容或个人数据负全责。Brightfield Software 不处理或监控此类内容。
- 个人数据的处理仅受我们单独的隐私政策约束，该政策构成本使用条款的组成部分。

3. 责任限制
- Brightfield Software 仅对因故意或重大过失造成的损害，以及对生命、身体或健康的损害承担责任（在法律要求范围内）。
- 在法律允许的范围内，不对间接损害、数据丢失、使用中断或利润损失承担责任。
- 用户承认使用应用程序的风险由自己承担。

4. 知识产权
- 所有权利（包括软件、源代码、设计、商标、标志和内容）仍归 Brightfield Software 所有。
- 用户获得有限的、非排他性的、不可转让的许可，仅在预定目的范围内使用应用程序。
- 未经事先书面同意，禁止任何复制、修改、发布或传播。

5. 服务终止
- 用户可随时自行删除其账户以及本地和云数据。
- Brightfield Software 保留在法律允许范围内随时修改、暂停或终止服务的权利。
- 终止尤其可在以下情况下发生：滥用应用程序、违反本使用条款、因法律要求而必要

6. 条款修改
- Brightfield Software 可随时更新本使用条款。
- 将及时告知用户修改内容。
- 修改生效后继续使用应用程序即视为接受更新后的条款。

7. 适用法律和管辖权
- 本使用条款适用塞尔维亚共和国法律。
- 所有争议由塞尔维亚贝尔格莱德有管辖权的法院专属管辖。

8. 可分性条款
- 如果本使用条款的任何规定无效或变得无效，其余规定的有效性不受影响。无效规定将被最接近原经济目的的合法规定取代。
"
                ; break;
                // Hindi text in Devanagari script.
                case "HI":
                    // Same eight numbered sections as the other languages, kept in the same order
                    // so each translation lines up section by section.
                    Header = "उपयोग की शर्तें और नियम"; Body = @"
1. सामान्य प्रावधान
- ये उपयोग की शर्तें Brightfield Software द्वारा प्रदान की गई एप्लिकेशन और सेवाओं के उपयोग को नियंत्रित करती हैं। एप्लिकेशन का उपयोग करके उपयोगकर्ता इन शर्तों से सहमत होते हैं।

2. एप्लिकेशन का उपयोग
- एप्लिकेशन *जैसा है* (*as is*) प्रदान किया जाता है, बिना किसी स्पष्ट या निहित गारंटी के।
- उपयोगकर्ता अपनी एक्सेस क्रेडेंशियल्स की सुरक्षा और गोपनीयता के लिए जिम्मेदार हैं।
- एप्लिकेशन तकनीकी रूप से आवश्यक डेटा जैसे उपयोगकर्ता प्राथमिकताएं और प्रमाणीकरण जानकारी संग्रहीत करता है।
- उपयोगकर्ता स्वयं उन सामग्री या व्यक्तिगत डेटा के लिए पूरी तरह जिम्मेदार हैं जो वे एप्लिकेशन में दर्ज करते हैं। Brightfield Software ऐसे सामग्री को संसाधित या मॉनिटर नहीं करता।
- व्यक्तिगत डेटा का प्रसंस्करण पूरी तरह से हमारी अलग गोपनीयता नीति द्वारा नियंत्रित होता है, जो इन उपयोग की शर्तों का अभिन्न हिस्सा है।

3. दायित्व की सीमा
- Brightfield Software केवल जानबूझकर या घोर लापरवाही से हुए नुकसान के लिए, तथा जीवन, शरीर या स्वास्थ्य को चोट पहुंचाने से हुए नुकसान के लिए उत्तरदायी है (कानून द्वारा आवश्यक सीमा तक)।
- कानून द्वारा अनुमत सीमा तक अप्रत्यक्ष नुकसान, डेटा हानि, उपयोग में रुकावट या लाभ हानि के लिए कोई दायित्व नहीं लिया जाता।
- उपयोगकर्ता स्वीकार करता है कि एप्लिकेशन का उपयोग उसकी अपनी जिम्मेदारी पर होता है।

4. बौद्धिक संपदा
- सभी अधिकार (सॉफ्टवेयर, स्रोत कोड, डिज़ाइन, ट्रेडमार्क, लोगो और सामग्री सहित) Brightfield Software की संपत्ति बने रहते हैं।
- उपयोगकर्ताओं को एप्लिकेशन को उसके इच्छित उद्देश्य के अनुसार उपयोग करने के लिए सीमित, गैर-अनन्य और गैर-हस्तांतरणीय लाइसेंस प्राप्त होता है।
- पूर्व लिखित सहमति के बिना कोई प्रतिलिपि बनाना, संशोधन, प्रकाशन या वितरण निषिद्ध है।

5. सेवाओं की समाप्ति
- उपयोगकर्ता किसी भी समय स्वयं अपने खाते तथा स्थानीय और क्लाउड डेटा हटा सकते हैं।
- Brightfield Software कानून द्वारा अनुमत सीमा तक किसी भी समय सेवा में संशोधन, निलंबन या समाप्ति करने का अधिकार सुरक्षित रखता है।
- समाप्ति विशेष रूप से निम्नलिखित मामलों में हो सकती है: एप्लिकेशन का दुरुपयोग, इन उपयोग की शर्तों का उल्लंघन, कानूनी आवश्यकताओं के कारण आवश्यकता

6. शर्तों में बदलाव
- Brightfield Software किसी भी समय इन उपयोग की शर्तों को अपडेट कर सकता है।
- उपयोगकर्ताओं को बदलावों के बारे में समय पर सूचित किया जाएगा।
- बदलाव प्रभावी होने के बाद एप्लिकेशन का निरंतर उपयोग अपडेटेड शर्तों की स्वीकृति माना जाएगा।

7. लागू कानून और क्षेत्राधिकार
- ये उपयोग की शर्तें सर्बिया गणराज्य के कानून के अधीन हैं।
- सभी विवादों के लिए सर्बिया के बेलग्रेड में सक्षम न्यायालय का विशेष क्षेत्राधिकार है।

8. अलग करने योग्य खंड
- यदि इन उपयोग की शर्तों का कोई प्रावधान अमान्य है या हो जाता है, तो शेष प्रावधानों की वैधता अप्रभावित रहती है। अमान्य प्रावधान के स्थान पर सबसे निकटतम आर्थिक उद्देश्य वाली कानूनी प्रावधान लागू होगी।
"
                ; break;
                // Spanish text.
                case "ES":
                    // The label is exactly "ES"; no regional variant codes are matched, so any
                    // such code stored in Language yields no text.
                    Header = "Términos y Condiciones de Uso"; Body = @"
1. Disposiciones generales
- Los presentes Términos de Uso regulan el uso de las aplicaciones y servicios proporcionados por Brightfield Software. Al utilizar la aplicación, los usuarios aceptan estos términos.

2. Uso de la aplicación
- La aplicación se proporciona *tal como está* (*as is*) sin garantías expresas o implícitas.
- Los usuarios son responsables de la seguridad y confidencialidad de sus credenciales de acceso.
- La aplicación almacena datos técnicamente necesarios como preferencias de usuario e información de autenticación.
- Los usuarios son los únicos responsables de los contenidos o datos personales que introduzcan en la aplicación. Brightfield Software no procesa ni monitorea dichos contenidos.
- El tratamiento de datos personales se rige exclusivamente por nuestra Política de Privacidad separada, que forma parte integrante de los presentes Términos de Uso.

3. Limitación de responsabilidad
- Brightfield Software solo será responsable de los daños causados por dolo o negligencia grave, así como de los daños derivados de lesiones a la vida, integridad física o salud, en la medida requerida por la ley.
- No se asume responsabilidad – en la medida permitida por la ley – por daños indirectos, pérdida de datos, interrupción de uso o lucro cesante.
- El usuario reconoce que el uso de la aplicación se realiza bajo su propia responsabilidad.

4. Propiedad intelectual
- Todos los derechos (incluidos software, código fuente, diseños, marcas, logotipos y contenidos) permanecen en propiedad de Brightfield Software.
- Los usuarios reciben una licencia limitada, no exclusiva y no transferible para utilizar la aplicación en el marco de su propósito previsto.
- Queda prohibida cualquier reproducción, modificación, publicación o distribución sin consentimiento escrito previo.

5. Terminación de los servicios
- Los usuarios pueden eliminar sus cuentas así como los datos locales y en la nube en cualquier momento por sí mismos.
- Brightfield Software se reserva el derecho de modificar, suspender o terminar el servicio en cualquier momento, en la medida permitida por la ley.
- La terminación podrá producirse en particular en casos de: uso indebido de la aplicación, incumplimiento de los presentes Términos de Uso, necesidad por requisitos legales

6. Modificaciones de los términos
- Brightfield Software podrá actualizar los presentes Términos de Uso en cualquier momento.
- Los usuarios serán informados de los cambios con la debida antelación.
- El uso continuado de la aplicación tras la entrada en vigor de las modificaciones se considerará como aceptación de los términos actualizados.

7. Ley aplicable y jurisdicción
- Los presentes Términos de Uso se rigen por el derecho de la República de Serbia.
- Para todas las controversias, será competente en exclusiva el tribunal materialmente competente de Belgrado, Serbia.

8. Cláusula de separabilidad
- Si alguna disposición de los presentes Términos de Uso fuera o deviniera inválida, la validez de las restantes disposiciones no se verá afectada. En lugar de la disposición inválida se aplicará una disposición conforme a la ley que se aproxime lo más posible al propósito económico perseguido.
"
                ; break;
                // Indonesian text under the label "ID".
                case "ID":
                    // The Indonesian body follows the same eight sections, with the English "as
                    // is" kept in parentheses after the translated phrase.
                    Header = "Syarat dan Ketentuan Penggunaan"; Body = @"
1. Ketentuan Umum
- Syarat Penggunaan ini mengatur penggunaan aplikasi dan layanan yang disediakan oleh Brightfield Software. Dengan menggunakan aplikasi, pengguna menyetujui syarat-syarat ini.

2. Penggunaan Aplikasi
- Aplikasi disediakan *sebagaimana adanya* (*as is*) tanpa jaminan ekspres atau implisit.
- Pengguna bertanggung jawab atas keamanan dan kerahasiaan data akses mereka.
- Aplikasi menyimpan data yang diperlukan secara teknis seperti preferensi pengguna dan informasi autentikasi.
- Pengguna sepenuhnya bertanggung jawab atas konten atau data pribadi yang mereka masukkan ke dalam aplikasi. Brightfield Software tidak memproses atau memantau konten tersebut.
- Pemrosesan data pribadi diatur secara eksklusif oleh Kebijakan Privasi terpisah kami, yang merupakan bagian integral dari Syarat Penggunaan ini.

3. Pembatasan Tanggung Jawab
- Brightfield Software hanya bertanggung jawab atas kerugian yang disebabkan oleh kesengajaan atau kelalaian berat, serta kerugian akibat cedera jiwa, tubuh atau kesehatan, sejauh diwajibkan oleh undang-undang.
- Tidak ada tanggung jawab – sejauh diizinkan oleh undang-undang – atas kerugian tidak langsung, kehilangan data, gangguan penggunaan atau kehilangan keuntungan.
- Pengguna mengakui bahwa penggunaan aplikasi dilakukan atas tanggung jawab sendiri.

4. Kekayaan Intelektual
- Semua hak (termasuk perangkat lunak, kode sumber, desain, merek dagang, logo dan konten) tetap menjadi milik Brightfield Software.
- Pengguna menerima lisensi terbatas, tidak eksklusif dan tidak dapat dipindahtangankan untuk menggunakan aplikasi dalam rangka tujuan yang dimaksudkan.
- Setiap penggandaan, pengubahan, publikasi atau distribusi tanpa persetujuan tertulis sebelumnya dilarang.

5. Pengakhiran Layanan
- Pengguna dapat menghapus akun mereka serta data lokal dan cloud kapan saja sendiri.
- Brightfield Software berhak untuk mengubah, menangguhkan atau mengakhiri layanan kapan saja, sejauh diizinkan oleh undang-undang.
- Pengakhiran dapat terjadi terutama dalam kasus: penyalahgunaan aplikasi, pelanggaran Syarat Penggunaan ini, kebutuhan karena persyaratan hukum

6. Perubahan Syarat
- Brightfield Software dapat memperbarui Syarat Penggunaan ini kapan saja.
- Pengguna akan diberitahu tentang perubahan secara tepat waktu.
- Penggunaan aplikasi yang berkelanjutan setelah perubahan berlaku dianggap sebagai penerimaan syarat yang diperbarui.

7. Hukum yang Berlaku dan Yurisdiksi
- Syarat Penggunaan ini tunduk pada hukum Republik Serbia.
- Untuk semua sengketa, pengadilan yang berwenang secara materiil di Beograd, Serbia, memiliki yurisdiksi eksklusif.

8. Klausul Pemisahan
- Jika suatu ketentuan dalam Syarat Penggunaan ini tidak sah atau menjadi tidak sah, keabsahan ketentuan lainnya tidak terpengaruh. Sebagai pengganti ketentuan yang tidak sah berlaku ketentuan yang sesuai hukum yang paling mendekati tujuan ekonomi yang dimaksudkan.
"
                ; break;
                // Portuguese text.
                case "PT":
                    // Assigned in the same statement pattern as the others; Header and Body always
                    // change together, so the two never come from different languages.
                    Header = "Termos e Condições de Uso"; Body = @"
1. Disposições Gerais
- Os presentes Termos de Uso regulam o uso dos aplicativos e serviços fornecidos pela Brightfield Software. Ao usar o aplicativo, os usuários aceitam estes termos.

2. Uso do Aplicativo
- O aplicativo é fornecido *tal como está* (*as is*) sem garantias expressas ou implícitas.
- Os usuários são responsáveis pela segurança e confidencialidade das suas credenciais de acesso.
- O aplicativo armazena dados tecnicamente necessários, como preferências do usuário e informações de autenticação.
- Os usuários são os únicos responsáveis pelos conteúdos ou dados pessoais que inserem no aplicativo. A Brightfield Software não processa nem monitora esses conteúdos.
- O tratamento de dados pessoais é regulado exclusivamente pela nossa Política de Privacidade separada, que faz parte integrante dos presentes Termos de Uso.

3. Limitação de Responsabilidade
- A Brightfield Software só é responsável por danos causados por dolo ou negligência grave, bem como por danos resultantes de lesões à vida, ao corpo ou à saúde, na medida exigida por lei.
- Não é assumida responsabilidade – na medida permitida por lei – por danos indiretos, perda de dados, interrupção de uso ou lucros cessantes.
- O usuário reconhece que o uso do aplicativo é feito por sua própria responsabilidade.

4. Propriedade Intelectual
- Todos os direitos (incluindo software, código-fonte, designs, marcas, logotipos e conteúdos) permanecem propriedade da Brightfield Software.
- Os usuários recebem uma licença limitada, não exclusiva e não transferível para usar o aplicativo no âmbito do seu propósito previsto.
- Qualquer reprodução, modificação, publicação ou distribuição sem consentimento escrito prévio é proibida.

5. Término dos Serviços
- Os usuários podem excluir as suas contas, bem como os dados locais e na nuvem, a qualquer momento por si mesmos.
- A Brightfield Software reserva-se o direito de modificar, suspender ou encerrar o serviço a qualquer momento, na medida permitida por lei.
- O término pode ocorrer, em particular, em casos de: uso indevido do aplicativo, violação dos presentes Termos de Uso, necessidade decorrente de requisitos legais

6. Alterações dos Termos
- A Brightfield Software pode atualizar os presentes Termos de Uso a qualquer momento.
- Os usuários serão informados das alterações tempestivamente.
- O uso continuado do aplicativo após a entrada em vigor das alterações constitui aceitação dos termos atualizados.

7. Lei Aplicável e Foro Competente
- Os presentes Termos de Uso estão sujeitos à lei da República da Sérvia.
- Para todos os litígios, é exclusivamente competente o tribunal materialmente competente de Belgrado, Sérvia.

8. Cláusula de Divisibilidade
- Caso alguma disposição dos presentes Termos de Uso seja ou se torne inválida, a validade das restantes disposições não é afetada. Em substituição da disposição inválida aplica-se uma disposição legal que mais se aproxime do propósito econômico pretendido.
"
                ; break;
                // Text under this label is written in Latin script; the next label carries the
                // same wording in Cyrillic script, so the two labels select different scripts of
                // one text.
                case "SRL":
                    // The Latin-script header and body here mirror the Cyrillic ones below line
                    // for line, so wording changes should be made to both.
                    Header = "Opšti uslovi korišćenja"; Body = @"
1. Opšte odredbe
- Ovi Uslovi korišćenja regulišu upotrebu aplikacija i usluga koje pruža Brightfield Software. Korišćenjem aplikacije, korisnici prihvataju ove uslove.

2. Korišćenje aplikacije
- Aplikacija se pruža *kao što je* (*as is*) bez izričitih ili prećutnih garancija.
- Korisnici su odgovorni za bezbednost i poverljivost svojih pristupnih podataka.
- Aplikacija čuva tehnički neophodne podatke kao što su korisničke preference i informacije o autentifikaciji.
- Korisnici su isključivo odgovorni za sadržaje ili lične podatke koje unose u aplikaciju. Brightfield Software ne obrađuje niti nadgleda takve sadržaje.
- Obrada ličnih podataka regulisana je isključivo našom posebnom Politikom privatnosti, koja čini sastavni deo ovih Uslova korišćenja.

3. Ograničenje odgovornosti
- Brightfield Software odgovara samo za štete prouzrokovane namerno ili grubim nemarom, kao i za štete nastale povredom života, tela ili zdravlja, u meri u kojoj je to zakonski obavezno.
- Ne preuzima se odgovornost – u meri dozvoljenoj zakonom – za indirektne štete, gubitak podataka, prekid korišćenja ili izgubljenu dobit.
- Korisnik priznaje da korišćenje aplikacije vrši na sopstvenu odgovornost.

4. Intelektualna svojina
- Sva prava (uključujući softver, izvorni kod, dizajne, žigove, logoe i sadržaje) ostaju vlasništvo Brightfield Software-a.
- Korisnici dobijaju ograničenu, neekskluzivnu i neprenosivu licencu za korišćenje aplikacije u okviru njenog predviđenog namene.
- Svako umnožavanje, izmenjivanje, objavljivanje ili distribuiranje bez prethodne pismene saglasnosti je zabranjeno.

5. Prestanak pružanja usluga
- Korisnici mogu sami obrisati svoje naloge kao i lokalne i cloud podatke u bilo kom trenutku.
- Brightfield Software zadržava pravo da izmeni, obustavi ili prekine uslugu u bilo kom trenutku, u meri dozvoljenoj zakonom.
- Prestanak može nastupiti naročito u slučajevima: zloupotrebe aplikacije, kršenja ovih Uslova korišćenja, neophodnosti zbog zakonskih zahteva

6. Izmene uslova
- Brightfield Software može ažurirati ove Uslove korišćenja u bilo kom trenutku.
- Korisnici će biti blagovremeno obavešteni o izmenama.
- Nastavak korišćenja aplikacije nakon stupanja izmena na snagu smatra se prihvatanjem ažuriranih uslova.

7. Primenjivo pravo i nadležnost
- Ovi Uslovi korišćenja podležu pravu Republike Srbije.
- Za sve sporove isključivo je nadležan stvarno nadležni sud u Beogradu, Srbija.

8. Klauzula o odvojivosti
- Ako neka odredba ovih Uslova korišćenja bude ili postane nevažeća, važenje ostalih odredbi ostaje nepromenjeno. Umesto nevažeće odredbe primenjuje se zakonski usklađena odredba koja se najviše približava ekonomskoj svrsi.
"
                ; break;
                // Text under this label is written in Cyrillic script, the counterpart of the
                // Latin-script case above. It is the last case; any other code falls through the
                // switch with no assignment.
                case "SRC":
                    // Product names such as the vendor name and the word cloud stay in Latin
                    // letters inside the Cyrillic body, exactly as typed in the literal.
                    Header = "Општи услови коришћења"; Body = @"
1. Опште одредбе
- Ови Услови коришћења регулишу употребу апликација и услуга које пружа Brightfield Software. Коришћењем апликације, корисници прихватају ове услове.

2. Коришћење апликације
- Апликација се пружа *као што је* (*as is*) без изричитих или прећутних гаранција.
- Корисници су одговорни за безбедност и поверљивост својих приступних података.
- Апликација чува технички неопходне податке као што су корисничке преференце и информације о аутентификацији.
- Корисници су искључиво одговорни за садржаје или личне податке које уносе у апликацију. Brightfield Software не обрађује нити надгледа такве садржаје.
- Обрада личних података регулисана је искључиво нашом посебном Политиком приватности, која чини саставни део ових Услова коришћења.

3. Ограничење одговорности
- Brightfield Software одговара само за штете проузроковане намерно или грубим немаром, као и за штете настале повредом живота, тела или здравља, у мери у којој је то законски обавезно.
- Не преузима се одговорност – у мери дозвољеној законом – за индиректне штете, губитак података, прекид коришћења или изгубљену добит.
- Корисник признаје да коришћење апликације врши на сопствену одговорност.

4. Интелектуална својина
- Сва права (укључујући софтвер, изворни код, дизајне, жигове, логое и садржаје) остају власништво Brightfield Software-а.
- Корисници добијају ограничену, неексклузивну и непреносиву лиценцу за коришћење апликације у оквиру њеног предвиђеног намене.
- Свако умножавање, измењивање, објављивање или дистрибуирање без претходне писмене сагласности је забрањено.

5. Престанак пружања услуга
- Корисници могу сами обрисати своје налоге као и локалне и cloud податке у било ком тренутку.
- Brightfield Software задржава право да измени, обустави или прекине услугу у било ком тренутку, у мери дозвољеној законом.
- Престанак може наступити нарочито у случајевима: злоупотребе апликације, кршења ових Услова коришћења, неопходности због законских захтева

6. Измене услова
- Brightfield Software може ажурирати ове Услове коришћења у било ком тренутку.
- Корисници ће бити благовремено обавештени о изменама.
- Наставак коришћења апликације након ступања измена на снагу сматра се прихватањем ажурираних услова.

7. Применљиво право и надлежност
- Ови Услови коришћења подлежу праву Републике Србије.
- За све спорове искључиво је надлежан стварно надлежни суд у Београду, Србија.

8. Клаузула о одвојивости
- Ако нека одредба ових Услова коришћења буде или постане неважећа, важење осталих одредби остаје непромењено. Уместо неважеће одредбе примењује се законски усклађена одредба која се највише приближава економској сврси.
"
                ; break;
            }
        }
    }
}
