// Part of the data-store stand-in: the outcome of one command (error, scalar value, flag, rows).
using System.Text.Json;

namespace BlazorCore.Services.Dam;

public class StoreResult
{
    public static readonly JsonSerializerOptions JsonOptions = new() { NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString, PropertyNameCaseInsensitive = true };

    public string? Error { get; set; }
    public string? Value { get; set; }
    public bool Flag { get; set; }
    public List<Dictionary<string, string?>> Rows { get; set; } = [];
}
