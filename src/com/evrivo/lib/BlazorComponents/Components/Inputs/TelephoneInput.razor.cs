/*
 * Phone-number text input. Each keystroke stores the raw text. On commit, and once after the first
 * render, the text goes to an external phone-number formatter, and the formatted result replaces
 * the bound value. A FormatException from the formatter is reported through OnException and
 * OnExceptionAsync and does not propagate.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

public class TelephoneInput : AComponentBase<string?>
{
    [Parameter]
    public OnExceptionMethod? OnException { get; set; }

    [Parameter]
    public OnExceptionMethodAsync? OnExceptionAsync { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "input");
        builder.AddAttribute(1, "type", "text");
        builder.AddAttribute(2, "style", Style);
        builder.AddAttribute(3, "class", Class + " " + (ReadOnly ? "disabled" : ""));
        builder.AddAttribute(4, "value", Value);
        builder.AddAttribute(5, "placeholder", Placeholder);
        builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeEvent));
        builder.AddAttribute(7, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInputEvent));
        builder.AddAttribute(8, "disabled", ReadOnly);
        builder.CloseElement();
    }

    public async Task OnChangeEvent(ChangeEventArgs arg)
    {
        string? val = arg?.Value?.ToString();

        await OnFormat(val);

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

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);

        if (firstRender)
        {
            // Formats the initial Value once, so a number supplied by the parent appears formatted
            // from the start.
            await OnFormat(Value);
        }
    }

    private async Task OnFormat(string? value)
    {
        // Null or empty text clears the bound value. Whitespace-only text still goes to the
        // formatter.
        if (!string.IsNullOrEmpty(value))
        {
            try
            {
                value = Doppelganger.Formator.Implementations.PhoneNumberFormatter.FormatePhoneNumber(value);

                // BoundValue is assigned only when formatting produced text different from the
                // current Value.
                if (value != Value) BoundValue = value;
            }
            catch (FormatException exception)
            {
                // On failure BoundValue is left unchanged, so any unformatted text stays. The sync
                // callback runs before the async one. Exceptions other than FormatException are
                // not caught.
                if(OnException is not null) OnException(exception);

                if (OnExceptionAsync is not null) await OnExceptionAsync(exception);
                return;
            }
        }
        else
        {
            BoundValue = null;
        }
    }

    public delegate void OnExceptionMethod(FormatException exception);
    public delegate Task OnExceptionMethodAsync(FormatException exception);
}
