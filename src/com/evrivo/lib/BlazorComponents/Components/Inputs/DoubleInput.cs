/*
 * Text box for an optional double. Only the change event commits a value: it parses the text into
 * BoundValue and runs the change hooks. The input event runs the input hooks without touching the
 * value.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Globalization;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

public class DoubleInput : AComponentBase<double?>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "input");
        builder.AddAttribute(1, "type", "text");
        builder.AddAttribute(2, "style", this.Style);
        builder.AddAttribute(3, "class", this.Class + " " + (this.ReadOnly ? "disabled" : ""));
        builder.AddAttribute(4, "value", this.Value);
        builder.AddAttribute(5, "placeholder", this.Placeholder);
        builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, this.OnChangeEvent));
        builder.AddAttribute(7, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, this.OnInputEvent));
        builder.AddAttribute(8, "disabled", this.ReadOnly);
        builder.AddAttribute(9, "max", double.MaxValue);
        builder.AddAttribute(10, "min", double.MinValue);
        builder.CloseElement();
    }

    public async Task OnChangeEvent(ChangeEventArgs arg)
    {
        string v = arg?.Value?.ToString();
        // Blank text clears the value to null, as does any text that fails to parse.
        if(string.IsNullOrWhiteSpace(v))
        {
            this.BoundValue = null;
        }
        else
        {
            // The comma swap lets "3,5" parse as 3.5, but it also turns "1,234" into 1.234 rather
            // than 1234.
            v = v.Replace(",", ".");
            double o = 0.0;
            // NumberStyles.Float allows surrounding spaces, a sign, a decimal point and an
            // exponent, but no thousands separators, so " -1.5e3 " gives -1500.
            this.BoundValue = double.TryParse(v, NumberStyles.Float, CultureInfo.GetCultureInfo("en-US"), out o) ? o : null;
        }

        this.OnChange?.Invoke();
        if(this.OnChangeAsync != null)
        {
            await this.OnChangeAsync.Invoke();
        }
    }

    private async Task OnInputEvent(ChangeEventArgs arg)
    {
        this.OnInput?.Invoke();
        if(this.OnInputAsync != null)
        {
            await this.OnInputAsync.Invoke();
        }
    }
}
