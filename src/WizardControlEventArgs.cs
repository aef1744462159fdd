/*
 * Describes a Next or Back move: the page being left, a target page that handlers may replace, and
 * a flag they may clear to cancel the move.
 */
using System;

namespace Microsoft.Ixronor.Tools
{
public class WizardControlEventArgs : EventArgs
{
	private WizardPage pNextPage;
	private bool pAllowPageChange;
	private WizardPage pCurrentPage;
    
	public WizardPage NextPage 
	{
		get {return pNextPage;}
		set {pNextPage = value;}
	}
    
	public bool AllowPageChange
	{
		get {return pAllowPageChange;}
		set {pAllowPageChange= value;}
	}

	public WizardPage CurrentPage
	{
		get {return pCurrentPage;}
	}
    
	public WizardControlEventArgs(WizardPage nextPage, WizardPage currentPage, bool allowPageChange) 
	{
		pNextPage = nextPage;
		pAllowPageChange=allowPageChange;
		pCurrentPage = currentPage;
	}
}
}
