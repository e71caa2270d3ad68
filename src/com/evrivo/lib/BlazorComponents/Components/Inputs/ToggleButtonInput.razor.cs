/*
 * Renders a two-state button whose class and label follow BoundValue. A click flips the value
 * unless ReadOnly is set, then runs the change and input callbacks. The readonly class is added
 * for display, but blocking the toggle is done in OnClick.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

public class ToggleButtonInput : AComponentBase<bool>, IToggleInput
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The two branches use separate sequence ranges (0–4 and 5–9), so switching state makes
        // Blazor replace the div instead of patching it.
        if (this.BoundValue)
        {
            builder.OpenElement(0, "div");
            // The readonly class is added alongside the caller's Class, and an empty string is
            // used otherwise.
            builder.AddAttribute(1, "class", "toggle-button-container toggle-enabled " + this.Class + " " + (this.ReadOnly ? "toggle-button-container-readonly" : ""));
            builder.AddAttribute<MouseEventArgs>(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(this.OnClick)));
            builder.AddAttribute(3, "b-xrse1eawyi");
            builder.AddMarkupContent(4, "\n        Activé\n    ");
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "toggle-button-container toggle-disabled " + this.Class + " " + (this.ReadOnly ? "toggle-button-container-readonly" : ""));
            builder.AddAttribute<MouseEventArgs>(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(this.OnClick)));
            builder.AddAttribute(8, "b-xrse1eawyi");
            builder.AddMarkupContent(9, "\n        Désactivé\n    ");
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Callbacks run in a fixed order: OnChange, OnChangeAsync, OnInput, OnInputAsync. Each runs
    /// only if set, and the async ones are awaited one after another.
    /// </summary>
    private async Task OnClick()
    {
        if (this.ReadOnly) return;
        this.BoundValue = !this.BoundValue;
        if (this.OnChange != null) this.OnChange();
        if (this.OnChangeAsync != null) await this.OnChangeAsync();
        if (this.OnInput != null) this.OnInput();
        if (this.OnInputAsync != null) await this.OnInputAsync();
    }
}
