using System.Collections;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace Microsoft.Ixronor.Tools
{
	//
	// WizardPageDesigner : ParentControlDesigner
	//
	// Remove properties we don't need from the property
	// browser for wizard pages.
	//
	internal class WizardPageDesigner : ParentControlDesigner
	{
		#region Properties/Property Filter
		/// <summary>
		/// PreviousPage is set by WizardControl during navigation, so editing it in the designer
		/// would have no lasting meaning.
		/// </summary>
		protected override void PostFilterProperties(IDictionary properties)
		{
			properties.Remove("PreviousPage");
			base.PostFilterProperties(properties);
		}
		#endregion
	}
}
