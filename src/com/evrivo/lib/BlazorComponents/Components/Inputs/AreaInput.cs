/*
 * Multi-line text input. When editable it renders a textarea whose change and input events both
 * push the text up through BoundValue and then run their own hooks. When ReadOnly it renders a
 * plain div showing the value, with an extra disabled class.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

public class AreaInput : AComponentBase<string>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if(!this.ReadOnly)
        {
            builder.OpenElement(0, "textarea");
            builder.AddAttribute(1, "style", this.Style);
            builder.AddAttribute(2, "class", this.Class);
            builder.AddAttribute(3, "placeholder", this.Placeholder);
            builder.AddAttribute(4, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, this.OnChangeEvent));
            builder.AddAttribute(5, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, this.OnInputEvent));
            builder.AddAttribute(6, "value", this.Value);
            builder.AddContent(7, this.Value);
            builder.CloseElement();
            return;
        }

        // The read-only branch uses sequence numbers 8 to 11, distinct from the textarea's, so the
        // renderer's diff never mistakes one branch for the other.
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", this.Class + " disabled");
        builder.AddAttribute(10, "style", this.Style);
        builder.AddContent(11, this.Value);
        builder.CloseElement();
    }

    public async Task OnChangeEvent(ChangeEventArgs arg)
    {
        // A null event or null value is passed up as null, not as an empty string.
        this.BoundValue = arg?.Value?.ToString();
        this.OnChange?.Invoke();
        if(this.OnChangeAsync != null)
        {
            await this.OnChangeAsync.Invoke();
        }
    }

    private async Task OnInputEvent(ChangeEventArgs arg)
    {
        this.BoundValue = arg?.Value?.ToString();
        this.OnInput?.Invoke();
        if(this.OnInputAsync != null)
        {
            await this.OnInputAsync.Invoke();
        }
    }
}
