/*
 * Renders Text inside a clickable div whose class is "text-button" plus DisabledClass when
 * Disabled, or Class otherwise. Clicks reach OnClick only through Click, which drops them while
 * Disabled is true.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace com.evrivo.lib.BlazorComponents.Components.Buttons;

public class TextButton : ComponentBase
{
    [Parameter] public string Style { get; set; }

    [Parameter] public string Class { get; set; }

    [Parameter] public string Text { get; set; }

    [Parameter] public string DisabledClass { get; set; }

    [Parameter] public EventCallback OnClick { get; set; }

    [Parameter] public bool Disabled { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "text-button " + (this.Disabled ? this.DisabledClass : this.Class));
        builder.AddAttribute(2, "style", "width: fit-content; " + this.Style);
        // The handler stays attached while disabled, so blocking clicks depends on the check
        // inside Click.
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create(this, this.Click));
        builder.AddContent(4, this.Text);
        builder.CloseElement();
    }

    private async Task Click()
    {
        if(Disabled)
        {
            return;
        }

        await this.OnClick.InvokeAsync();
    }
}
