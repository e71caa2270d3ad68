/*
 * Abstract base for context-menu components. It declares the offset, orientation, reference-point,
 * trigger and close-trigger parameters with their defaults. Toggle, Show and Hide forward to the
 * instance held in _contextMenu, so a subclass either sets that reference or overrides all three
 * methods.
 */
using com.evrivo.lib.BlazorComponents.Components.ContextMenu.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu;

public abstract class AContextMenu : ComponentBase
{
    /// <summary>
    /// The three virtual methods below call into this reference, so it must be assigned before any
    /// of them runs unless they are overridden.
    /// </summary>
    protected AContextMenu _contextMenu { get; set; }

    [Parameter]
    public string VOffset { get; set; } = "0px";

    [Parameter]
    public string HOffset { get; set; } = "0px";

    [Parameter]
    public ETrigger Trigger { get; set; } = ETrigger.RightClick;

    [Parameter]
    public List<ECloseTrigger> CloseTrigger { get; set; } = new();

    [Parameter]
    public HOrientation HorizontalOrientation { get; set; } = HOrientation.East;

    [Parameter]
    public VOrientation VertialOrientation { get; set; } = VOrientation.None;

    [Parameter]
    public HReferentiel HorizontalReferentiel { get; set; } = HReferentiel.Cursor;

    [Parameter]
    public VReferentiel VerticalReferentiel { get; set; } = VReferentiel.Cursor;

    [Parameter]
    public EventCallback OnShow { get; set; }

    [Parameter]
    public EventCallback OnHide { get; set; }

    public virtual async Task Toggle(MouseEventArgs args = null)
    {
        await this._contextMenu.Toggle(args);
    }

    public virtual async Task Show(MouseEventArgs? args = null)
    {
        await this._contextMenu.Show(args);
    }

    public virtual async Task Hide(MouseEventArgs args = null)
    {
        await this._contextMenu.Hide(args);
    }
}
