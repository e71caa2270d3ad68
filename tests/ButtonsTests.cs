/*
 * Renders the button components with bUnit and checks how each reacts to clicks and state changes,
 * using the markup and a click counter. Each test renders once, then re-renders with changed
 * parameters and looks at the same element again.
 */
using Bunit;
using com.evrivo.lib.BlazorComponents.Components.Buttons;
using com.evrivo.lib.BlazorComponents.Models.Enums;
using Xunit;

namespace com.evrivo.lib.BlazorComponents.Tests;

public class ButtonsTests : BunitContext
{
  [Fact]
  public void TextButtonIgnoresClicksWhenDisabled()
  {
    int clicks = 0;
    var cut = Render<TextButton>(p => p
      .Add(c => c.Text, "Envoyer")
      .Add(c => c.Class, "actif")
      .Add(c => c.DisabledClass, "inactif")
      .Add(c => c.OnClick, () => clicks++));
    cut.Find("div").Click();
    Assert.Equal(1, clicks);
    Assert.Equal("Envoyer", cut.Find("div").TextContent);

    // Re-rendering with only Disabled keeps the earlier parameters, so the text and classes stay
    // set.
    cut.Render(p => p.Add(c => c.Disabled, true));
    cut.Find("div").Click();
    // The disabled button ignores the click, so the count stays at 1.
    Assert.Equal(1, clicks);
    // When disabled, DisabledClass replaces Class after the fixed text-button class.
    Assert.Equal("text-button inactif", cut.Find("div").ClassName);
  }

  [Fact]
  public void CustomIconShowsItsStateAndClicksOnlyWhenEnabled()
  {
    int clicks = 0;
    var cut = Render<CustomIcon>(p => p.Add(c => c.Class, "fa fa-trash").Add(c => c.OnClick, () => clicks++));
    // In the enabled state the icon carries the click handler.
    cut.Find("i.custom-icon-enabled-icon").Click();
    Assert.Equal(1, clicks);

    cut.Render(p => p.Add(c => c.State, EIconButtonState.Disabled));
    // Disabled shows exactly one icon, and it has no onclick attribute, so clicks do nothing.
    Assert.Single(cut.FindAll("i"));
    Assert.False(cut.Find("i.custom-icon-disabled-icon").HasAttribute("onclick"));

    cut.Render(p => p.Add(c => c.State, EIconButtonState.Hidden));
    // Hidden still renders the icon, with the hidden class appended after the user's classes.
    Assert.Equal("fa fa-trash custom-icon-hidden-icon", cut.Find("i").ClassName);
  }

  [Fact]
  public void InfoCircleShowsItsTitleUntilHidden()
  {
    var cut = Render<InfoCircle>(p => p.Add(c => c.Title, "Aide"));
    Assert.Equal("Aide", cut.Find("i.fa-info-circle").GetAttribute("title"));
    // With IsShown off, the icon is removed from the markup instead of being styled away.
    cut.Render(p => p.Add(c => c.IsShown, false));
    Assert.Empty(cut.FindAll("i"));
  }

  [Fact]
  public void NavLinkWithCallbackReplacesTheCallbackUri()
  {
    var cut = Render<NavLinkWithCallback>(p => p
      .Add(c => c.Href, "/page?x=1&callbackUri=old")
      .Add(c => c.CallBackUri, "http://retour/"));
    Assert.Equal("/page?x=1&callbackUri=http%3A%2F%2Fretour%2F", cut.Find("a").GetAttribute("href"));

    cut.Render(p => p.Add(c => c.Href, "/page").Add(c => c.CallBackUri, null));
    Assert.Equal("/page?callbackUri=http%3A%2F%2Flocalhost%2F", cut.Find("a").GetAttribute("href"));
  }
}
