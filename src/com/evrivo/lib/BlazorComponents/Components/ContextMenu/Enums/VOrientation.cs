/*
 * Names a vertical direction for placement: north, south, center or none.
 */
namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu.Enums;

public enum VOrientation
{
    North,
    South,
    Center,
    None
}
