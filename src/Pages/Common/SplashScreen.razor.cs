using Microsoft.AspNetCore.Components;
using System.Text.Json;
using System;
using BlazorCore.Services.AppState;
using BlazorCore.Services.GlobalState;
using p11.UI.Services;

namespace galteVio.Shared.Pages.Common {
    /// <summary>
    /// Zur Ausführung im Program.cs:
    ///      builder.Services.AddScoped<IThemeService, ThemeService>();
    ///      builder.RootComponents.Add<SplashScreen>("#splash");
    /// </summary>
    public partial class SplashScreen : LayoutComponentBase {

        // ACHTUNG: Konstruktor für IoC-Container leer lassen !!!
        // ******************************************************

        #region Fields & Properties

        #region Dependency Injection

        [Inject] IGlobalStateBase _globalState { get; set; }
        [Inject] IAppStateBase _appState { get; set; }
        [Inject] IThemeService _themeService { get; set; }

        #endregion

        #region Page Parameters

        [Parameter] public string Text { get; set; } = string.Empty;
        /// <summary>
        /// The background picture appears only when this includes jaltetor-splash-bg, the class the
        /// style block targets.
        /// </summary>
        [Parameter] public string CssClassBackgroundImage { get; set; } = string.Empty;
        [Parameter] public string ImgSrc { get; set; } = string.Empty;
        [Parameter] public string ImgAlt { get; set; } = "App logo";
        [Parameter] public string LogoText { get; set; } = string.Empty;
        /// <summary>
        /// Card size in pixels, written into its inline style.
        /// </summary>
        [Parameter] public int Width { get; set; } = 500;
        [Parameter] public int Height { get; set; } = 500;
        [Parameter] public string ImagePath { get; set; } = "";

        #endregion

        #region Identified

        private string cssClassModal = "card border-0 shadow-lg position-relative";

        /// <summary>
        /// Feeds only the card-body background in the style block; the round logo img uses ImgSrc
        /// unchanged.
        /// </summary>
        private string normalizedImg {
            get {
                return NormalizeImageSource(ImgSrc);
            }
        }

        #endregion

        #endregion

        #region Functions

        /// <summary>
        /// Order matters: any "http" prefix (so https too) and data:image URIs pass through first.
        /// Only root-relative paths not already under /_content/ get the library prefix, e.g.
        /// "/img/bg.jpg" becomes "/_content/pMunus.Shared/img/bg.jpg". Relative paths stay as
        /// given.
        /// </summary>
        private string NormalizeImageSource(string src) {
            // Null or blank input yields an empty string instead of throwing.
            if (string.IsNullOrWhiteSpace(src)) {
                return "";
            }
            // 1. Externe Bilder (vertrauenswürdige Domains)
            if (src.StartsWith("http", StringComparison.OrdinalIgnoreCase)) {
                return src;
            }

            // 2. Base64 oder data:image
            if (src.StartsWith("data:image", StringComparison.OrdinalIgnoreCase)) {
                return src;
            }

            // 3. Lokale Bilder im eigenen Projekt
            if (src.StartsWith("/") && !src.StartsWith("/_content/")) {
                // Vermutung: Kommt aus pMunus.Shared
                return "/_content/pMunus.Shared" + src;
            }

            // 4. Alles andere (z.B. Pfade aus JSON, relative Pfade)
            return src;
        }
        #endregion

    }
}
