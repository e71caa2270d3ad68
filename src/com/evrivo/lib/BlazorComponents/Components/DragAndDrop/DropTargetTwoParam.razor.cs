/*
 * Works like the single-parameter drop target but also passes its own Data to Drop. This lets one
 * handler tell apart several targets in the same zone, for example which list or slot received the
 * item.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace com.evrivo.lib.BlazorComponents.Components.DragAndDrop;

public class DropTargetTwoParam<T, U> : ComponentBase
{
    [Parameter]
    public string Class { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public string Zone { get; set; }

    [Inject]
    private DragAndDropService DragAndDropService { get; set; }

    /// <summary>
    /// Defaults to an empty string, so the rendered style attribute is empty rather than null when
    /// none is given.
    /// </summary>
    [Parameter]
    public string Style { get; set; } = "";

    [Parameter]
    public Action<T, U> Drop { get; set; }

    [Parameter]
    public U Data { get; set; }

    /// <summary>
    /// The stored payload is cast to T and passed first, with this target's Data second. A payload
    /// of another type throws InvalidCastException, and the payload is cleared only after a
    /// successful call.
    /// </summary>
    private void OnDrop()
    {
        if (Drop is not null && DragAndDropService.Accepts(Zone) && DragAndDropService.Data != null)
        {
            Drop((T)DragAndDropService.Data, Data);
            DragAndDropService.ClearData();
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "ondragover", "event.preventDefault()");
        builder.AddAttribute<DragEventArgs>(2, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, new Action(this.OnDrop)));
        builder.AddAttribute(3, "style", this.Style);
        builder.AddAttribute(4, "class", this.Class);
        builder.AddContent(5, this.ChildContent);
        builder.CloseElement();
    }
}
