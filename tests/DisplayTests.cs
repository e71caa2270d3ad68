/*
 * Renders the display and container components with bUnit and checks their classes, inline styles
 * and shown text as parameters change. FakeProgressBar's methods are called through InvokeAsync so
 * they run on the renderer's dispatcher and re-render.
 */
using Bunit;
using com.evrivo.lib.BlazorComponents.Components.Container;
using com.evrivo.lib.BlazorComponents.Components.Display;
using Xunit;

namespace com.evrivo.lib.BlazorComponents.Tests;

public class DisplayTests : BunitContext
{
  [Fact]
  public void ProgressBarShowsThePercentOrItsText()
  {
    var cut = Render<ProgressBar>(p => p.Add(c => c.Progress, 1).Add(c => c.Max, 3).Add(c => c.Class, "large 9bad"));
    // The class 9bad is dropped because it starts with a digit. The class large follows the fixed
    // outer-bar class.
    Assert.Equal("outer-bar large", cut.Find("div").ClassName);
    // 1 of 3 gives 33%, with no fractional part shown.
    Assert.Equal("width: 33%;", cut.Find(".inner-bar").GetAttribute("style"));
    Assert.Equal("33%", cut.Find(".inner-text").TextContent.Trim());

    // A Text parameter replaces the percentage in the inner text.
    cut.Render(p => p.Add(c => c.Text, "Chargement"));
    Assert.Equal("Chargement", cut.Find(".inner-text").TextContent.Trim());
  }

  [Fact]
  public async Task FakeProgressBarStartsFinishesAndResets()
  {
    var cut = Render<FakeProgressBar>(p => p.Add(c => c.FakeDuration, 10));
    string style() => cut.Find(".inner-bar").GetAttribute("style");

    await cut.InvokeAsync(() => cut.Instance.Start());
    // Start animates towards 99% over FakeDuration seconds, and Finished then jumps to 100% in 100
    // ms.
    Assert.Equal("width: 99%; transition-duration: 10s;", style());
    await cut.InvokeAsync(() => cut.Instance.Finished());
    Assert.Equal("width: 100%; transition-duration: 100ms;", style());
    await cut.InvokeAsync(() => cut.Instance.Reset());
    // Reset's style keeps the earlier declarations. The later transition-duration: 0s and width: 0
    // win in CSS, so the bar empties without animating.
    Assert.Equal("width: 0%; transition-duration: 10s; transition-duration: 0s; width: 0;", style());
  }

  [Fact]
  public void ConditionalDisplayBlockShowsItsContentOnlyWhenTheConditionHolds()
  {
    bool shown = false;
    // ShowDataCondition is a function read at render time, so changing the captured flag only
    // shows after a re-render.
    var cut = Render<ConditionalDisplayBlock>(p => p
      .Add(c => c.ShowDataCondition, () => shown)
      .AddChildContent("<p>contenu</p>"));
    Assert.Empty(cut.FindAll("p"));

    shown = true;
    // Re-render with unchanged parameters so the condition is read again.
    cut.Render();
    Assert.Equal("contenu", cut.Find("p").TextContent);
  }

  [Fact]
  public void InputContainerMarksARequiredName()
  {
    var cut = Render<InputContainer>(p => p.Add(c => c.Name, "Nom").AddChildContent("<input />"));
    Assert.Equal("Nom", cut.Find("label").TextContent);
    Assert.NotNull(cut.Find(".input-container-content input"));

    // Obligatoire appends " *" to the label text.
    cut.Render(p => p.Add(c => c.Obligatoire, true));
    Assert.Equal("Nom *", cut.Find("label").TextContent);
  }
}
