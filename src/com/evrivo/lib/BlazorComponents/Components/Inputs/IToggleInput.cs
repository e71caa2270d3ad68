/*
 * Declares no members, so it only marks the types that implement it.
 */
namespace com.evrivo.lib.BlazorComponents.Components.Inputs;

public interface IToggleInput
{
}
