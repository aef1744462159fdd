/*
 * Carries the collection index affected by an add or remove, which the owner uses to relink pages.
 */
using System;

namespace Microsoft.Ixronor.Tools
{
	class WizardPageEventArgs
		:EventArgs
	{
		#region Properties
		public int ActionPage
		{
			get {return actionPage;}
		}
		#endregion
		#region CTor/DTor
		public WizardPageEventArgs(int page)
		{
			actionPage = page;
		}
		#endregion
		#region Private Member Vars
		private int actionPage;
		#endregion
	}
}
