/*
 * Hosts the list of open context menus. On initialization it sets itself as the injected service's
 * Container, and AddMenu and RemoveMenu change the list and trigger a re-render. Each menu is
 * drawn in its own fixed-position div, stacked above the ones before it. When any menu closes on
 * outside clicks, a backdrop is drawn first; it catches clicks, wheel scrolls and right-clicks and
 * forwards them to every menu, newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu
{
	public class ContextMenuContainer : ComponentBase
	{
		[Inject]
		private IContextMenuService ContextMenuService { get; set; }

		private List<ContextMenu> ContextMenus { get; set; } = new List<ContextMenu>();

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// The backdrop exists only while at least one menu lists ClickOut as a close trigger,
			// and it also blocks the browser's own context menu.
			if (ContextMenus.Any(c => c.CloseTrigger.Contains(Enums.ECloseTrigger.ClickOut)))
			{
				builder.OpenElement(0, "div");
				builder.AddAttribute(1, "class", "background-menu");
				builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClickOutSide));
				builder.AddAttribute(3, "onwheel", EventCallback.Factory.Create<WheelEventArgs>(this, OnWheel));
				builder.AddAttribute(4, "oncontextmenu", EventCallback.Factory.Create<MouseEventArgs>(this, OnClickOutSide));
				builder.AddEventPreventDefaultAttribute(5, "oncontextmenu", true);
				builder.CloseElement();
			}

			for (int i = 0; i < ContextMenus.Count; i++)
			{
				ContextMenu r = ContextMenus[i];
				builder.OpenElement(6, "div");
				// z-index grows with the list index, so with two menus the first sits at 10000 and
				// the second at 10001, above it.
				builder.AddAttribute(7, "style", $"position: fixed; z-index: {10000 + i}; {r.MenuStyle}");
				builder.AddAttribute(8, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, r.OnMouseOut));
				builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, r.OnClickIn));
				builder.AddContent(10, r.Menu);
				builder.CloseElement();
			}
		}

		protected override void OnInitialized()
		{
			ContextMenuService.Container = this;
			base.OnInitialized();
		}

		public bool Exists(ContextMenu contextMenu)
		{
			// Matches on ContextId rather than on the instance, while RemoveMenu removes by
			// instance.
			return ContextMenus.Exists(c => c.ContextId == contextMenu.ContextId);
		}

		public void AddMenu(ContextMenu contextMenu)
		{
			ContextMenus.Add(contextMenu);
			StateHasChanged();
		}

		public void RemoveMenu(ContextMenu contextMenu)
		{
			ContextMenus.Remove(contextMenu);
			StateHasChanged();
		}

		private async Task OnClickOutSide(MouseEventArgs args)
		{
			// Copying into a stack pops the last-added menu first and keeps the loop valid if a
			// handler changes ContextMenus.
			Stack<ContextMenu> contextMenus = new Stack<ContextMenu>(ContextMenus);
			while (contextMenus.Any())
			{
				await contextMenus.Pop().OnClickOut(args);
			}
		}

		private async Task OnWheel(EventArgs arg)
		{
			Stack<ContextMenu> contextMenus = new Stack<ContextMenu>(ContextMenus);
			while (contextMenus.Any())
			{
				await contextMenus.Pop().OnWheel(arg);
			}
		}
	}
}
