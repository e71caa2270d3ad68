/*
 * Concrete block that always counts as loaded, so visibility depends only on ShowDataCondition,
 * which hides the content by default.
 */
using Microsoft.AspNetCore.Components;

namespace com.evrivo.lib.BlazorComponents.Components.Container
{
	public class ConditionalDisplayBlock : AbstractConditionalDisplayBlock
	{
		[Parameter]
		public ShowDataConditionDelegate ShowDataCondition { get; set; } = () => false;
		public delegate bool ShowDataConditionDelegate();

		protected override bool Loaded => true;

		public override bool ShowData()
		{
			return ShowDataCondition();
		}
	}
}
