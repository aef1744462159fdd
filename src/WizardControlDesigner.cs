using System;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing;

namespace Microsoft.Ixronor.Tools
{
	//
	// WizardControlDesigner : ParentControlDesigner
	// This is used by the RT to bringup some menues on the main control
	internal class WizardControlDesigner : ParentControlDesigner
	{
		/// <summary>
		/// Adds an "Add Page" command to the control's designer menu.
		/// </summary>
		public override DesignerVerbCollection Verbs{get
			{
				DesignerVerbCollection dv = new DesignerVerbCollection();
				dv.Add(new DesignerVerb("Add Page",new EventHandler(AddPage)));
				return dv;
			}
		}
		/// <summary>
		/// At design time, only Button children take mouse input, so Back and Next can page through
		/// the wizard in the designer. The point is in screen coordinates.
		/// </summary>
		protected override bool GetHitTest(Point point)
		{
			foreach (Control c in this.Control.Controls)
				if (c.RectangleToScreen(c.ClientRectangle).Contains(point))
					if (c.GetType().Equals(typeof(System.Windows.Forms.Button)))
						return true;
			return false;
		}
		protected override void PostFilterProperties(IDictionary properties)
		{
			// Runtime-only state is kept out of the property grid.
			properties.Remove("CurrentPage");
			properties.Remove("TotalPages");
			properties.Remove("FinishButtonEnabled");
			properties.Remove("NextButtonEnabled");
			base.PostFilterProperties(properties);
		}

		/// <summary>
		/// The new page fills the parent's client area minus the 46 px button strip. Example: a
		/// 500x400 area gives a 500x354 page. The page is added to the collection, which also
		/// parents it, and is then shown.
		/// </summary>
		private void AddPage(object sender, EventArgs e)
		{
			// Create the pre-sized page with a toolbox item....
			System.ComponentModel.IComponent[] c = CreateToolCore(
				new ToolboxItem(typeof(WizardPage)), //What to add
				0,0,
				this.Control.Parent.ClientSize.Width, this.Control.Parent.ClientSize.Height-46, //46 = Height of panel with Next, cancel, button...
				true,
				true
				);
			// Add this page to the collection WizardPages
			int addedpage = ((WizardControl)this.Control).WizardPages.Add(c[0]);

			((WizardControl)this.Control).LoadPage(addedpage, WizardControl.LastClicked.None);
		}
	}
}
