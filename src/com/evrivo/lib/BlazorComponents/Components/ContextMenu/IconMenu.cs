/*
 * Context menu opened from a Font Awesome icon. It passes its inherited trigger, close and
 * positioning settings and its show and hide callbacks to a ContextMenu. The icon becomes that
 * menu's Context, and ChildContent becomes its Menu.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu
{
	public class IconMenu : AContextMenu
	{
		[Parameter]
		public string Style { get; set; }
		[Parameter]
		public string Class { get; set; }
		[Parameter]
		public string IconStyle { get; set; }
		[Parameter]
		public string IconClass { get; set; }
		[Parameter]
		public RenderFragment ChildContent { get; set; }
		[Parameter]
		public string FaIcon { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "icon-menu-icon-container");
			builder.OpenComponent<ContextMenu>(2);
			builder.AddAttribute(3, "Class", Class);
			builder.AddAttribute(4, "Style", Style);
			builder.AddAttribute(5, "Trigger", Trigger);
			builder.AddAttribute(6, "CloseTrigger", CloseTrigger);
			builder.AddAttribute(7, "HorizontalReferentiel", HorizontalReferentiel);
			builder.AddAttribute(8, "VerticalReferentiel", VerticalReferentiel);
			builder.AddAttribute(9, "VertialOrientation", VertialOrientation);
			builder.AddAttribute(10, "HorizontalOrientation", HorizontalOrientation);
			builder.AddAttribute(11, "OnShow", EventCallback.Factory.Create(this, OnShow));
			builder.AddAttribute(12, "OnHide", EventCallback.Factory.Create(this, OnHide));
			// Sequence numbers inside the fragment lambdas carry on from the outer numbering, and
			// each number must stay tied to one position in the code for Blazor's diffing.
			builder.AddAttribute(13, "Context", (RenderFragment)(contextBuilder =>
			{
				contextBuilder.OpenElement(14, "i");
				// With FaIcon "fa-bars" and IconClass "big", the class is "fa fa-bars navbar-icon
				// big"; a null IconClass leaves a trailing space.
				contextBuilder.AddAttribute(15, "class", $"fa {FaIcon} navbar-icon {IconClass}");
				contextBuilder.AddAttribute(16, "style", IconStyle);
				contextBuilder.CloseElement();
			}));
			builder.AddAttribute(17, "Menu", (RenderFragment)(menuBuilder =>
			{
				menuBuilder.AddContent(18, ChildContent);
			}));
			// Stores the rendered ContextMenu in the inherited _contextMenu field after each
			// render.
			builder.AddComponentReferenceCapture(19, value => _contextMenu = (ContextMenu)value);
			builder.CloseComponent();
			builder.CloseElement();
		}
	}
}
