/*
 * Shows a form that holds a three-page wizard: a welcome page with a watermark and no header, a
 * page with a name text box, and a last page. The wizard's Next, Finish and Cancel events are
 * wired to handlers. Finish prints the typed name to the console and closes the form.
 */
using System;
using System.Windows.Forms;
using Microsoft.Ixronor.Tools;

namespace WizardExample
{
	/// <summary>
	/// The library's example: a welcome page, a page that asks for a name, and a last page.
	/// </summary>
	public class WizardForm : System.Windows.Forms.Form
	{
		#region Private Member Vars
		private Microsoft.Ixronor.Tools.WizardControl wizard;
		private Microsoft.Ixronor.Tools.WizardPage welcomePage;
		private Microsoft.Ixronor.Tools.WizardPage namePage;
		private Microsoft.Ixronor.Tools.WizardPage lastPage;
		private System.Windows.Forms.TextBox nameBox;
		#endregion

		#region CTor
		public WizardForm()
		{
			InitializeComponent();
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.wizard = new Microsoft.Ixronor.Tools.WizardControl();
			this.welcomePage = new Microsoft.Ixronor.Tools.WizardPage();
			this.namePage = new Microsoft.Ixronor.Tools.WizardPage();
			this.nameBox = new System.Windows.Forms.TextBox();
			this.lastPage = new Microsoft.Ixronor.Tools.WizardPage();
			this.wizard.SuspendLayout();
			this.namePage.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizard
			// 
			this.wizard.Controls.Add(this.welcomePage);
			this.wizard.Controls.Add(this.namePage);
			this.wizard.Controls.Add(this.lastPage);
			this.wizard.Name = "wizard";
			this.wizard.WizardPages.AddRange(new object[] {
				this.welcomePage,
				this.namePage,
				this.lastPage});
			this.wizard.Next += new Microsoft.Ixronor.Tools.WizardControl.NextHandler(this.wizard_Next);
			this.wizard.Finish += new Microsoft.Ixronor.Tools.WizardControl.FinishHandler(this.wizard_Finish);
			this.wizard.Cancel += new Microsoft.Ixronor.Tools.WizardControl.CancelHandler(this.wizard_Cancel);
			// 
			// welcomePage
			// 
			this.welcomePage.HeaderVisible = false;
			this.welcomePage.Name = "welcomePage";
			this.welcomePage.WatermarkVisible = true;
			// 
			// namePage
			// 
			this.namePage.Controls.Add(this.nameBox);
			this.namePage.HeaderSubtitle = "Type a name, then press Next.";
			this.namePage.HeaderTitle = "Your name";
			this.namePage.Name = "namePage";
			// 
			// nameBox
			// 
			this.nameBox.Location = new System.Drawing.Point(40, 100);
			this.nameBox.Name = "nameBox";
			this.nameBox.Size = new System.Drawing.Size(300, 20);
			// 
			// lastPage
			// 
			this.lastPage.HeaderSubtitle = "Press Finish to end the wizard.";
			this.lastPage.HeaderTitle = "Done";
			this.lastPage.Name = "lastPage";
			// 
			// WizardForm
			// 
			this.ClientSize = new System.Drawing.Size(500, 400);
			this.Controls.Add(this.wizard);
			this.Name = "WizardForm";
			this.Text = "Wizard Example";
			this.namePage.ResumeLayout(false);
			this.wizard.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Event Handlers
		private void wizard_Next(object sender, Microsoft.Ixronor.Tools.WizardControlEventArgs we)
		{
			// Setting AllowPageChange to false keeps the wizard on the name page while the box is
			// empty. Any other page, or a non-empty name, lets Next proceed.
			if (we.CurrentPage == this.namePage && this.nameBox.Text.Length == 0)
				we.AllowPageChange = false;
		}

		private void wizard_Finish(object sender, System.EventArgs e)
		{
			Console.WriteLine(this.nameBox.Text);
			this.Close();
		}

		private void wizard_Cancel(object sender, System.EventArgs e)
		{
			// There is no Close call here because the wizard's cancel button raises this event and
			// then closes the hosting form itself.
			Console.WriteLine("The wizard was cancelled.");
		}
		#endregion

		[STAThread]
		static void Main()
		{
			Application.Run(new WizardForm());
		}
	}
}
