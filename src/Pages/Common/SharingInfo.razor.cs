/*
 * Renders a card that lists the users an item can be shared with, lets the user tick them and
 * save, and offers an external share of the item's title and text. After the first render,
 * OnAfterRenderAsync loads the item's existing shares, then the candidate users (ticking those
 * already shared), then the title and text, and copies them to the clipboard before asking for a
 * re-render. Ticking a user rebuilds a JSON list of every listed user and its state in
 * JsonSharingUsers, which OnSave sends to the data layer before reporting back through
 * OnClickSave. When the app's storage location is HttpRequestHeader, the user list and its buttons
 * are neither loaded nor shown.
 */
using BlazorCore;
using BlazorCore.Models;
using BlazorCore.Services.AppState;
using BlazorCore.Services.Dam;
using BlazorCore.Services.GlobalState;
using BlazorCore.Services.Platform;
using BlazorCore.Services.SqlClient;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using p11.UI;
using p11.UI.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace galteVio.Shared.Pages.Common
{
    /// <summary>
    /// Renders through BuildRenderTree by hand; each sequence number belongs to one fixed call site
    /// so the renderer can match elements between renders, so numbers must not be reused across
    /// call sites or computed at run time.
    /// </summary>
    public class SharingInfo : ComponentBase
    {
        /// <summary>
        /// Supplied by an ancestor component; the Manage button invokes it, and a click does
        /// nothing when no ancestor provides it.
        /// </summary>
        [CascadingParameter(Name = "OpenModalCallback")]
        public Action? OpenModalCallback { get; set; }

        [Parameter]
        public string? UnixTS { get; set; }

        /// <summary>
        /// Only enables the external share section; that section also needs Title and Text to have
        /// been loaded.
        /// </summary>
        [Parameter]
        public bool ShareExternally { get; set; } = false;

        /// <summary>
        /// Receives true when no listed user is ticked at save time, false otherwise.
        /// </summary>
        [Parameter]
        public EventCallback<bool> OnClickSave { get; set; }

        /// <summary>
        /// May be null; error messages then fall back to the fixed English text given at each call.
        /// </summary>
        [Inject] private IGlobalStateBase? _globalState { get; set; }
        [Inject] private IAppStateBase _appState { get; set; } = default!;
        [Inject] private IPlatformBase _platform { get; set; } = default!;
        [Inject] private IMessageBoxService _messageBoxService { get; set; } = default!;
        [Inject] private IDamBase _dam { get; set; } = default!;

        /// <summary>
        /// JSON array of every listed user with its ticked state, written only by
        /// OnCheckedSharingUser; it stays an empty string until a checkbox changes, and OnSave
        /// sends whatever it holds at that moment.
        /// </summary>
        private string JsonSharingUsers = string.Empty;


        /// <summary>
        /// Rows shown in the table; each row's IsChecked is bound to its checkbox and changed in
        /// place.
        /// </summary>
        private List<SharingInfoModel> list_SharingUsers = new List<SharingInfoModel>();
        /// <summary>
        /// Existing shares of the item, read before list_SharingUsers is built so that rows can
        /// start ticked.
        /// </summary>
        private List<SharingInfoJsonModel> list_AuthUsersTodo = new List<SharingInfoJsonModel>();

        /// <summary>
        /// Both stay null until LoadShareExternallyData finds a stored value, which keeps the
        /// external share section hidden.
        /// </summary>
        private string? Title = null;
        private string? Text = null;
        /// <summary>
        /// Starts true, so loading after the first render also puts the title and text on the
        /// clipboard.
        /// </summary>
        private bool IsTextCopyToClipboard = true;

        /// <summary>
        /// Loaded data only appears from the second render on: the first render has an empty table
        /// and no external section, and OnAfterRenderAsync calls StateHasChanged once loading is
        /// done.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header");
            builder.OpenElement(4, "h5");
            builder.AddContent(5, _appState.T("Existing sharing users"));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "card-body");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "d-flex flex-column gap-4");

            // Same storage check as in OnAfterRenderAsync, so the table and buttons are shown
            // exactly when their data was loaded.
            if (_appState.StorageLocation != STORAGE_LOCATION.HttpRequestHeader)
            {
                BuildSharingUsersTable(builder);
                BuildSharingButtons(builder);
                builder.AddMarkupContent(74, "<hr class=\"my-2 border-ink border-2 opacity-50\">");
            }

            // Text can be an empty string here, when the stored value had no ": " separator, and
            // the section still renders.
            if (ShareExternally && Title != null && Text != null)
            {
                BuildShareExternally(builder);
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildSharingUsersTable(RenderTreeBuilder builder)
        {
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "table-responsive");
            builder.OpenElement(13, "table");
            builder.AddAttribute(14, "class", "table table-hover align-middle mb-0");

            builder.OpenElement(15, "thead");
            builder.OpenElement(16, "tr");
            builder.AddMarkupContent(17, "<th scope=\"col\" class=\"py-3 ps-3\" style=\"width: 1%; white-space: nowrap;\"></th>\r\n<th scope=\"col\" class=\"py-3 ps-3\" style=\"width: 1%; white-space: nowrap;\"></th>\r\n");
            builder.OpenElement(18, "th");
            builder.AddAttribute(19, "scope", "col");
            builder.AddAttribute(20, "class", "py-3");
            builder.AddContent(21, _appState.T("Alias"));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(23, "tbody");
            foreach (SharingInfoModel item in this.list_SharingUsers ?? new List<SharingInfoModel>())
            {
                builder.OpenElement(24, "tr");

                builder.OpenElement(25, "td");
                builder.AddAttribute(26, "class", "py-2 ps-3");
                builder.AddAttribute(27, "style", "width: 1%; white-space: nowrap;");
                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "class", "form-check");
                builder.OpenComponent<P11Checkbox<bool>>(30);
                builder.AddComponentParameter(31, "Value", item.IsChecked);
                // The lambda captures this row's item, so a change updates that row and then
                // rebuilds JsonSharingUsers from all rows.
                builder.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<bool>(this, async (bool isChecked) =>
                {
                    item.IsChecked = isChecked;
                    await OnCheckedSharingUser();
                }));
                builder.AddComponentParameter(33, "Label", _appState.T("Share with other user"));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent(34, "<td class=\"py-2 ps-3\" style=\"width: 1%; white-space: nowrap;\"></td>\r\n");

                // Without a thumbnail the bundled avatar is used; otherwise the base64 data is
                // embedded as a data URI whose media type comes from DetectMimeFromBase64.
                string imageSource = string.IsNullOrEmpty(item.AliasImgJpegThumbnail)
                    ? "_content/BlazorCore/img/avatar.jpg"
                    : "data:" + BlazorCore.Utilities.DetectMimeFromBase64(item.AliasImgJpegThumbnail) + ";base64," + item.AliasImgJpegThumbnail;

                builder.OpenElement(35, "td");
                builder.AddAttribute(36, "class", "py-2");
                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "class", "d-flex align-items-center");
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "class", "d-flex align-items-center");
                builder.OpenElement(41, "img");
                builder.AddAttribute(42, "src", imageSource);
                builder.AddAttribute(43, "alt", _appState.T("Avatar von") + " " + item.Alias);
                builder.AddAttribute(44, "class", "rounded-circle me-2");
                builder.AddAttribute(45, "width", "40");
                builder.AddAttribute(46, "height", "40");
                builder.CloseElement();
                builder.OpenElement(48, "strong");
                builder.AddContent(49, item.Alias);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildSharingButtons(RenderTreeBuilder builder)
        {
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "d-flex flex-wrap gap-2 mt-2");

            // Save runs OnSave, which sends JsonSharingUsers as built by the most recent checkbox
            // change.
            builder.OpenComponent<P11Button>(52);
            builder.AddComponentParameter(53, "Text", _appState.T("Save"));
            builder.AddComponentParameter(54, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSave));
            builder.AddComponentParameter(55, "IconClass", "bi bi-save");
            builder.AddComponentParameter(56, "AriaLabel", _appState.T("Save"));
            builder.AddComponentParameter(57, "Title", _appState.T("Save sharing"));
            builder.CloseComponent();

            builder.OpenComponent<P11Button>(59);
            builder.AddComponentParameter(60, "Text", _appState.T("Cancel"));
            builder.AddComponentParameter(61, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Task.CompletedTask));
            builder.AddComponentParameter(62, "IconClass", "bi bi-x-lg");
            builder.AddComponentParameter(63, "ButtonVariant", ButtonVariant.Secondary);
            builder.AddComponentParameter(64, "AriaLabel", _appState.T("Cancel sharing"));
            builder.AddComponentParameter(65, "Title", _appState.T("Cancel sharing"));
            builder.CloseComponent();

            builder.AddMarkupContent(66, "<div class=\"ms-3\"></div>\r\n");

            builder.OpenComponent<P11Button>(67);
            builder.AddComponentParameter(68, "Text", _appState.T("Manage"));
            // Manage only invokes the cascaded callback; with none supplied the click does
            // nothing.
            builder.AddComponentParameter(69, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenModalCallback?.Invoke()));
            builder.AddComponentParameter(70, "ButtonVariant", ButtonVariant.OutlinePrimary);
            builder.AddComponentParameter(71, "IconClass", "bi bi-share me-2");
            builder.AddComponentParameter(72, "AriaLabel", _appState.T("Manage sharing"));
            builder.AddComponentParameter(73, "Title", _appState.T("Manage sharing"));
            builder.CloseComponent();

            builder.CloseElement();
        }

        private void BuildShareExternally(RenderTreeBuilder builder)
        {
            builder.OpenElement(75, "h5");
            builder.AddAttribute(76, "class", "text-ink mb-2");
            builder.AddContent(77, _appState.T("Share via email, WhatsApp, Viber or other platforms"));
            builder.CloseElement();

            builder.OpenElement(78, "div");
            builder.AddAttribute(79, "class", "d-flex align-items-center flex-wrap");

            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", "mb-3 mb-md-0 me-md-4");
            builder.OpenComponent<P11Checkbox<bool>>(82);
            builder.AddComponentParameter(83, "Value", IsTextCopyToClipboard);
            // Turning the switch on copies "Title: Text"; turning it off overwrites the clipboard
            // with an empty string.
            builder.AddComponentParameter(84, "ValueChanged", EventCallback.Factory.Create<bool>(this, async (bool val) =>
            {
                IsTextCopyToClipboard = val;
                await copyTextToClipboard(val);
            }));
            builder.AddComponentParameter(85, "Label", _appState.T("Copy text to clipboard"));
            builder.AddComponentParameter(86, "Switch", true);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<P11Button>(88);
            builder.AddComponentParameter(89, "CssClass", "btn-lg px-4 shadow-sm");
            builder.AddComponentParameter(90, "Text", _appState.T("Share Externally"));
            // Hands title and text to the platform's share feature as two separate values, not
            // joined as they are for the clipboard.
            builder.AddComponentParameter(91, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                await _platform.ShareText(Title ?? string.Empty, Text ?? string.Empty);
            }));
            builder.AddComponentParameter(92, "IconClass", "bi bi-share-fill me-2");
            builder.AddComponentParameter(93, "ButtonVariant", ButtonVariant.Success);
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Loading runs once, after the first render. LoadAuthUsersTodo must come before
        /// LoadSharingUsers because each row's starting tick is looked up in list_AuthUsersTodo,
        /// and the clipboard copy must follow LoadShareExternallyData because it reads Title and
        /// Text.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            try
            {
                if (firstRender)
                {
                    if (_appState.StorageLocation != STORAGE_LOCATION.HttpRequestHeader)
                    {
                        // LoadAuthUsersTodo has no catch of its own, so a failure there lands in
                        // the catch below and skips every later step, including StateHasChanged.
                        await LoadAuthUsersTodo();
                        await LoadSharingUsers();
                    }
                    await LoadShareExternallyData(UnixTS ?? string.Empty);
                    await copyTextToClipboard(IsTextCopyToClipboard);
                    // OnAfterRenderAsync does not re-render by itself; without this call the
                    // loaded rows and the external section would not show.
                    StateHasChanged();
                }
            }
            catch (Exception ex)
            {
                await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState?.ConfigGeneral.ErrorText ?? "We’re sorry, but an error occurred!") + " " + ErrorHelper.GetErrorContext(ex.Message, "OnAfterRenderAsync", "C:\\Users\\Melnovel\\source\\repos\\galteVio\\galteVio.Shared\\Pages\\Common\\SharingInfo.razor", 225));
            }
        }

        /// <summary>
        /// Rebuilds list_SharingUsers from the candidate users of the current user
        /// (_appState.UnixTS), not of the item; the list is cleared first so a repeated load does
        /// not duplicate rows.
        /// </summary>
        private async Task LoadSharingUsers()
        {
            try
            {
                if (this.list_SharingUsers != null)
                {
                    this.list_SharingUsers.Clear();
                }

                Dictionary<string, string> dictParams = new Dictionary<string, string>
                {
                    { "@Case_", "Select>>SharingUsers" },
                    { "@AuthUsers_UnixTS", _appState.UnixTS },
                    { "cmd_no_local", string.Empty },
                };


                var response = await _dam.ReadData<SharingUsersModel>(dictParams);
                if (response != null && response.out_list != null && string.IsNullOrEmpty(response.out_err))
                {
                    foreach (SharingUsersModel item in response.out_list)
                    {
                        // Example: if list_AuthUsersTodo holds an entry whose AuthUsers_UnixTS is
                        // "42", the candidate whose Int__AuthUsers_UnixTS is "42" starts ticked
                        // and every other candidate starts unticked.
                        var isChecked = this.list_AuthUsersTodo.Any(x => x.AuthUsers_UnixTS == item?.Int__AuthUsers_UnixTS);

                        // Only entries with SharingStatus 1 are listed, and null entries are
                        // skipped. A listed user starts ticked when the item is shared with them.
                        if (item != null && item.SharingStatus == 1)
                        {
                            // AuthUsers_UnixTS holds the current user and AuthUsers_ShareTo_UnixTS
                            // the candidate; OnCheckedSharingUser later writes the candidate as
                            // the recipient.
                            this.list_SharingUsers.Add(new SharingInfoModel
                            {
                                IsChecked = isChecked,
                                Alias = item.Int__Alias,
                                AliasImgJpegThumbnail = item.Int__AliasImgJpegThumbnail,

                                AuthUsers_UnixTS = _appState.UnixTS,
                                AuthUsers_ShareTo_UnixTS = item.Int__AuthUsers_UnixTS,
                            });
                        }
                    }
                }
                else
                {
                    // With no error text from the data layer, the case name is shown instead, so
                    // the failing query can still be told apart.
                    string err = response != null && !string.IsNullOrEmpty(response.out_err) ? response.out_err : "Select>>SharingUsers";
                    await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState?.ConfigGeneral.ErrorText ?? "We’re sorry, but an error occurred!") + " " + err);
                }
            }
            catch (Exception ex)
            {
                await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState?.ConfigGeneral.ErrorText ?? "We’re sorry, but an error occurred!") + " " + ErrorHelper.GetErrorContext(ex.Message, "LoadSharingUsers", "C:\\Users\\Melnovel\\source\\repos\\galteVio\\galteVio.Shared\\Pages\\Common\\SharingInfo.razor", 301));
            }
        }


        /// <summary>
        /// A failed read or an error text leaves list_AuthUsersTodo unchanged, which on first load
        /// means no row starts ticked.
        /// </summary>
        private async Task LoadAuthUsersTodo()
        {
            Dictionary<string, string> dictParams = new Dictionary<string, string>
            {
                { "@Case_", "Select>>AuthUsersTodo" },
                { "@Todo_UnixTS", UnixTS! },
            };

            var response = await _dam.ReadData<SharingInfoJsonModel>(dictParams);
            if (response != null && response.out_list != null && string.IsNullOrEmpty(response.out_err))
            {
                // The list is replaced as a whole, not merged with earlier entries.
                this.list_AuthUsersTodo = response.out_list;
            }
        }


        /// <summary>
        /// Saves the item's sharing list in one call, passing the serialized state of every row at
        /// once rather than one call per user.
        /// </summary>
        private async Task OnSave()
        {
            try
            {
                Dictionary<string, string> dictParams = new Dictionary<string, string>
                {
                    { "@Case_", "Save>>AuthUsersTodo" },
                    { "@Todo_UnixTS", UnixTS! },
                    { "@SharingUsersUnixTS", this.JsonSharingUsers! },
                };

                var response = await _dam.Save(dictParams);
                if (response != null && string.IsNullOrEmpty(response.out_err))
                {
                    if (OnClickSave.HasDelegate)
                    {
                        // Example: three rows with none ticked passes true; three rows with one
                        // ticked passes false. The callback runs only after a save without error.
                        await OnClickSave.InvokeAsync(!this.list_SharingUsers.Any(x => x.IsChecked));
                    }
                }
                else
                {
                    // As in LoadSharingUsers, the case name stands in when the data layer gives no
                    // error text.
                    string err = response != null && !string.IsNullOrEmpty(response.out_err) ? response.out_err : "Save>>AuthUsersTodo";
                    await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState?.ConfigGeneral.ErrorText ?? "We’re sorry, but an error occurred!") + " " + err);
                }
            }
            catch (Exception ex)
            {
                await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState?.ConfigGeneral.ErrorText ?? "We’re sorry, but an error occurred!") + " " + ErrorHelper.GetErrorContext(ex.Message, "OnSave", "C:\\Users\\Melnovel\\source\\repos\\galteVio\\galteVio.Shared\\Pages\\Common\\SharingInfo.razor", 379));
            }
        }



        /// <summary>
        /// Builds one entry for each listed row, ticked or not, so the saved JSON carries the state
        /// of every candidate rather than only the changed one.
        /// </summary>
        private async Task OnCheckedSharingUser()
        {
            try
            {
                var sharingUsers = new List<SharingInfoJsonModel>();

                if (this.list_SharingUsers != null)
                {
                    foreach (SharingInfoModel entry in this.list_SharingUsers)
                    {
                        // The 5 ms pause before each GenerateUniqueId call spaces the calls apart;
                        // with four rows one rebuild takes at least 20 ms.
                        await Task.Delay(5);
                        var unixTS = _appState.GenerateUniqueId();
                        sharingUsers.Add(new SharingInfoJsonModel
                        {
                            IsChecked = entry.IsChecked ? "1" : "0",
                            AuthUsers_UnixTS = entry.AuthUsers_ShareTo_UnixTS,
                            AuthUsers_ShareFrom_UnixTS = _appState.UnixTS,
                            UnixTS = unixTS,
                            DisplayName = entry.Alias ?? string.Empty,
                        });
                    }
                    // Only assigned when the row list exists; otherwise JsonSharingUsers keeps its
                    // previous value.
                    this.JsonSharingUsers = System.Text.Json.JsonSerializer.Serialize(sharingUsers);
                }
            }
            catch (Exception ex)
            {
                await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState?.ConfigGeneral.ErrorText ?? "We’re sorry, but an error occurred!") + " " + ErrorHelper.GetErrorContext(ex.Message, "OnCheckedSharingUser", "C:\\Users\\Melnovel\\source\\repos\\galteVio\\galteVio.Shared\\Pages\\Common\\SharingInfo.razor", 456));
            }
        }


        /// <summary>
        /// Fills Title and Text from one stored string for the item; an empty value or an error
        /// text leaves both unchanged, so the external section stays hidden.
        /// </summary>
        private async Task LoadShareExternallyData(string unixTS)
        {
            try
            {
                Dictionary<string, string> dictParams = new Dictionary<string, string>
                {
                    { "@Case_", "SharingInfoByUnixTS>>Todo" },
                    { "@UnixTS", unixTS },
                };

                var response = await _dam.Scalar(dictParams);
                if (response != null && string.IsNullOrEmpty(response.out_err))
                {
                    if (!string.IsNullOrEmpty(response.out_value_str))
                    {
                        // Split happens at the first ": ". Example: "Meeting: bring slides: 10"
                        // gives Title "Meeting" and Text "bring slides: 10"; "Meeting" alone gives
                        // Title "Meeting" and an empty Text.
                        int _index = response.out_value_str.IndexOf(": ");

                        Title = _index >= 0
                            ? response.out_value_str.Substring(0, _index)
                            : response.out_value_str;

                        Text = _index >= 0
                            ? response.out_value_str.Substring(_index + 2)
                            : string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState?.ConfigGeneral.ErrorText ?? "We’re sorry, but an error occurred!") + " " + ErrorHelper.GetErrorContext(ex.Message, "LoadShareExternallyData", "C:\\Users\\Melnovel\\source\\repos\\galteVio\\galteVio.Shared\\Pages\\Common\\SharingInfo.razor", 487));
            }
        }

        private async Task copyTextToClipboard(bool isTextCopyToClipboard)
        {
            try
            {
                if (isTextCopyToClipboard)
                {
                    // Rejoins the parts as "Title: Text"; with an empty Text the copy is "Meeting:
                    // ". Nothing is copied when Title is null or blank.
                    string _text = Title ?? string.Empty;
                    _text = !string.IsNullOrWhiteSpace(_text)
                        ? _text + ": " + (this.Text ?? string.Empty)
                        : "";

                    if (!string.IsNullOrWhiteSpace(_text))
                    {
                        await _platform.CopyTextToClipboard(_text);
                    }
                }
                else
                {
                    // Clearing happens whenever the switch is off, even if nothing was copied
                    // before.
                    await _platform.CopyTextToClipboard(string.Empty);
                }
            }
            catch (Exception ex)
            {
                await _messageBoxService.ShowOkAsync(_appState.T("Error"), _appState.T(_globalState?.ConfigGeneral.ErrorText ?? "We’re sorry, but an error occurred!") + " " + ErrorHelper.GetErrorContext(ex.Message, "copyTextToClipboard", "C:\\Users\\Melnovel\\source\\repos\\galteVio\\galteVio.Shared\\Pages\\Common\\SharingInfo.razor", 510));
            }
        }
    }
}
