/*
 * Wraps its Context content in a div and opens a menu when the configured Trigger event fires on
 * that div. Opening calls BuildStyle, which reads the div's on-screen rectangle through the
 * injected service. It then picks an anchor point from the reference settings and turns that point
 * into CSS position text stored in MenuStyle. Show and Hide register or unregister this instance
 * in the service's shared container, fire OnShow or OnHide, and track visibility. Close events
 * check CloseTrigger before hiding, except the wheel handler, which always hides.
 */
using com.evrivo.lib.BlazorComponents.Components.ContextMenu.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu;

public class ContextMenu : AContextMenu
{
    /// <summary>
    /// Receives the rectangle returned by the JavaScript getBoundingClientRect call, in viewport
    /// pixels.
    /// </summary>
    public class BoundingClientRect
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
        public double Left { get; set; }
    }

    /// <summary>
    /// A small point value used for anchor and hit-test arithmetic; Add and Sub return new values
    /// instead of changing this one.
    /// </summary>
    private struct Pos
    {
        public Pos(double x, double y)
        {
            Y = y;
            X = x;
        }

        public double X { get; set; }
        public double Y { get; set; }

        public Pos Add(Pos pos) => this.Add(pos.X, pos.Y);
        public Pos Add(double x, double y) => new Pos(this.X + x, this.Y + y);

        public Pos Sub(Pos pos) => this.Sub(pos.X, pos.Y);
        public Pos Sub(double x, double y) => new Pos(this.X - x, this.Y - y);

        /// <summary>
        /// Checks both axes, so a point counts as under or equal only when neither X nor Y is
        /// greater than the other point's value.
        /// </summary>
        public bool UnderOrEqual(Pos pos)
        {
            return (this.X <= pos.X) && (this.Y <= pos.Y);
        }

        public bool AboveOrEqual(Pos pos)
        {
            return (this.X >= pos.X) && (this.Y >= pos.Y);
        }
    }

    [Parameter]
    public string Style { get; set; }

    [Parameter]
    public string Class { get; set; }

    [Parameter]
    public RenderFragment Context { get; set; }

    [Parameter]
    public RenderFragment Menu { get; set; }

    [Inject]
    private IContextMenuService ContextMenuService { get; set; }

    private ContextMenuContainer ContextMenuContainer => this.ContextMenuService.Container;

    /// <summary>
    /// A new GUID for each instance; it becomes the div's DOM id and is the key used to measure
    /// that div from JavaScript.
    /// </summary>
    public string ContextId { get; private set; } = Guid.NewGuid().ToString();

    private bool _visible = false;
    /// <summary>
    /// Written only by BuildStyle; this class's own render tree never applies it, and it stays
    /// empty until a show or toggle receives mouse args.
    /// </summary>
    public string MenuStyle = "";
    /// <summary>
    /// Holds the last measured rectangle, which OnContextMouseOut reuses; it is all zeros until
    /// BuildStyle has run.
    /// </summary>
    private BoundingClientRect _dimensions = new();

    /// <summary>
    /// Builds the style here with the args, then calls Show or Hide without args, so the style is
    /// computed only once.
    /// </summary>
    public override async Task Toggle(MouseEventArgs? args = null)
    {
        if (args != null)
        {
            await this.BuildStyle(args);
        }

        if (this._visible)
        {
            await this.Hide();
        }
        else
        {
            await this.Show();
        }
    }

    public override async Task Show(MouseEventArgs? args = null)
    {
        // The container check makes a second Show a no-op while the menu is open, so OnShow does
        // not fire twice.
        if (this.ContextMenuContainer.Exists(this)) return;
        if (args != null)
        {
            await this.BuildStyle(args);
        }

        this.ContextMenuContainer.AddMenu(this);
        // OnShow runs before _visible becomes true, so a handler that reads visibility still sees
        // the old state.
        await this.OnShow.InvokeAsync();
        this._visible = true;
    }

    public override async Task Hide(MouseEventArgs? args = null)
    {
        // A no-op when this menu is not registered, so OnHide fires once per actual close.
        if (!this.ContextMenuContainer.Exists(this)) return;

        this.ContextMenuContainer.RemoveMenu(this);
        await this.OnHide.InvokeAsync();
        this._visible = false;
    }

    private async Task OnTrigger(MouseEventArgs args)
    {
        await this.Show(args);
    }

    public async Task OnClickIn(MouseEventArgs args)
    {
        // OnClickIn, OnClickOut and OnMouseOut are public and not wired in this render tree; each
        // hides only when its trigger is listed in CloseTrigger.
        if (!this.CloseTrigger.Contains(ECloseTrigger.ClickIn)) return;
        await this.Hide();
    }

    public async Task OnClickOut(MouseEventArgs args)
    {
        if (!this.CloseTrigger.Contains(ECloseTrigger.ClickOut)) return;
        await this.Hide();
    }

    /// <summary>
    /// Unlike the other close handlers, this one ignores CloseTrigger and hides on any wheel event
    /// over the context div.
    /// </summary>
    public async Task OnWheel(EventArgs arg)
    {
        await this.Hide();
    }

    /// <summary>
    /// Runs on mouseleave. It keeps the menu open if the pointer is still inside or on the edge of
    /// the last measured rectangle. For example, a rectangle X=100, Y=50, W=200, H=40 spans
    /// (100,50) to (300,90): leaving at (300,70) keeps it open, while (301,70) hides it.
    /// </summary>
    private async Task OnContextMouseOut(MouseEventArgs args)
    {
        if (!this.CloseTrigger.Contains(ECloseTrigger.ContextMouseOut)) return;
        var dimensionPos = new Pos(_dimensions.X, _dimensions.Y);
        var dimensionPosMax = new Pos(_dimensions.X + _dimensions.Width, _dimensions.Y + _dimensions.Height);
        var mousePos = new Pos(args.ClientX, args.ClientY);

        if (mousePos.AboveOrEqual(dimensionPos) && mousePos.UnderOrEqual(dimensionPosMax)) return;

        await this.Hide();
    }

    public async Task OnMouseOut(MouseEventArgs args)
    {
        if (!this.CloseTrigger.Contains(ECloseTrigger.MouseOut)) return;

        await this.Hide();
    }

    /// <summary>
    /// Measures the div first, because the Left, Center, Right, Top, Middle and Bottom reference
    /// points in GetMenuPos read _dimensions.
    /// </summary>
    private async Task BuildStyle(MouseEventArgs args)
    {
        this._dimensions = await ContextMenuService.GetBoundingClientRect(ContextId);

        var dimensions = new Pos(_dimensions.X, _dimensions.Y);
        var mousePos = new Pos(args.ClientX, args.ClientY);
        var menuPos = await GetMenuPos(mousePos, dimensions);

        var vertical = GetCssVertialOrientation(menuPos);
        var horizontal = GetCssHorizontalOrientation(menuPos);
        var transform = ";";

        // Centered orientations add a translate, and a different transform is chosen when both
        // axes are centered or only one is.
        if (VertialOrientation == VOrientation.Center & HorizontalOrientation == HOrientation.Center)
            transform = $"transform: translate(50%, 50%);";
        else if (VertialOrientation == VOrientation.Center)
            transform = $"transform: translateY(50%);";
        else if (HorizontalOrientation == HOrientation.Center)
            transform = $"transform: translateX(50%);";

        this.MenuStyle = string.Join("; ", vertical, horizontal, transform);
    }

    /// <summary>
    /// Chooses each axis separately from either the cursor or a point on the measured rectangle.
    /// For example, with X=100, Width=200 and HReferentiel.Center, x is 200; with Y=50, Height=40
    /// and VReferentiel.Bottom, y is 90. Any other enum value throws ArgumentOutOfRangeException.
    /// </summary>
    private async Task<Pos> GetMenuPos(Pos cursor, Pos context)
    {
        var x = HorizontalReferentiel switch
        {
            HReferentiel.Left => context.X,
            HReferentiel.Center => context.X + (_dimensions.Width / 2),
            HReferentiel.Right => context.X + _dimensions.Width,
            HReferentiel.Cursor => cursor.X,
            _ => throw new ArgumentOutOfRangeException()
        };

        var y = VerticalReferentiel switch
        {
            VReferentiel.Top => context.Y,
            VReferentiel.Middle => context.Y + (_dimensions.Height / 2),
            VReferentiel.Bottom => context.Y + _dimensions.Height,
            VReferentiel.Cursor => cursor.Y,
            _ => throw new ArgumentOutOfRangeException()
        };
        return new Pos(x, y);
    }

    /// <summary>
    /// The ":0" format rounds the coordinate to a whole number, so 199.6 becomes "200px". HOffset
    /// is inserted as raw CSS text. For example, East with x=200 and HOffset "10px" gives "left:
    /// calc(200px + 10px); right: auto;".
    /// </summary>
    private string GetCssHorizontalOrientation(Pos menu)
    {
        return HorizontalOrientation switch
        {
            //@NOTE: position relative to the right of the screen, with the menu on the left
            HOrientation.West => $"left: auto; right: calc(100vw - {menu.X:0}px + {HOffset});",

            //@NOTE: position relative to the left of the screen, with the menu on the right
            HOrientation.East => $"left: calc({menu.X:0}px + {HOffset}); right: auto;",

            //@NOTE: position relative to the right of the screen, with the menu on center
            HOrientation.Center => $"left: auto; right: calc(100vw - {menu.X:0}px + {HOffset});",

            HOrientation.None => $"left: calc({menu.X:0}px + {HOffset});",

            _ => throw new ArgumentOutOfRangeException()
        };
    }

    /// <summary>
    /// North and Center anchor the menu's bottom edge at y measured from the viewport bottom, and
    /// South anchors its top edge; None adds no vertical rule.
    /// </summary>
    private string GetCssVertialOrientation(Pos menu)
    {
        return VertialOrientation switch
        {
            VOrientation.North => $"top: auto; bottom: calc(100vh - {menu.Y:0}px + {VOffset});",
            VOrientation.South => $"top: calc({menu.Y:0}px + {VOffset}); bottom: auto;",
            VOrientation.Center => $"top: auto; bottom: calc(100vh - {menu.Y:0}px + {VOffset});",
            VOrientation.None => "",

            _ => throw new ArgumentOutOfRangeException()
        };
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", this.ContextId);
        // Every event attribute is always emitted, and non-matching triggers get a do-nothing
        // callback, so the sequence numbers stay fixed whichever Trigger is set.
        builder.AddAttribute(2, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, this.Trigger == ETrigger.DbClick ? new Func<MouseEventArgs, Task>(this.OnTrigger) : _ => Task.CompletedTask));
        builder.AddAttribute(3, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, this.Trigger == ETrigger.Over ? new Func<MouseEventArgs, Task>(this.OnTrigger) : _ => Task.CompletedTask));
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, this.Trigger == ETrigger.LeftClick ? new Func<MouseEventArgs, Task>(this.OnTrigger) : _ => Task.CompletedTask));
        builder.AddAttribute(5, "oncontextmenu", EventCallback.Factory.Create<MouseEventArgs>(this, this.Trigger == ETrigger.RightClick ? new Func<MouseEventArgs, Task>(this.OnTrigger) : _ => Task.CompletedTask));
        // Suppresses the browser's own context menu only when right-click is the trigger.
        builder.AddEventPreventDefaultAttribute(6, "oncontextmenu", this.Trigger == ETrigger.RightClick);
        builder.AddAttribute(7, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, this.CloseTrigger.Contains(ECloseTrigger.ContextMouseOut) ? new Func<MouseEventArgs, Task>(this.OnContextMouseOut) : _ => Task.CompletedTask));
        builder.AddAttribute(8, "onwheel", EventCallback.Factory.Create<WheelEventArgs>(this, new Func<WheelEventArgs, Task>(this.OnWheel)));
        builder.AddAttribute(9, "class", this.Class);
        // Fit-content sizing makes the measured rectangle match the Context content rather than
        // the full available width.
        builder.AddAttribute(10, "style", "height: fit-content; width: fit-content; " + this.Style);
        builder.AddContent(11, this.Context);
        builder.CloseElement();
    }
}
