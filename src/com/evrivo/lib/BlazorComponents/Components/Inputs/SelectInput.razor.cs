/*
 * Renders an HTML select from a list of label/value pairs of any type. Each value goes through
 * JSON both ways, because the browser only carries strings. An option is marked selected when its
 * value's ToString equals Value's. On change, the posted JSON is deserialized back into Value,
 * then ValueChanged, OnChange and OnChangeAsync run in that order. When Disabled, the same options
 * render without a change handler.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Newtonsoft.Json;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

public class SelectInput<TValue> : ComponentBase
{
    [Parameter]
    public IEnumerable<SelectInputItem> Datas { get; set; } = new List<SelectInputItem>();

    [Parameter]
    public OnChangeMethod? OnChange { get; set; }

    [Parameter]
    public OnChangeMethodAsync? OnChangeAsync { get; set; }

    [Parameter]
    public bool StartEmptyValue { get; set; }

    [Parameter]
    public TValue? Value { get; set; }

    [Parameter]
    public EventCallback<TValue?> ValueChanged { get; set; }

    [Parameter]
    public string? SelectStyle { get; set; }

    [Parameter]
    public string? OptionStyle { get; set; }

    [Parameter]
    public string? SelectClass { get; set; }

    [Parameter]
    public string? OptionClass { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The disabled and enabled branches use separate sequence ranges, 0–9 and 10–20, because
        // they build different structures.
        if (Disabled)
        {
            builder.OpenElement(0, "select");
            builder.AddAttribute(1, "style", SelectStyle);
            builder.AddAttribute(2, "class", SelectClass);
            builder.AddAttribute(3, "disabled");

            foreach (SelectInputItem item in Datas)
            {
                // Comparing ToString results avoids needing equality on TValue. It requires every
                // item to have a non-null Value, because ToString is called on it.
                bool selected = item.Value!.ToString() == Value?.ToString();

                builder.OpenElement(4, "option");
                builder.AddAttribute(5, "style", OptionStyle);
                builder.AddAttribute(6, "class", OptionClass);
                builder.AddAttribute(7, "value", JsonConvert.SerializeObject(item.Value));
                builder.AddAttribute(8, "selected", selected);
                builder.AddContent(9, item.Affichage);
                builder.CloseElement();
            }

            builder.CloseElement();
            return;
        }

        builder.OpenElement(10, "select");
        builder.AddAttribute(11, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, arg => selectChanged(arg)));
        builder.AddAttribute(12, "style", SelectStyle);
        builder.AddAttribute(13, "class", SelectClass);

        // The blank option has no value attribute, so selecting it posts its empty text.
        if (StartEmptyValue)
        {
            builder.OpenElement(14, "option");
            builder.CloseElement();
        }

        foreach (SelectInputItem item in Datas)
        {
            bool selected = item.Value!.ToString() == Value?.ToString();

            builder.OpenElement(15, "option");
            builder.AddAttribute(16, "style", OptionStyle);
            builder.AddAttribute(17, "class", OptionClass);
            // An int 3 is written as "3" and a string abc as "\"abc\"", so deserializing the
            // posted value restores the original type.
            builder.AddAttribute(18, "value", JsonConvert.SerializeObject(item.Value));
            builder.AddAttribute(19, "selected", selected);
            builder.AddContent(20, item.Affichage);
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    private async Task selectChanged(ChangeEventArgs args)
    {
        // ValueChanged is awaited before the plain callbacks run, so a parent bound to Value has
        // already updated by the time they run.
        Value = JsonConvert.DeserializeObject<TValue>(args.Value?.ToString() ?? "{}");
        await ValueChanged.InvokeAsync(Value);

        OnChange?.Invoke();

        if (OnChangeAsync is not null) await OnChangeAsync();
    }

    public class SelectInputItem
    {
        public string? Affichage { get; set; }
        public TValue? Value { get; set; }
    }

    public delegate void OnChangeMethod();
    public delegate Task OnChangeMethodAsync();
}
