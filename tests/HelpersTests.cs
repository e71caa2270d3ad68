/*
 * Unit-tests the style and class builders and the ParameterView change check, without rendering
 * anything.
 */
using com.evrivo.lib.BlazorComponents.Extensions;
using com.evrivo.lib.BlazorComponents.Helpers;
using Microsoft.AspNetCore.Components;
using Xunit;

namespace com.evrivo.lib.BlazorComponents.Tests;

public class HelpersTests
{
  [Fact]
  public void StyleBuilderJoinsStylesAndPutsUserStylesLast()
  {
    string style = new StyleBuilder("color: red;; margin:0")
      .AddStyle("width", "10%")
      .AddStyle("width: 10%;")
      .AddStyle("height", "1px", when: false)
      .AddStyle("top", "0", when: (Func<bool>)null)
      .Build();
    // The constructor's styles go last and empty declarations are dropped. Entries with a false or
    // null condition are left out, and the repeated width appears once.
    Assert.Equal("width: 10%; color: red; margin:0;", style);
    // Blank input gives null rather than an empty string, so Blazor writes no style attribute.
    Assert.Null(new StyleBuilder(" ").AddStyle("").Build());
  }

  [Fact]
  public void CssBuilderKeepsOnlyValidClassNamesOnce()
  {
    string css = new CssBuilder("outer-bar").AddClass(" a  1bad -x a ").AddClass(null).AddClass("b$").Build();
    // -x passes as an identifier, while 1bad and b$ fail. The duplicate a is kept once and null is
    // ignored.
    Assert.Equal("outer-bar a -x", css);
    Assert.Null(new CssBuilder(null).Build());
  }

  [Fact]
  public void DidParameterChangeComparesAnIncomingValue()
  {
    var parameters = ParameterView.FromDictionary(new Dictionary<string, object> { ["Value"] = 2 });
    // True only when the named parameter is present with a different value.
    Assert.True(parameters.DidParameterChange("Value", 1));
    Assert.False(parameters.DidParameterChange("Value", 2));
    // A parameter that is not present counts as unchanged.
    Assert.False(parameters.DidParameterChange("Autre", 1));
  }
}
