/*
 * Checks the two JS interop wrappers against bUnit's mocked JS runtime. Each wrapper imports its
 * module from the library's _content path and calls named functions on it. The mocks record every
 * call's arguments, so the tests check which element reference and content were passed.
 */
using Bunit;
using com.evrivo.lib.BlazorComponents.JsInterop;
using Microsoft.AspNetCore.Components;
using Xunit;

namespace com.evrivo.lib.BlazorComponents.Tests;

public class InteropTests : BunitContext
{
  [Fact]
  public async Task DomHelperReadsAndWritesAnElementsContent()
  {
    // The path must match the one the helper imports. Under bUnit's default strict mode, a call
    // that was not set up would fail.
    var module = JSInterop.SetupModule("./_content/com.evrivo.lib.BlazorComponents/js/domHelper.js");
    // getIJSObjectReference returns a JS object, so it is set up as a module to yield an
    // IJSObjectReference.
    module.SetupModule("getIJSObjectReference", _ => true);
    module.Setup<string>("getContentElementReference", _ => true).SetResult("<b>avant</b>");
    module.Setup<string>("setContentElementReference", _ => true).SetResult(null);
    IDomHelper helper = new DomHelper(JSInterop.JSRuntime);

    var element = await helper.GetIJSObjectReference(new ElementReference("e1"));
    Assert.Equal("<b>avant</b>", await helper.GetContentElementReference(element));
    await helper.SetContentElementReference(element, "après");

    // The ElementReference is passed on unchanged, as its id e1 shows.
    Assert.Equal("e1", ((ElementReference)module.VerifyInvoke("getIJSObjectReference").Arguments[0]).Id);
    // The write goes to the same object reference the helper returned earlier.
    Assert.Same(element, module.VerifyInvoke("setContentElementReference").Arguments[0]);
    Assert.Equal("après", module.VerifyInvoke("setContentElementReference").Arguments[1]);
  }

  [Fact]
  public async Task ExampleJsInteropReturnsThePromptsAnswer()
  {
    JSInterop.SetupModule("./_content/com.evrivo.lib.BlazorComponents/exampleJsInterop.js")
      .Setup<string>("showPrompt", "Votre nom ?").SetResult("Alice");
    // ExampleJsInterop is async-disposable, so await using disposes it when the test ends.
    await using var interop = new ExampleJsInterop(JSInterop.JSRuntime);

    // Prompt hands its message to showPrompt and returns the mocked answer.
    Assert.Equal("Alice", await interop.Prompt("Votre nom ?"));
  }
}
