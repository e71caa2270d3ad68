/*
 * Calls a browser script module to show a prompt and return the typed answer; the module is
 * imported once, on first use, and released on disposal.
 */
using System;
using System.Threading.Tasks;
using Microsoft.JSInterop;

namespace com.evrivo.lib.BlazorComponents;

public class ExampleJsInterop : IAsyncDisposable
{
  private readonly Lazy<Task<IJSObjectReference>> moduleTask;

  public ExampleJsInterop(IJSRuntime jsRuntime)
  {
    moduleTask = new(() => jsRuntime
      .InvokeAsync<IJSObjectReference>("import", "./_content/com.evrivo.lib.BlazorComponents/exampleJsInterop.js")
      .AsTask());
  }

  public async ValueTask<string> Prompt(string message)
  {
    var module = await moduleTask.Value;
    return await module.InvokeAsync<string>("showPrompt", message);
  }

  public async ValueTask DisposeAsync()
  {
    // Disposing without any prior call does not import the module.
    if (moduleTask.IsValueCreated)
    {
      var module = await moduleTask.Value;
      await module.DisposeAsync();
    }
  }
}
