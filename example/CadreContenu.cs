/*
 * Passes its child content to the Layout's Afficher when set, and clears it with null when
 * disposed.
 */
using com.evrivo.lib.BlazorComponents.Components;
using Microsoft.AspNetCore.Components;

namespace Example;

public class CadreContenu : AbstractParentElement<Cadre>
{
  protected override void SetLayoutElement(RenderFragment childContent) => Layout?.Afficher(childContent);

  public override void Dispose() => Layout?.Afficher(null);
}
