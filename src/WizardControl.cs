/*
 * Hosts a sequence of WizardPage controls and shows one at a time above a bottom strip with Back,
 * Next/Finish and Cancel buttons. The pages live in a WizardPageCollection. Its Add also puts each
 * page into this control's Controls, and its PageAdded and PageRemoved events come back here to
 * keep each page's PreviousPage link and the current index consistent. Every page change goes
 * through LoadPage, which hides the old page, shows the new one, swaps Next for Finish on the last
 * page, disables Back on page 0 and raises PageLoaded. Next and Back first raise events that may
 * veto or redirect the move. Button positions are computed from the parent form's client area on
 * first paint and on each resize.
 */
using System;
using System.Resources;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Microsoft.Ixronor.Tools
{
	[DefaultProperty("WizardPages")]
	[Designer(typeof(WizardControlDesigner))]
	public class WizardControl : System.Windows.Forms.UserControl
	{
		#region Private Enums

		/// <summary>
		/// Tells LoadPage what caused a move. Only Next records a back link and only Back refocuses
		/// the Back button. None is used for reloads after pages are added or removed.
		/// </summary>
		internal enum LastClicked {Back=0, Next=1, Finish=2, Cancel=3, None=4};
		#endregion
		
		#region Private Member Vars
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button finishButton;
		private System.Windows.Forms.Panel noDrop;

		/// <summary>
		/// Zero-based index into WizardPages of the page on screen. LoadPage sets it, and the
		/// removal handlers shift it down.
		/// </summary>
		private int currentPage;
		private WizardPageCollection pages;
		private System.Windows.Forms.GroupBox separator;
		/// <summary>
		/// Stays false until RepositionControls succeeds, which needs a ParentForm, so Paint keeps
		/// retrying until then.
		/// </summary>
		private bool initialControlPositioningDone;
		#endregion
		#region Designer Generated
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		#region properties
		/// <summary>
		/// Content serialization makes the designer write out the pages held by this collection
		/// rather than replace it, since the property has no setter.
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
		[Editor(typeof(CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category("WizardControl")]
		public WizardPageCollection WizardPages
		{
			get
			{
				return pages;
			}
		}
		[Category("WizardControl")]
		public int CurrentPage
		{
			get
			{
				return currentPage;
			}
		}
		[Category("WizardControl")]
		public int TotalPages
		{
			get
			{
				return WizardPages.Count;
			}
		}
		/// <summary>
		/// These write straight through to the buttons. LoadPage overwrites Back's Enabled on every
		/// page change, and it toggles Next and Finish visibility but never their Enabled.
		/// </summary>
		[Category("WizardControl")]
		public bool NextButtonEnabled
		{
			get {return nextButton.Enabled;}
			set {nextButton.Enabled = value;}
		}
		[Category("WizardControl")]
		public bool FinishButtonEnabled
		{
			get {return finishButton.Enabled;}
			set {finishButton.Enabled = value;}
		}
		[Category("WizardControl")]
		public bool CancelButtonEnabled
		{
			get {return cancelButton.Enabled;}
			set {cancelButton.Enabled = value;}
		}
		[Category("WizardControl")]
		public bool BackButtonEnabled
		{
			get {return backButton.Enabled;}
			set {backButton.Enabled = value;}
		}
		#endregion

		#region events
		public delegate void FinishHandler(object sender, System.EventArgs e);
		public event FinishHandler Finish;

		public delegate void CancelHandler(object sender, System.EventArgs e);
		public event CancelHandler Cancel;

		/// <summary>
		/// Handlers get the target page in NextPage. They may clear AllowPageChange to stay put, or
		/// replace NextPage to jump to another page of the collection.
		/// </summary>
		public delegate void NextHandler(object sender, WizardControlEventArgs we);
		public event NextHandler Next;

		public delegate void BackHandler(object sender, WizardControlEventArgs we);
		public event BackHandler Back;

		public delegate void PageLoadedHandler(WizardPage currentPage);
		public event PageLoadedHandler PageLoaded;
		#endregion

		#region CTor/Dtor
		/// <summary>
		/// The collection is given this control as owner so that its Add can insert pages into
		/// Controls. Handlers are hooked up only after InitializeComponent has created the buttons.
		/// </summary>
		public WizardControl()
		{
			InitializeComponent();
			currentPage = 0;
			this.Dock = DockStyle.Fill;
			pages = new WizardPageCollection(this);

			//
			// Event Hookups
			//
			this.ControlRemoved += new ControlEventHandler(WizardControl_ControlRemoved);
			this.Resize += new EventHandler(WizardControl_Resize);
			WizardPages.PageAdded += new WizardPageCollection.WizardPageEventHandler(Pages_PageAdded);
			WizardPages.PageRemoved += new WizardPageCollection.WizardPageEventHandler(Pages_PageRemoved);
		}

		#endregion
		#region Public Methods

		/// <summary>
		/// Puts Finish in place of Next, since both sit at the same location, without changing
		/// currentPage. A later LoadPage on a page other than the last swaps them back.
		/// </summary>
		public void ShowFinishButton()
		{
			nextButton.Visible = false;
			nextButton.SendToBack();
			finishButton.Visible = true;
			finishButton.BringToFront();
			finishButton.Focus();
		}
		#endregion
		#region Component Designer generated code
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.nextButton = new System.Windows.Forms.Button();
			this.backButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.finishButton = new System.Windows.Forms.Button();
			this.separator = new System.Windows.Forms.GroupBox();
			this.noDrop = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// nextButton
			// 
			this.nextButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.nextButton.Location = new System.Drawing.Point(229, 103);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new System.Drawing.Size(75, 23);
			this.nextButton.TabIndex = 0;
			this.nextButton.Text = "&Next >";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// backButton
			// 
			this.backButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.backButton.Location = new System.Drawing.Point(154, 103);
			this.backButton.Name = "backButton";
			this.backButton.Size = new System.Drawing.Size(75, 23);
			this.backButton.TabIndex = 2;
			this.backButton.Text = "< &Back";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(315, 103);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// finishButton
			// 
			this.finishButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.finishButton.Location = new System.Drawing.Point(229, 103);
			this.finishButton.Name = "finishButton";
			this.finishButton.Size = new System.Drawing.Size(75, 23);
			this.finishButton.TabIndex = 0;
			this.finishButton.Text = "Finish";
			this.finishButton.Visible = false;
			this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
			// 
			// separator
			// 
			this.separator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.separator.BackColor = System.Drawing.SystemColors.Control;
			this.separator.Location = new System.Drawing.Point(0, 89);
			this.separator.Name = "separator";
			this.separator.Size = new System.Drawing.Size(441, 3);
			this.separator.TabIndex = 6;
			this.separator.TabStop = false;
			// 
			// noDrop
			// 
			this.noDrop.AllowDrop = true;
			this.noDrop.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.noDrop.Location = new System.Drawing.Point(0, 91);
			this.noDrop.Name = "noDrop";
			this.noDrop.Size = new System.Drawing.Size(399, 44);
			this.noDrop.TabIndex = 7;
			// 
			// WizardControl
			// 
			this.AllowDrop = true;
			this.Controls.Add(this.separator);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.finishButton);
			this.Controls.Add(this.noDrop);
			this.Name = "WizardControl";
			this.Size = new System.Drawing.Size(399, 135);
			this.Load += new System.EventHandler(this.WizardControl_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.WizardControl_Paint);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers
		private void finishButton_Click(object sender, System.EventArgs e)
		{
			if (DesignMode)
				return;
			if (Finish != null)
				Finish(sender, e);
		}

		/// <summary>
		/// Cancel handlers run before the parent form is closed and cannot stop the close.
		/// </summary>
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			if (DesignMode)
				return ;
			if (Cancel != null)
				Cancel(sender, e);
			this.ParentForm.Close();
		}

		private void nextButton_Click(object sender, System.EventArgs e)
		{
			// The default target is the page at currentPage+1. Next is hidden on the last page,
			// where that index would be out of range.
			WizardControlEventArgs wce = new WizardControlEventArgs (WizardPages[currentPage+1], WizardPages[currentPage], true);
			if (Next != null)
				Next(sender, wce);

			// The move goes to whatever page the handlers left in NextPage, found by IndexOf, so a
			// handler can skip pages. The target then records the page being left as its back
			// link.
			if (wce.AllowPageChange == true)
				this.LoadPage(this.WizardPages.IndexOf(wce.NextPage), LastClicked.Next);
		}

		private void backButton_Click(object sender, System.EventArgs e)
		{
			// Back targets the index stored in the current page's PreviousPage, which forward
			// moves set. Back therefore retraces the path actually taken, including skips, rather
			// than stepping to index minus one.
			WizardControlEventArgs wce = new WizardControlEventArgs(WizardPages[WizardPages[currentPage].PreviousPage], WizardPages[currentPage], true);
			if (Back != null)
				Back(sender, wce);

			// LastClicked.Back leaves the target's own PreviousPage untouched, so repeated Back
			// keeps walking the recorded chain.
			if (wce.AllowPageChange == true)
				this.LoadPage(this.WizardPages.IndexOf(wce.NextPage), LastClicked.Back);
		}

		/// <summary>
		/// With no pages, only Finish shows and Back is disabled. Otherwise every page is hidden
		/// first so that only page 0 ends up visible.
		/// </summary>
		private void WizardControl_Load(object sender, System.EventArgs e)
		{
			if (this.WizardPages.Count == 0)
			{
				this.backButton.Enabled = false;
				this.finishButton.BringToFront();
				this.finishButton.Visible = true;
				this.nextButton.SendToBack();
				this.nextButton.Visible = false;
			}
			
			if (this.WizardPages.Count > 0)
			{
				foreach (WizardPage wp in this.WizardPages)
				{
					wp.Visible = false;
				}
				LoadPage(0, LastClicked.Next);
			}
			
		}
		private void WizardControl_Resize(object sender, System.EventArgs e)
		{
			this.RepositionControls();	//Reposition wizard's buttons
		}

		#endregion
		#region Misc/Private Methods

		/// <summary>
		/// Throws when the collection is empty or the index is at or past Count. Example with 3
		/// pages, moving from page 1 with LoadPage(2, Next): page 1 is hidden, page 2 is shown and
		/// gets PreviousPage 1, Finish replaces Next, Back is enabled and PageLoaded fires.
		/// </summary>
		internal void LoadPage(int pageNumber, LastClicked lastButton)
		{
			if (WizardPages.Count <= 0 || pageNumber >= WizardPages.Count)
				throw new ArgumentOutOfRangeException("pageNumber");

			int previousPage = currentPage;
			currentPage = pageNumber;
			// After a removal the old index can lie past the end, so that page is hidden only when
			// the index is still valid.
			if(previousPage < WizardPages.Count)
			{
				WizardPages[previousPage].Visible = false;
			}
			WizardPages[pageNumber].Visible = true;
			WizardPages[pageNumber].Focus();
			// Only forward moves write the back link, so Back and None reloads keep the recorded
			// history.
			if(lastButton == LastClicked.Next)
			{
				this.WizardPages[pageNumber].PreviousPage = previousPage;
			}
			
			// With a single page this branch and the first-page branch both apply, giving Finish
			// with Back disabled.
			if (currentPage == WizardPages.Count - 1) //means we are on the last page
			{
				this.nextButton.Visible = false;
				this.finishButton.Visible = true;
				this.nextButton.SendToBack();
				this.finishButton.BringToFront();
				this.finishButton.Focus();
			}
			else
			{
				finishButton.Visible = false;
				this.nextButton.Visible = true;
				this.finishButton.SendToBack();
				this.nextButton.BringToFront();
				this.nextButton.Focus();
			}
			if (currentPage == 0) //means we are on the first page
			{
				backButton.Enabled = false;
			}
			else
			{
				backButton.Enabled = true;
				if(lastButton == LastClicked.Back)
					this.backButton.Focus();
			}

			if (PageLoaded != null)
				PageLoaded(WizardPages[currentPage]);

		}

		/// <summary>
		/// Removing a page control drops it from the collection and rebuilds sequential back links
		/// from the current page on. The same index is reloaded, or the one before it if the
		/// removed page was last. Example: on page 2 of 3, removing it loads page 1. When the only
		/// page is removed, nothing is loaded. A page removed before the current one leaves the
		/// current page shown, at its index less one.
		/// </summary>
		private void WizardControl_ControlRemoved(object sender, ControlEventArgs e)
		{
			if(e.Control is WizardPage)
			{
				// Remove raises PageRemoved first. Its handler has already shifted currentPage and
				// relinked the pages after the removed index before the loop below runs.
				this.WizardPages.Remove(e.Control);

				for(int i = currentPage; i<WizardPages.Count; i++)
				{
					if(i != 0)
						WizardPages[i].PreviousPage=i-1;
				}

				if(currentPage<WizardPages.Count)
				{
					this.LoadPage(currentPage, LastClicked.None);
				}
				else if(currentPage != 0)
				{
					this.LoadPage(--currentPage, LastClicked.None);
				}
			}
		}

		/// <summary>
		/// The new page's back link is its index minus one, which is -1 for the first page, and the
		/// view resets to page 0. Example: adding a fourth page at index 3 sets its PreviousPage to
		/// 2 and shows page 0.
		/// </summary>
		private void Pages_PageAdded(object sender, WizardPageEventArgs wpe)
		{
			this.WizardPages[wpe.ActionPage].PreviousPage = wpe.ActionPage-1;
			this.LoadPage(0, LastClicked.None);
		}

		private void Pages_PageRemoved(object sender, WizardPageEventArgs wpe)
		{
			// A page removed before the current one shifts the current page down by one.
			if(wpe.ActionPage < currentPage)
				currentPage--;
			// Sequential links replace any history recorded by jumps for every page from the
			// removed index on. At index 0 this writes -1.
			for(int i = wpe.ActionPage; i<WizardPages.Count; i++)
				this.WizardPages[i].PreviousPage = i-1;
		}

		/// <summary>
		/// Returns false without a ParentForm. Otherwise it lays the buttons out from the
		/// bottom-right of the form's client area: Cancel 9 pixels in from the right and bottom,
		/// Next/Finish 10 pixels to its left, Back flush against Next, and the separator 14 pixels
		/// above them at full width. Example for a 500×400 area with 75×23 buttons: Cancel lands at
		/// (416, 368), Next at (331, 368), Back at (256, 368) and the separator at y 354.
		/// </summary>
		private bool RepositionControls()
		{

			if (ParentForm == null)
				return false;

			cancelButton.Location = new Point(
				ParentForm.ClientRectangle.Width - cancelButton.ClientRectangle.Width - 9,
				ParentForm.ClientRectangle.Height - cancelButton.ClientRectangle.Height - 9
				);
			nextButton.Location = new Point(
				cancelButton.Location.X - 10 - cancelButton.ClientRectangle.Width,
				cancelButton.Location.Y
				);
			finishButton.Location = nextButton.Location ;
			backButton.Location = new Point(
				nextButton.Location.X - backButton.ClientRectangle.Width,
				nextButton.Location.Y);
			separator.Location = new Point(0,backButton.Location.Y -14);
			separator.Size = new Size(ParentForm.ClientRectangle.Width, 3);
			return true;
		}

		/// <summary>
		/// Keeps retrying on each paint until positioning succeeds. After that, only Resize
		/// repositions the buttons.
		/// </summary>
		private void WizardControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (initialControlPositioningDone == false)
				initialControlPositioningDone = RepositionControls();
		}
		#endregion

	}
}
