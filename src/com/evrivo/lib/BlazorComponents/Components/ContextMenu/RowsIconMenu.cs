/*
 * Icon menu whose entries come as data: each RowsIconMenuContent becomes a RowsIconMenuRow inside
 * an IconMenu. The rows are tracked so that opening one row's submenu hides the others.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu
{
	public class RowsIconMenu : AContextMenu
	{
		[Parameter]
		public string Style { get; set; }
		[Parameter]
		public string Class { get; set; }
		[Parameter]
		public string FaIcon { get; set; }
		[Parameter]
		public string StyleMenu { get; set; } = "background-color: white; border: 1px solid #a8a8a8";
		[Parameter]
		public List<RowsIconMenuContent> Content { get; set; } = new List<RowsIconMenuContent>();

		/// <summary>
		/// Each captured row reference first replaces any earlier one with the same Id and drops
		/// rows whose content is no longer in Content, then is added. If Content shrinks from A,B,C
		/// to A,C, the next capture removes B.
		/// </summary>
		private RowsIconMenuRow _row { set { _rows.RemoveAll(r => r.Content.Id == value.Content.Id || !Content.Contains(r.Content)); _rows.Add(value); } }
		private List<RowsIconMenuRow> _rows = new List<RowsIconMenuRow>();

		private async Task HideAll(string Id = "")
		{
			// Hides every tracked row except the one whose Id matches, all at once; with rows A,
			// B, C and Id "B", A and C are hidden.
			await Task.WhenAll(_rows.Where(r => r.Content.Id != Id).Select(r => r.Hide()));
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<IconMenu>(0);
			builder.AddAttribute(1, "FaIcon", FaIcon);
			builder.AddAttribute(2, "HorizontalReferentiel", HorizontalReferentiel);
			builder.AddAttribute(3, "VerticalReferentiel", VerticalReferentiel);
			builder.AddAttribute(4, "VertialOrientation", VertialOrientation);
			builder.AddAttribute(5, "HorizontalOrientation", HorizontalOrientation);
			builder.AddAttribute(6, "Style", Style);
			builder.AddAttribute(7, "Class", Class);
			builder.AddAttribute(8, "Trigger", Trigger);
			builder.AddAttribute(9, "CloseTrigger", CloseTrigger);
			builder.AddAttribute(10, "OnShow", EventCallback.Factory.Create(this, OnShow));
			builder.AddAttribute(11, "OnHide", EventCallback.Factory.Create(this, OnHide));
			builder.AddAttribute(12, "ChildContent", (RenderFragment)(contentBuilder =>
			{
				contentBuilder.OpenElement(13, "div");
				contentBuilder.AddAttribute(14, "style", StyleMenu);
				foreach (RowsIconMenuContent content in Content)
				{
					contentBuilder.OpenComponent<RowsIconMenuRow>(15);
					contentBuilder.AddAttribute(16, "Content", content);
					contentBuilder.AddAttribute(17, "StyleMenu", StyleMenu);
					// The foreach variable is fresh on each pass, so each row's callback keeps its
					// own content Id.
					contentBuilder.AddAttribute(18, "OnShow", EventCallback.Factory.Create(this, () => HideAll(content.Id)));
					contentBuilder.AddComponentReferenceCapture(19, value => _row = (RowsIconMenuRow)value);
					contentBuilder.CloseComponent();
				}
				contentBuilder.CloseElement();
			}));
			// Keeps the IconMenu in the inherited _contextMenu field.
			builder.AddComponentReferenceCapture(20, value => _contextMenu = (IconMenu)value);
			builder.CloseComponent();
		}
	}
}
