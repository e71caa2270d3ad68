/*
 * Names a horizontal direction for placement: east, west, center or none.
 */
namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu.Enums;

public enum HOrientation
{
    East,
    West,
    Center,
    None
}
