/*
 * Renders a switch made of a container, a moving inner element and a static button element. The
 * classes follow BoundValue and ReadOnly. A click flips the value unless ReadOnly is set, then
 * runs the change and input callbacks in order.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

public class ToggleSwitchInput : AComponentBase<bool>, IToggleInput
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // Unlike the button variant, the same div is kept for both states and only its class
        // changes, so Blazor patches the element in place.
        builder.AddAttribute(1, "class", "toggle-switch-container " + (this.BoundValue ? "toggle-enabled" : "toggle-disabled") + " " + this.Class + " " + (this.ReadOnly ? "toggle-switch-container-readonly" : ""));
        builder.AddAttribute<MouseEventArgs>(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(this.OnClick)));
        builder.AddAttribute(3, "b-xvzfvs4o4y");
        builder.OpenElement(4, "div");
        // The inner element's class switches between "baloonf" and "baloonb" with BoundValue.
        builder.AddAttribute(5, "class", "toggle-switch-baloon " + (this.BoundValue ? "baloonf" : "baloonb"));
        builder.AddAttribute(6, "b-xvzfvs4o4y");
        builder.CloseElement();
        builder.AddMarkupContent(7, "\n    <div class=\"toggle-switch-btn\" b-xvzfvs4o4y></div>");
        builder.CloseElement();
    }

    /// <summary>
    /// ReadOnly stops the flip and every callback. Otherwise OnChange, OnChangeAsync, OnInput and
    /// OnInputAsync run in that order, and each async one is awaited before the next.
    /// </summary>
    private async Task OnClick()
    {
        if (this.ReadOnly) return;
        this.BoundValue = !this.BoundValue;

        if (OnChange != null) OnChange();
        if (OnChangeAsync != null) await OnChangeAsync();
        if (OnInput != null) OnInput();
        if (OnInputAsync != null) await OnInputAsync();
    }
}
