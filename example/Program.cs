/*
 * Starts the WebAssembly example app. It mounts App at #app, registers the library's services and
 * the DOM and JS interop helpers, and reads the holiday service URL from configuration.
 */
using com.evrivo.lib.BlazorComponents;
using com.evrivo.lib.BlazorComponents.Components.Planning;
using com.evrivo.lib.BlazorComponents.Extensions;
using com.evrivo.lib.BlazorComponents.JsInterop;
using Example;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");

builder.Services.RegisterBlazorComponentsService();
builder.Services.AddScoped<IDomHelper, DomHelper>();
builder.Services.AddScoped<ExampleJsInterop>();
// This is set before the host runs, so PlanningHelper's lookups use it from the start. A missing
// key assigns null.
PlanningHelper.JoursFeriesUrl = builder.Configuration["JoursFeriesUrl"];

await builder.Build().RunAsync();
