/*
 * Checks AbstractParentElement with a minimal parent. Parent cascades itself and renders, in a
 * section outside the cascade, whatever content a Part hands it. Part passes its child content
 * through Show and clears it with null on dispose, so removing the Part removes its content from
 * the section.
 */
using Bunit;
using com.evrivo.lib.BlazorComponents.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Xunit;

namespace com.evrivo.lib.BlazorComponents.Tests;

public class ParentElementTests : BunitContext
{
  public class Parent : ComponentBase
  {
    [Parameter] public RenderFragment ChildContent { get; set; }

    /// <summary>
    /// Content received from a child and rendered in the section. Null renders nothing.
    /// </summary>
    private RenderFragment _received;

    public void Show(RenderFragment content)
    {
      _received = content;
      // Show is called from a child rather than through parameters, so without this the parent
      // would not re-render.
      StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      // Cascading itself is how a Part reaches this Parent as its Layout.
      builder.OpenComponent<CascadingValue<Parent>>(0);
      builder.AddAttribute(1, "Value", this);
      builder.AddAttribute(2, "ChildContent", ChildContent);
      builder.CloseComponent();
      // The section sits apart from the cascaded child content, so the shown content appears here
      // and not where the Part is declared.
      builder.OpenElement(3, "section");
      builder.AddContent(4, _received);
      builder.CloseElement();
    }
  }

  public class Part : AbstractParentElement<Parent>
  {
    protected override void SetLayoutElement(RenderFragment childContent) => Layout?.Show(childContent);

    public override void Dispose() => Layout?.Show(null);
  }

  [Fact]
  public void SubclassHandsItsContentToTheCascadedParent()
  {
    bool shown = true;
    RenderFragment content = b => b.AddMarkupContent(0, "<b>contenu</b>");
    var cut = Render<Parent>(p => p.Add(c => c.ChildContent, b =>
    {
      // When shown is false the Part is left out of the tree, so the renderer disposes it.
      if (!shown) return;
      b.OpenComponent<Part>(0);
      b.AddAttribute(1, "ChildContent", content);
      b.CloseComponent();
    }));
    // The Part's content appears inside the parent's section.
    Assert.Equal("contenu", cut.Find("section b").TextContent);

    shown = false;
    // The re-render removes the Part, and its Dispose passes null, which empties the section.
    cut.Render();
    Assert.Empty(cut.FindAll("section b"));
  }
}
