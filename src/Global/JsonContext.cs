using System.Text.Json;
using System.Text.Json.Serialization;
using BlazorCore.Models;
using BlazorCore.Services.Database;

namespace galteVio.Shared.Global
{
    // Wir definieren hier den JSON-Kontext speziell für AOT
    // WasmAppBuilderHint: Stellt sicher, dass der AOT-Compiler nicht verwendete Typen wegkürzt.

    // AOT-REFLECTION-FIX: Explizite Deklaration von List<T> statt new string[0]
    // Blazor WASM Trimmer/AOT entfernt TypeInfo für List<string> nicht mehr
    // new string[0] erzeugt zur Laufzeit eine NEUE anonyme Array-Klasse (nicht im Kontext registriert)
    // List<string> ist dagegen ein bekanntes generisches Konstrukt, das AOT sicher behält
    [ JsonSerializable(typeof(byte[]))]

    // AOT-REFLECTION-FIX: List<T> Typen für gebräuchliche Collections explizit deklarieren

    // ANWENDUNG UND MODELLE
    [ JsonSerializable(typeof(List<AuthUsersExtendModel>), TypeInfoPropertyName = "ListAuthUsersExtendModel")]
    [ JsonSerializable(typeof(List<AuthUsersAuthUsersExtendModel>), TypeInfoPropertyName = "ListAuthUsersAuthUsersExtendModel")]
    [ JsonSerializable(typeof(List<SharingUsersModel>), TypeInfoPropertyName = "ListSharingUsersModel")]
    [ JsonSerializable(typeof(List<galteVio.Shared.Services.FileData>), TypeInfoPropertyName = "ListvFileDataModel")]
    [ JsonSerializable(typeof(List<BlazorCore.Services.GlobalState.TranslationEntryModel>), TypeInfoPropertyName = "ListTranslationEntryModel")]
    [ JsonSerializable(typeof(List<BlazorCore.Services.AppState.DownloadAppModel>), TypeInfoPropertyName = "ListDownloadAppModel")]

    // CORE UND FRAMEWORK MODELS (DATABASE MODELS)
    [ JsonSerializable(typeof(List<AppParameterModel>), TypeInfoPropertyName = "ListAppParameterModel")]
    [ JsonSerializable(typeof(List<AuthUsersModel>), TypeInfoPropertyName = "ListAuthUsersModel")]

    // CORE UND FRAMEWORK MODELS (VIEW/LOGIC MODELS)
    [ JsonSerializable(typeof(List<galteVio.Shared.Services.LocationResultModel>), TypeInfoPropertyName = "ListLocationResultModel")]

    // Serializer (anonymous) models
    [ JsonSerializable(typeof(string[]))]

    // WRAPPER
    [ JsonSourceGenerationOptions(
        DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull
    )]
    public partial class JsonContext : System.Text.Json.Serialization.JsonSerializerContext
    {
    }
}
