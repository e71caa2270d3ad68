/*
 * Collects CSS declarations into one inline style string, dropping blanks and duplicates. Calls
 * can chain because each returns a copy that shares the same set. Build puts any user styles after
 * the added ones.
 */
using System.Collections.Generic;
using System.Linq;

namespace com.evrivo.lib.BlazorComponents.Helpers;

public readonly struct StyleBuilder
{
  private readonly HashSet<string> _styles;
  private readonly string _userStyles;

  public StyleBuilder()
  {
    this._styles = new HashSet<string>();
    this._userStyles = null;
  }

  public StyleBuilder(string userStyles)
  {
    _styles = new HashSet<string>();
    // Normalises user styles: "color: red;; margin:0" becomes "color: red; margin:0", and a blank
    // input gives null.
    this._userStyles = string.IsNullOrWhiteSpace(userStyles) ? null : string.Join("; ", userStyles
    .Split(';', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries)
    .Where(i => !string.IsNullOrWhiteSpace(i)));
  }

  public StyleBuilder AddStyle(string style)
  {
    return AddRaw(style);
  }

  public StyleBuilder AddStyle(string prop, string value)
  {
    return AddRaw($"{prop}: {value}");
  }

  public StyleBuilder AddStyle(string prop, string value, bool when)
  {
    if (!when) return this;
    return AddStyle(prop, value);
  }

  public StyleBuilder AddStyle(string prop, string value, System.Func<bool> when)
  {
    // A null condition counts as false, so nothing is added.
    return AddStyle(prop, value, when?.Invoke() == true);
  }

  public string Build()
  {
    var styles = !string.IsNullOrWhiteSpace(this._userStyles) ? this._styles.Union([this._userStyles]) : this._styles;
    // Adds "; " after each entry and trims the last space, so "width: 10%" plus user "color: red"
    // yields "width: 10%; color: red;"; with no entries the result is null.
    return styles.Any() ? string.Concat(styles.Select(static s => $"{s}; ")).TrimEnd() : null;
  }

  public override string ToString() => Build();

  private StyleBuilder AddRaw(string style)
  {
    if (!string.IsNullOrWhiteSpace(style))
      _styles.Add(style.Trim().TrimEnd(';'));
    return this;
  }
}
