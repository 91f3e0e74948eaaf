/*
 * Holds one shared catalog of fixed lists: storage key names from LocalStorageModel's defaults,
 * language codes with their display names, three store entries known only by id, and four font
 * names.
 */
using BlazorCore.Models;
using BlazorCore.Services.AppState;

namespace galteVio.Shared.Global;

/// <summary>The app's catalog: storage key names, the languages the picker offers and the store links.</summary>
public static class Catalog
{
    /// <summary>
    /// Built once, when Catalog is first used; with no setter, every caller gets this same
    /// instance.
    /// </summary>
    public static CatalogModel Sections { get; } = new()
    {
        LocalStorage = new LocalStorageModel(),
        Languages = new()
        {
            ["EN"] = "English", ["DE"] = "Deutsch", ["FR"] = "Français", ["IT"] = "Italiano",
            ["AR"] = "العربية", ["ZH"] = "中文", ["HI"] = "हिन्दी", ["ES"] = "Español",
            ["ID"] = "Bahasa Indonesia", ["PT"] = "Português", ["SRL"] = "Srpski", ["SRC"] = "Српски",
        },
        DownloadApp =
        [
            new() { Id = "url_store_android" },
            new() { Id = "url_store_ios" },
            new() { Id = "url_store_windows" },
        ],
        Fonts = ["Arial", "Georgia", "Verdana", "Courier New"],
    };
}
