/*
 * Registers the library's drag-and-drop and context-menu services.
 */
using Microsoft.Extensions.DependencyInjection;
using com.evrivo.lib.BlazorComponents.Components.ContextMenu;
using com.evrivo.lib.BlazorComponents.Components.DragAndDrop;

namespace com.evrivo.lib.BlazorComponents.Extensions;

public static class ServiceCollectionExtension
{
  public static IServiceCollection RegisterBlazorComponentsService(this IServiceCollection services)
  {
    // Both are singletons shared by every consumer; the context-menu service resolves through its
    // interface, drag-and-drop by its class.
    return services
      .AddSingleton<DragAndDropService>()
      .AddSingleton<IContextMenuService, ContextMenuService>();
  }
}
