/*
 * Turns a rendered element into a JS object reference, then reads or replaces that element's
 * content through it. Get the reference first and pass it to both content calls.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace com.evrivo.lib.BlazorComponents.JsInterop;

public interface IDomHelper
{
  ValueTask<IJSObjectReference> GetIJSObjectReference(ElementReference target);

  ValueTask<string> GetContentElementReference(IJSObjectReference target);

  ValueTask SetContentElementReference(IJSObjectReference target, string content);
}
