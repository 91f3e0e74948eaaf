// Stand-in for BlazorCore's JsonContext: the System.Text.Json source-generated context with the
// library-side types the app serialises (PIN list, login token data, parameters, font choices).
using System.Text.Json.Serialization;
using BlazorCore.Models;
using BlazorCore.Services.SqlClient;
using BlazorCore.Services.ServerShared;
using p11.UI.Models;

namespace BlazorCore;

[JsonSerializable(typeof(List<PinsModel>), TypeInfoPropertyName = "ListPinsModel")]
[JsonSerializable(typeof(ClientStorageModel))]
[JsonSerializable(typeof(List<AppParameterModel>), TypeInfoPropertyName = "ListAppParameterModel")]
[JsonSerializable(typeof(FontSizeModel))]
[JsonSerializable(typeof(FontWeightModel))]
public partial class JsonContext : JsonSerializerContext
{
}
