/*
 * Renders one entry of a row menu and, recursively, its submenu. An entry with SubContent becomes
 * a ContextMenu that opens on hover, with the entry as its anchor and child RowsIconMenuRow
 * components as its menu. An entry without SubContent is a plain clickable span. The parent's
 * OnShow is passed to the submenu so the parent can hide sibling rows, and each row tracks its own
 * children the same way at deeper levels.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu
{
	public class RowsIconMenuRow : ComponentBase
	{
		[Parameter]
		public RowsIconMenuContent Content { get; set; } = new RowsIconMenuContent();
		[Parameter]
		public string StyleMenu { get; set; }
		[Parameter]
		public EventCallback OnShow { get; set; }

		private ContextMenu _contextMenu;
		/// <summary>
		/// Same bookkeeping as in RowsIconMenu, but checked against Content.SubContent: a row
		/// captured for Id X replaces the earlier one for X, and stale children are dropped.
		/// </summary>
		private RowsIconMenuRow _row { set { _rows.RemoveAll(r => r.Content.Id == value.Content.Id || !Content.SubContent.Contains(r.Content)); _rows.Add(value); } }
		private List<RowsIconMenuRow> _rows = new List<RowsIconMenuRow>();

		private async Task HideAll(string Id = "")
		{
			await Task.WhenAll(_rows.Where(r => r.Content.Id != Id).Select(r => r.Hide()));
		}

		public async Task Hide()
		{
			// Leaf rows never capture a ContextMenu, so for them there is nothing to hide.
			if (_contextMenu == null) { return; }
			// Hides the child rows first, which in turn hide theirs, and only then closes this
			// row's own menu.
			await HideAll();
			await _contextMenu.Hide(null);
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			if (Content.SubContent.Any())
			{
				builder.OpenComponent<ContextMenu>(0);
				// The submenu is placed with the Top and Right referentials and the South and East
				// orientations; it opens on hover (Over) and closes on ClickOut.
				builder.AddAttribute(1, "VerticalReferentiel", Enums.VReferentiel.Top);
				builder.AddAttribute(2, "HorizontalReferentiel", Enums.HReferentiel.Right);
				builder.AddAttribute(3, "VertialOrientation", Enums.VOrientation.South);
				builder.AddAttribute(4, "HorizontalOrientation", Enums.HOrientation.East);
				builder.AddAttribute(5, "Trigger", Enums.ETrigger.Over);
				builder.AddAttribute(6, "CloseTrigger", new List<Enums.ECloseTrigger>()
				{
					Enums.ECloseTrigger.ClickOut
				});
				// Forwards the parent's OnShow unchanged, so opening this submenu makes the parent
				// hide this row's siblings.
				builder.AddAttribute(7, "OnShow", EventCallback.Factory.Create(this, OnShow));
				builder.AddAttribute(8, "Style", "width: 100%");
				builder.AddAttribute(9, "Context", (RenderFragment)(contextBuilder =>
				{
					contextBuilder.OpenElement(10, "span");
					// OnClick is optional; when it is null, a click does nothing.
					contextBuilder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { Content.OnClick?.Invoke(); }));
					contextBuilder.AddAttribute(12, "class", "context-menu-item " + Content.Class);
					contextBuilder.AddAttribute(13, "style", Content.Style);
					contextBuilder.AddAttribute(14, "title", Content.Label);
					// BlankSpace renders an empty icon box, an empty string renders no icon, and
					// any other value is used as the image source.
					if (Content.Icon == RowsIconMenuContent.BlankSpace)
					{
						contextBuilder.AddMarkupContent(15, "<div class=\"context-menu-icon\"></div>");
					}
					else if (Content.Icon != "")
					{
						contextBuilder.OpenElement(16, "img");
						contextBuilder.AddAttribute(17, "class", "context-menu-icon");
						contextBuilder.AddAttribute(18, "src", Content.Icon);
						contextBuilder.AddAttribute(19, "alt");
						contextBuilder.CloseElement();
					}
					contextBuilder.OpenElement(20, "span");
					contextBuilder.AddAttribute(21, "class", "context-menu-label");
					contextBuilder.AddContent(22, Content.Label);
					contextBuilder.CloseElement();
					// The chevron marks entries that open a submenu; leaf entries omit it.
					contextBuilder.AddMarkupContent(23, "\n                <i class=\"fa fa-chevron-right\"></i>");
					contextBuilder.CloseElement();
				}));
				builder.AddAttribute(24, "Menu", (RenderFragment)(menuBuilder =>
				{
					menuBuilder.OpenElement(25, "div");
					menuBuilder.AddAttribute(26, "style", StyleMenu);
					foreach (RowsIconMenuContent subContent in Content.SubContent)
					{
						menuBuilder.OpenComponent<RowsIconMenuRow>(27);
						menuBuilder.AddAttribute(28, "Content", subContent);
						menuBuilder.AddAttribute(29, "StyleMenu", StyleMenu);
						menuBuilder.AddAttribute(30, "OnShow", EventCallback.Factory.Create(this, () => HideAll(subContent.Id)));
						menuBuilder.AddComponentReferenceCapture(31, value => _row = (RowsIconMenuRow)value);
						menuBuilder.CloseComponent();
					}
					menuBuilder.CloseElement();
				}));
				builder.AddComponentReferenceCapture(32, value => _contextMenu = (ContextMenu)value);
				builder.CloseComponent();
				// Returning here stops the leaf span below from being drawn as well.
				return;
			}

			builder.OpenElement(33, "span");
			builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { Content.OnClick?.Invoke(); }));
			builder.AddAttribute(35, "class", "context-menu-item " + Content.Class);
			builder.AddAttribute(36, "style", Content.Style);
			builder.AddAttribute(37, "title", Content.Label);
			// Same icon rules as for the submenu anchor above.
			if (Content.Icon == RowsIconMenuContent.BlankSpace)
			{
				builder.AddMarkupContent(38, "<div class=\"context-menu-icon\"></div>");
			}
			else if (Content.Icon != "")
			{
				builder.OpenElement(39, "img");
				builder.AddAttribute(40, "class", "context-menu-icon");
				builder.AddAttribute(41, "src", Content.Icon);
				builder.AddAttribute(42, "alt");
				builder.CloseElement();
			}
			builder.OpenElement(43, "span");
			builder.AddAttribute(44, "class", "context-menu-label");
			builder.AddContent(45, Content.Label);
			builder.CloseElement();
			builder.CloseElement();
		}
	}
}
