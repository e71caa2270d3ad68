/*
 * Holds the context menu container and measures an element's bounding rectangle, found by its id.
 */
namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu;

public interface IContextMenuService
{
    ContextMenuContainer Container { get; set; }

    Task<ContextMenu.BoundingClientRect> GetBoundingClientRect(string elementId);
}
