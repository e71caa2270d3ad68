/*
 * Names the mouse actions, clicks or hover, that can trigger a context menu.
 */
namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu.Enums;

public enum ETrigger
{
    RightClick,
    LeftClick,
    DbClick,
    Over
}
