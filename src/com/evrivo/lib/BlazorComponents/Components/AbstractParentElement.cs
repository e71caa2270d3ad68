/*
 * Base for components that hand their child content to a cascaded parent: setting either the
 * layout or the content calls SetLayoutElement with the current content.
 */
using Microsoft.AspNetCore.Components;
using System;

namespace com.evrivo.lib.BlazorComponents.Components;

public abstract class AbstractParentElement<T> : ComponentBase, IDisposable where T : ComponentBase
{
  private T _layout;

  [CascadingParameter]
  public T Layout
  {
    get => _layout;
    set
    {
      if (_layout == value) return;
      _layout = value;
      SetLayoutElement(this.ChildContent);
    }
  }

  private RenderFragment _childContent;

  [Parameter]
  public RenderFragment ChildContent
  {
    get => _childContent;
    set
    {
      if (_childContent == value) return;
      _childContent = value;
      SetLayoutElement(_childContent);
    }
  }

  /// <summary>
  /// May run with null content or before Layout arrives, so implementations must handle both.
  /// </summary>
  protected abstract void SetLayoutElement(RenderFragment childContent);

  public abstract void Dispose();
}
