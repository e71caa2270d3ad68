/*
 * Reads and writes an element's content through a browser script module that is imported once, on
 * first use, and shared by every call. A caller first turns a rendered ElementReference into a
 * script object reference with GetIJSObjectReference. It then passes that reference to the get or
 * set method.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace com.evrivo.lib.BlazorComponents.JsInterop;

public class DomHelper : IAsyncDisposable, IDomHelper
{
  private readonly Lazy<Task<IJSObjectReference>> moduleTask;

  public DomHelper(IJSRuntime jsRuntime)
  {
    this.moduleTask = new(() => jsRuntime
      .InvokeAsync<IJSObjectReference>("import", "./_content/com.evrivo.lib.BlazorComponents/js/domHelper.js")
      .AsTask());
  }

  /// <summary>
  /// This class does not track or dispose the returned reference.
  /// </summary>
  public async ValueTask<IJSObjectReference> GetIJSObjectReference(ElementReference target)
  {
    var module = await this.moduleTask.Value;
    return await module.InvokeAsync<IJSObjectReference>("getIJSObjectReference", target);
  }

  public async ValueTask<string> GetContentElementReference(IJSObjectReference target)
  {
    var module = await this.moduleTask.Value;
    return await module.InvokeAsync<string>("getContentElementReference", target);
  }

  public async ValueTask SetContentElementReference(IJSObjectReference target, string content)
  {
    var module = await this.moduleTask.Value;
    await module.InvokeAsync<string>("setContentElementReference", target, content);
  }

  public async ValueTask DisposeAsync()
  {
    // Disposes the module only if some call imported it.
    if (this.moduleTask.IsValueCreated)
    {
      var module = await this.moduleTask.Value;
      await module.DisposeAsync();
    }
  }
}
