using System.Windows.Forms;
using Microsoft.Ixronor.Tools;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Microsoft.Ixronor.Tools.Tests
{
	public class WizardControlTests
	{
		#region Host helpers
		/// <summary>
		/// A 500x400 form holding a wizard, with the pages handed over the way a forms designer
		/// writes it: put in the wizard's Controls, then WizardPages.AddRange.
		/// </summary>
		private static WizardControl Host(Form form, int pageCount, out WizardPage[] pages)
		{
			WizardControl wizard = new WizardControl();
			pages = new WizardPage[pageCount];
			for (int i = 0; i < pageCount; i++)
			{
				pages[i] = new WizardPage();
				wizard.Controls.Add(pages[i]);
			}
			if (pageCount > 0)
				wizard.WizardPages.AddRange(pages);
			form.ClientSize = new System.Drawing.Size(500, 400);
			form.Controls.Add(wizard);
			return wizard;
		}

		private static void Show(Form form)
		{
			form.Show();
			Application.DoEvents();
		}

		private static Button Button(WizardControl wizard, string name)
		{
			return (Button)wizard.Controls[name];
		}
		#endregion

		#region Job 1: host a wizard in a form
		[Fact]
		public void ShownFormShowsFirstPageWithBackDisabledAndRaisesPageLoaded()
		{
			using (Form form = new Form())
			{
				WizardPage[] pages;
				WizardControl wizard = Host(form, 3, out pages);
				WizardPage loaded = null;
				wizard.PageLoaded += delegate(WizardPage page) { loaded = page; };
				Show(form);

				Assert.Same(pages[0], loaded);
				Assert.True(pages[0].Visible);
				Assert.False(pages[1].Visible);
				Assert.False(pages[2].Visible);
				Assert.False(Button(wizard, "backButton").Enabled);
				Assert.True(Button(wizard, "nextButton").Visible);
				Assert.False(Button(wizard, "finishButton").Visible);
			}
		}

		[Fact]
		public void WizardWithoutPagesOffersOnlyFinish()
		{
			using (Form form = new Form())
			{
				WizardPage[] pages;
				WizardControl wizard = Host(form, 0, out pages);
				Show(form);

				Assert.True(Button(wizard, "finishButton").Visible);
				Assert.False(Button(wizard, "nextButton").Visible);
				Assert.False(Button(wizard, "backButton").Enabled);
			}
		}
		#endregion
	}
}
