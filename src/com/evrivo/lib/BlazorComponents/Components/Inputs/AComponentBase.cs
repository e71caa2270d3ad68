/*
 * Base for the typed inputs. It holds shared styling, placeholder and read-only parameters, a
 * Value/ValueChanged pair for two-way binding, and optional sync and async change and input hooks
 * that subclasses run after updating the value.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

public abstract class AComponentBase<T> : ComponentBase
{
    [Parameter] public string Class { get; set; }

    [Parameter] public string Style { get; set; }

    [Parameter] public T Value { get; set; }

    /// <summary>
    /// Writes only raise ValueChanged and leave Value as it is; the new value shows once the parent
    /// passes it back in.
    /// </summary>
    public T BoundValue
    {
        get
        {
            return this.Value;
        }
        set
        {
            this.ValueChanged.InvokeAsync(value);
        }
    }

    [Parameter] public EventCallback<T> ValueChanged { get; set; }

    [Parameter] public string Placeholder { get; set; }

    [Parameter] public bool ReadOnly { get; set; }

    [Parameter] public OnChangeMethod OnChange { get; set; }

    [Parameter] public OnChangeMethodAsync OnChangeAsync { get; set; }

    [Parameter] public OnInputMethod OnInput { get; set; }

    [Parameter] public OnInputMethodAsync OnInputAsync { get; set; }

    public string Id { get; } = Guid.NewGuid().ToString();

    public delegate void OnChangeMethod();

    public delegate Task OnChangeMethodAsync();

    public delegate void OnInputMethod();

    public delegate Task OnInputMethodAsync();

    /// <summary>
    /// Unlike BoundValue, this assigns Value first, so default(T) shows even before the parent
    /// reacts.
    /// </summary>
    public async Task Clear()
    {
        this.Value = default(T);
        await this.ValueChanged.InvokeAsync(this.Value);
        this.StateHasChanged();
    }

    public async Task UpdateView()
    {
        this.StateHasChanged();
        await Task.Delay(1);
    }
}
