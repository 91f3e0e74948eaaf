/*
 * Looks up the source-generated JSON metadata for a list of a given element type, so that callers
 * can serialize or deserialize List<T> through JsonContext without runtime reflection. Each
 * supported element type needs its own branch here and its own List registration in JsonContext.
 */
using System.Text.Json.Serialization.Metadata;
using galteVio.Shared.Global;
using BlazorCore.Models;

namespace galteVio.Shared.Global
{
    /// <summary>
    /// AOT-Sichere Hilfsmethode für JSON-Serialisierung mit Listen Generics
    /// Wandelt den angeforderten Typ zuerst auf der Live-Kontextstruktur in ein lesbares Format um
    /// </summary>
    public static class AotUtility
    {
        public static JsonTypeInfo<List<T>> GetListTypeInfo<T>()
        {
            // This is held as object because each branch yields a different JsonTypeInfo<List<X>>
            // type. For example, T = AuthUsersModel picks JsonContext.Default.ListAuthUsersModel.
            object? typeInfo = null;

            if (typeof(T) == typeof(AppParameterModel)) typeInfo = JsonContext.Default.ListAppParameterModel;
            else if (typeof(T) == typeof(AuthUsersExtendModel)) typeInfo = JsonContext.Default.ListAuthUsersExtendModel;
            else if (typeof(T) == typeof(AuthUsersAuthUsersExtendModel)) typeInfo = JsonContext.Default.ListAuthUsersAuthUsersExtendModel;
            else if (typeof(T) == typeof(SharingUsersModel)) typeInfo = JsonContext.Default.ListSharingUsersModel;
            else if (typeof(T) == typeof(BlazorCore.Services.GlobalState.TranslationEntryModel)) typeInfo = JsonContext.Default.ListTranslationEntryModel;
            else if (typeof(T) == typeof(AuthUsersModel)) typeInfo = JsonContext.Default.ListAuthUsersModel;

            // Any element type without a branch above ends here and throws, even if JsonContext
            // registers a list of it.
            if (typeInfo == null)
                throw new InvalidOperationException($"AOT TypeInfo for List<{typeof(T).Name}> not found. Bitte prüfen Sie die Registrierung im JsonContext und in AotUtility.");

            // The cast holds because the matched branch's metadata describes exactly List<T>.
            return (JsonTypeInfo<List<T>>)typeInfo;
        }
    }
}
