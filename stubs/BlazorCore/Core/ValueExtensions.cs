// Stand-in for BlazorCore.Extensions: tolerant bool/int conversions of stored text values.
using System.Globalization;

namespace BlazorCore.Extensions;

public static class ValueExtensions
{
    public static string TrueFalse(this bool value) => value ? "true" : "false";

    // "true"/"false" (any case) and "1"/"0"; empty counts as false. Other text is false when
    // falseOnInvalid is set, otherwise a FormatException.
    public static bool ValidBool(this string? value, bool falseOnInvalid = false)
    {
        var text = value?.Trim() ?? "";
        if (text.Length == 0 || text == "0") return false;
        if (text == "1") return true;
        if (bool.TryParse(text, out var b)) return b;
        return falseOnInvalid ? false : throw new FormatException($"'{value}' is not a boolean value.");
    }

    // Whole numbers keep long precision, decimals are cut to their integer part, other text is 0.
    public static long ValidInt(this string? value)
    {
        var text = value?.Trim() ?? "";
        if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l)) return l;
        if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)
            && d >= long.MinValue && d <= long.MaxValue) return (long)d;
        return 0;
    }
}
