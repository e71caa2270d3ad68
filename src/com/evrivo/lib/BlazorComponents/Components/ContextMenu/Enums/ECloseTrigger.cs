/*
 * Lists the ways a context menu can be closed: clicks inside or outside, or mouse leaving.
 */
namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu.Enums;

public enum ECloseTrigger
{
    ClickOut,
    ClickIn,
    ContextMouseOut,
    MouseOut
}
