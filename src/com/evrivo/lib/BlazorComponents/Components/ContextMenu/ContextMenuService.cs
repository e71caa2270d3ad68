/*
 * Loads a contextMenu.js module from the assembly's static content path on first use and calls it
 * to measure an element by id. It also exposes the menu container that ContextMenu registers open
 * menus in.
 */
using Microsoft.JSInterop;

namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu;

public class ContextMenuService : IContextMenuService
{
    /// <summary>
    /// Lazy starts the import only on the first measurement; later calls await the same cached
    /// task.
    /// </summary>
    private readonly Lazy<Task<IJSObjectReference>> _moduleTask;

    public ContextMenuContainer Container { get; set; }

    public ContextMenuService(IJSRuntime jsRuntime)
    {
        this._moduleTask =
            new Lazy<Task<IJSObjectReference>>(
                () => jsRuntime.InvokeAsync<IJSObjectReference>("import",
                    "./_content/" + this.GetType().Assembly.GetName().Name + "/contextMenu.js").AsTask());
    }

    public async Task<ContextMenu.BoundingClientRect> GetBoundingClientRect(
        string elementId)
    {
        var module = await this._moduleTask.Value;
        return await module.InvokeAsync<ContextMenu.BoundingClientRect>("getBoundingClientRect",
            new object?[] { elementId });
    }
}
