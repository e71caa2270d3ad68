/*
 * Renders a numeric HTML input bound to a nullable long. The browser text is parsed on every
 * keystroke and again on commit, and the inherited synchronous and asynchronous callbacks are
 * raised after each parse.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Globalization;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

public class LongInput : AComponentBase<long?>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "input");
        builder.AddAttribute(1, "type", "number");
        builder.AddAttribute(2, "step", "1");
        builder.AddAttribute(3, "style", Style);
        builder.AddAttribute(4, "class", Class + " " + (ReadOnly ? "disabled" : ""));
        builder.AddAttribute(5, "value", Value);
        builder.AddAttribute(6, "placeholder", Placeholder);
        builder.AddAttribute(7, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeEvent));
        builder.AddAttribute(8, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInputEvent));
        builder.AddAttribute(9, "disabled", ReadOnly);
        // min and max mirror the long range, so the browser's own number checks stay within what
        // long can hold.
        builder.AddAttribute(10, "max", long.MaxValue);
        builder.AddAttribute(11, "min", long.MinValue);
        builder.CloseElement();
    }

    /// <summary>
    /// Blank text clears the value. Otherwise the text is parsed with en-US Number style, so
    /// "1,234" gives 1234, and a value too large for long, such as "10000000000000000000", gives
    /// null. The sync callback runs before the async one.
    /// </summary>
    public async Task OnChangeEvent(ChangeEventArgs arg)
    {
        string? val = arg?.Value?.ToString();

        if (string.IsNullOrWhiteSpace(val))
        {
            BoundValue = null;
        }
        else
        {
            long parsed = 0;
            BoundValue = long.TryParse(val, NumberStyles.Number, CultureInfo.GetCultureInfo("en-US"), out parsed) ? parsed : null;
        }

        OnChange?.Invoke();

        if (OnChangeAsync is not null) await OnChangeAsync();
    }

    private async Task OnInputEvent(ChangeEventArgs arg)
    {
        string? val = arg?.Value?.ToString();

        if (string.IsNullOrWhiteSpace(val))
        {
            BoundValue = null;
        }
        else
        {
            long parsed = 0;
            // This handler uses the default integer style and the current culture, unlike the
            // change handler. So "1,234" gives null here, and gives 1234 once the change event
            // parses it.
            BoundValue = long.TryParse(val, out parsed) ? parsed : null;
        }

        OnInput?.Invoke();

        if (OnInputAsync is not null) await OnInputAsync();
    }
}
