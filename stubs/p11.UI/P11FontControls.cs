// Stand-ins for p11.UI's font step controls: page font size, font weight, letter spacing and line height.
// Size and weight are stored as JSON, spacing and line height as numbers in the current culture.
using System.Globalization;
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using p11.UI.Models;

namespace p11.UI;

public class P11FontSize : P11FontStepBase<FontSizeModel?>
{
    [Parameter] public double OffsetFontSize { get; set; } = 0.1;

    protected override FontSizeModel? Step(FontSizeModel? value, int direction) =>
        new() { Scale = direction == 0 ? 1 : Math.Clamp((value?.Scale ?? 1) + direction * OffsetFontSize, 0.5, 3) };

    protected override (string, string, string?) Rule(FontSizeModel? value) => ("html", "font-size", value == null ? null : Num(value.Scale * 100) + "%");

    protected override string StorageKey => "fontsize";
    protected override FontSizeModel? Parse(string stored) => JsonSerializer.Deserialize<FontSizeModel>(stored);
}

public class P11FontWeight : P11FontStepBase<FontWeightModel?>
{
    protected override FontWeightModel? Step(FontWeightModel? value, int direction) =>
        new() { Weight = direction == 0 ? 400 : Math.Clamp((value?.Weight ?? 400) + direction * 100, 100, 900) };

    protected override (string, string, string?) Rule(FontWeightModel? value) => ("body", "font-weight", value?.Weight.ToString());

    protected override string StorageKey => "fontweigh";
    protected override FontWeightModel? Parse(string stored) => JsonSerializer.Deserialize<FontWeightModel>(stored);
}

public class P11FontSpacing : P11FontStepBase<double>
{
    protected override double Step(double value, int direction) => direction == 0 ? 0 : Math.Clamp(value + direction * 0.05, -0.1, 0.5);

    protected override (string, string, string?) Rule(double value) => ("body", "letter-spacing", Num(value) + "em");

    protected override string StorageKey => "fontspacing";
    protected override double Parse(string stored) => double.Parse(stored, CultureInfo.CurrentCulture);
}

public class P11FontLineheight : P11FontStepBase<double>
{
    // 0 means not set: the page keeps its own line height.
    protected override double Step(double value, int direction) => direction == 0 ? 0 : Math.Clamp((value == 0 ? 1.5 : value) + direction * 0.1, 1, 3);

    protected override (string, string, string?) Rule(double value) => ("body", "line-height", value == 0 ? null : Num(value));

    protected override string StorageKey => "fontlineheight";
    protected override double Parse(string stored) => double.Parse(stored, CultureInfo.CurrentCulture);
}
