/*
 * Collects CSS class names into one class attribute, dropping blanks, duplicates and names that are
 * no CSS identifier. Calls can chain because each returns a copy that shares the same set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions.Generated;

namespace com.evrivo.lib.BlazorComponents.Helpers;

public readonly struct CssBuilder
{
  private readonly HashSet<string> _classes;

  public CssBuilder(string value)
  {
    _classes = new HashSet<string>();
    AddClass(value);
  }

  public CssBuilder AddClass(string value)
  {
    if (string.IsNullOrWhiteSpace(value)) return this;
    foreach (string name in value.Split(' ', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries))
    {
      if (CssIdentifierRegex.Instance.IsMatch(name))
        _classes.Add(name);
    }
    return this;
  }

  public string Build()
  {
    return _classes.Any() ? string.Join(" ", _classes) : null;
  }

  public override string ToString() => Build();
}
