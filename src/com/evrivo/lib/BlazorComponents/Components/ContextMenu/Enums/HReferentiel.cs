/*
 * Names a horizontal reference point: left, center, right, or the cursor.
 */
namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu.Enums;

public enum HReferentiel
{
    Left,
    Center,
    Right,
    Cursor
}
