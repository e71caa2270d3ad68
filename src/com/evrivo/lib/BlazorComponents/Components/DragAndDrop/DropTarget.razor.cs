using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace com.evrivo.lib.BlazorComponents.Components.DragAndDrop;

public class DropTarget<T> : ComponentBase
{
	[Parameter]
	public RenderFragment? ChildContent { get; set; }

	[Parameter]
	public string Zone { get; set; }

	[Inject]
	private DragAndDropService DragAndDropService { get; set; }

	[Parameter]
	public string Style { get; set; }

	[Parameter]
	public string Class { get; set; }

	[Parameter]
	public Action<T> Drop { get; set; }

	private void OnDrop()
	{
		if (Drop is not null && DragAndDropService.Accepts(Zone) && DragAndDropService.Data != null)
		{
			Drop((T)DragAndDropService.Data);
			DragAndDropService.ClearData();
		}
	}

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "ondragover", "event.preventDefault()");
        __builder.AddAttribute<DragEventArgs>(2, "ondrop", EventCallback.Factory.Create<DragEventArgs>((object) this, new Action(this.OnDrop)));
        __builder.AddAttribute(3, "style", this.Style);
        __builder.AddAttribute(4, "class", this.Class);
        __builder.AddContent(5, this.ChildContent);
        __builder.CloseElement();
    }
}
