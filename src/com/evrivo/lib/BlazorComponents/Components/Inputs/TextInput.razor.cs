/*
 * Plain text input paired with a datalist of suggestions. Both oninput and onchange copy the raw
 * text into BoundValue unchanged, then raise their sync callback followed by their async callback.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

public class TextInput : AComponentBase<string?>
{
    [Parameter]
    public List<string?> DataList { get; set; } = new List<string?>();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "input");
        builder.AddAttribute(1, "type", "text");
        builder.AddAttribute(2, "style", Style);
        builder.AddAttribute(3, "class", Class + " " + (ReadOnly ? "disabled" : ""));
        builder.AddAttribute(4, "value", Value);
        builder.AddAttribute(5, "placeholder", Placeholder);
        // The list attribute and the datalist id are both "data-" plus the inherited Id, which
        // ties the suggestions below to this input.
        builder.AddAttribute(6, "list", "data-" + Id);
        builder.AddAttribute(7, "disabled", ReadOnly);
        builder.AddAttribute(8, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeEvent));
        builder.AddAttribute(9, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInputEvent));
        builder.CloseElement();

        builder.AddMarkupContent(10, "\n\n");

        builder.OpenElement(11, "datalist");
        builder.AddAttribute(12, "id", "data-" + Id);

        // Each entry is used as both the option's value and its visible text. A null entry renders
        // an option with neither.
        foreach (string? option in DataList)
        {
            builder.OpenElement(13, "option");
            builder.AddAttribute(14, "value", option);
            builder.AddContent(15, option);
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    public async Task OnChangeEvent(ChangeEventArgs arg)
    {
        string? val = arg?.Value?.ToString();

        BoundValue = val;

        OnChange?.Invoke();

        if (OnChangeAsync is not null) await OnChangeAsync();
    }

    private async Task OnInputEvent(ChangeEventArgs arg)
    {
        string? val = arg?.Value?.ToString();

        BoundValue = val;

        OnInput?.Invoke();

        if (OnInputAsync is not null) await OnInputAsync();
    }
}
