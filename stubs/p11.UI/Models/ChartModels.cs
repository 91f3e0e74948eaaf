// Stand-in for the chart models of p11.UI.Models: the configuration that P11Chart draws.
namespace p11.UI.Models;

public enum P11ChartType { Line, Radar }

public enum P11ChartAnimationEasing { EaseInOutQuad }

public static class P11ChartTypeExtensions
{
    public static string ToChartJs(this P11ChartType type) => type.ToString().ToLowerInvariant();
}

public class P11ChartConfig
{
    internal Dictionary<string, object> Options { get; } = new();

    public string? Type { get; set; }
    public P11ChartData Data { get; } = new();

    public void SetOption(string path, object value) => Options[path] = value;

    internal double? Number(string path) =>
        Options.TryGetValue(path, out var v) && v is IConvertible c ? c.ToDouble(null) : null;
}

public class P11ChartData
{
    public List<string> Labels { get; set; } = new();
    public List<P11Dataset> Datasets { get; } = new();
}

public class P11Dataset
{
    internal Dictionary<string, object> Styles { get; } = new();

    public string? Label { get; set; }
    public List<double?> Data { get; set; } = new();

    public void SetStyle(string key, object value) => Styles[key] = value;

    internal string Style(string key, string fallback) => Styles.TryGetValue(key, out var v) ? Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)! : fallback;
}
