/*
 * Names a vertical reference point: top, middle, bottom, or the cursor.
 */
namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu.Enums;

public enum VReferentiel
{
    Top,
    Middle,
    Bottom,
    Cursor
}
