/*
 * Checkbox bound to a bool. Its single change event sets BoundValue and then runs both the change
 * hooks and the input hooks, in that order.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

public class CheckBoxInput : AComponentBase<bool>, IToggleInput
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "input");
        builder.AddAttribute(1, "type", "checkbox");
        builder.AddAttribute(2, "style", this.Style);
        builder.AddAttribute(3, "class", this.Class + " " + (this.ReadOnly ? "disabled" : ""));
        builder.AddAttribute(4, "value", this.BoundValue);
        builder.AddAttribute(5, "checked", this.BoundValue);
        // ReadOnly sets the disabled attribute, so a read-only box raises no change event.
        builder.AddAttribute(6, "disabled", this.ReadOnly);
        builder.AddAttribute(7, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, this.OnChangeEvent));
        builder.CloseElement();
    }

    public async Task OnChangeEvent(ChangeEventArgs arg)
    {
        string v = arg?.Value?.ToString();
        // Blank text means unchecked. Otherwise bool.TryParse decides: it accepts "true" or
        // "false" in any case, and any other text leaves readValue false, so "on" gives false.
        if(string.IsNullOrWhiteSpace(v))
        {
            this.BoundValue = false;
        }
        else
        {
            bool readValue;
            bool.TryParse(v, out readValue);
            this.BoundValue = readValue;
        }

        this.OnChange?.Invoke();

        if(this.OnChangeAsync != null)
        {
            await this.OnChangeAsync.Invoke();
        }

        this.OnInput?.Invoke();

        if(this.OnInputAsync != null)
        {
            await this.OnInputAsync.Invoke();
        }
    }
}
