// Stand-in for p11.UI's theme service: CSS declarations per selector, rendered by P11ThemeStyle.
using System.Text;

namespace p11.UI.Services;

public interface IThemeService
{
    event Action? Changed;
    void SetScopedVariables(string selector, Dictionary<string, string> variables);
    string BuildCss();
}

public class ThemeService : IThemeService
{
    private readonly Dictionary<string, Dictionary<string, string>> _rules = new();

    public event Action? Changed;

    public void SetScopedVariables(string selector, Dictionary<string, string> variables)
    {
        var changed = false;
        lock (_rules)
        {
            if (!_rules.TryGetValue(selector, out var rule)) _rules[selector] = rule = new();
            foreach (var (name, value) in variables)
            {
                if (rule.TryGetValue(name, out var old) && old == value) continue;
                rule[name] = value;
                changed = true;
            }
        }
        if (changed) Changed?.Invoke();
    }

    public string BuildCss()
    {
        var css = new StringBuilder();
        lock (_rules)
        {
            foreach (var (selector, rule) in _rules)
            {
                css.Append(selector).Append('{');
                foreach (var (name, value) in rule.Where(r => r.Value != ""))
                    css.Append(name).Append(':').Append(value).Append(';');
                css.Append("}\n");
            }
        }
        return css.ToString();
    }
}
