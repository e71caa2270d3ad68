/*
 * Renders a div that the browser can drag. On dragstart it records Data and Zone in the injected
 * DragAndDropService, where a drop target with the same Zone can read them.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace com.evrivo.lib.BlazorComponents.Components.DragAndDrop;

public class Draggable<T> : ComponentBase
{
	[Parameter]
	public RenderFragment? ChildContent { get; set; }

	[Parameter]
	public bool Enabled { get; set; } = true;

	[Parameter]
	public string Zone { get; set; }

	[Parameter]
	public T Data { get; set; }

	[Inject]
	private DragAndDropService DragAndDropService { get; set; }

	[Parameter]
	public string Style { get; set; }

	[Parameter]
	public string Class { get; set; }

	/// <summary>
	/// When disabled, nothing is recorded, so an earlier drag's data stays in the service unless a
	/// drop cleared it.
	/// </summary>
	private void OnDragStart()
	{
		if (!Enabled)
			return;

		DragAndDropService.StartDrag(Data, Zone);
	}

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // Drag rules are rendered as the string "true" or "false" so the attribute is always
        // present and explicit.
        builder.AddAttribute(1, "draggable", this.Enabled ? "true" : "false");
        builder.AddAttribute<DragEventArgs>(2, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, new Action(this.OnDragStart)));
        // The grab cursor is added only when enabled and is appended after the caller's Style.
        builder.AddAttribute(3, "style", this.Style + " " + (this.Enabled ? "cursor: grab;" : ""));
        builder.AddAttribute(4, "class", this.Class);
        builder.AddContent(5, this.ChildContent);
        builder.CloseElement();
    }
}
