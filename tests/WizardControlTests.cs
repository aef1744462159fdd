/*
 * xUnit tests that drive the wizard control through a real, shown form. Host builds a wizard with
 * a given number of pages in a 500x400 form, and Show displays it and pumps messages. Each test
 * then presses the built-in buttons by name with PerformClick and checks CurrentPage, page
 * visibility, button states and the events raised. Test parallelization is turned off for the
 * assembly, so only one test at a time creates and shows forms. The design-time tests instead
 * place the wizard on a DesignSurface and use reflection to reach non-public designer and editor
 * members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Ixronor.Tools;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Microsoft.Ixronor.Tools.Tests
{
	public class WizardControlTests : IDisposable
	{
		#region Host helpers
		/// <summary>
		/// xUnit creates a new instance for each test, so each test gets its own form, and Dispose
		/// releases it along with the wizard added to it.
		/// </summary>
		private Form form = new Form();
		/// <summary>
		/// Host fills this array, or the page-list test sets it directly, so that assertions can
		/// refer to pages by their order.
		/// </summary>
		private WizardPage[] pages;

		public void Dispose()
		{
			this.form.Dispose();
		}

		/// <summary>
		/// A 500x400 form holding a wizard, with the pages handed over the way a forms designer
		/// writes it: put in the wizard's Controls, then WizardPages.AddRange.
		/// </summary>
		private WizardControl Host(int pageCount)
		{
			WizardControl wizard = new WizardControl();
			this.pages = new WizardPage[pageCount];
			for (int i = 0; i < pageCount; i++)
			{
				this.pages[i] = new WizardPage();
				wizard.Controls.Add(this.pages[i]);
			}
			// With zero pages AddRange is skipped and WizardPages stays empty, which the
			// wizard-without-pages test depends on.
			if (pageCount > 0)
				wizard.WizardPages.AddRange(this.pages);
			// This client size fixes the numbers checked in the layout and designer tests.
			this.form.ClientSize = new Size(500, 400);
			this.form.Controls.Add(wizard);
			return wizard;
		}

		private void Show()
		{
			this.form.Show();
			// DoEvents handles the messages queued by Show, so work done on showing, such as
			// loading the first page and raising PageLoaded, has finished before the test asserts.
			Application.DoEvents();
		}

		private static Button Button(WizardControl wizard, string name)
		{
			// Looks only among the wizard's direct children by Name. The names used are
			// backButton, nextButton, finishButton and cancelButton.
			return (Button)wizard.Controls[name];
		}

		private static Control Part(WizardPage page, string name)
		{
			// Searches the page's whole control tree and takes the first match, so a missing part
			// throws IndexOutOfRangeException instead of returning null.
			return page.Controls.Find(name, true)[0];
		}
		#endregion

		#region Job 1: host a wizard in a form
		[Fact]
		public void ShownFormShowsFirstPageWithBackDisabledAndRaisesPageLoaded()
		{
			WizardControl wizard = this.Host(3);
			WizardPage loaded = null;
			// The handler is subscribed before Show, because the first page is loaded when the
			// form is shown.
			wizard.PageLoaded += delegate(WizardPage page) { loaded = page; };
			this.Show();

			Assert.Same(this.pages[0], loaded);
			Assert.True(this.pages[0].Visible);
			Assert.False(this.pages[1].Visible);
			Assert.False(this.pages[2].Visible);
			// On the first page there is no page to go back to, so Back is disabled, Next is
			// offered and Finish is hidden.
			Assert.False(Button(wizard, "backButton").Enabled);
			Assert.True(Button(wizard, "nextButton").Visible);
			Assert.False(Button(wizard, "finishButton").Visible);
		}

		[Fact]
		public void WizardWithoutPagesOffersOnlyFinish()
		{
			WizardControl wizard = this.Host(0);
			this.Show();

			// An empty wizard offers Finish in place of Next and cannot go back.
			Assert.True(Button(wizard, "finishButton").Visible);
			Assert.False(Button(wizard, "nextButton").Visible);
			Assert.False(Button(wizard, "backButton").Enabled);
		}
		#endregion

		#region Job 2: go forward
		[Fact]
		public void NextRaisesNextAndLoadsTheFollowingPageUntilFinishReplacesIt()
		{
			WizardControl wizard = this.Host(3);
			WizardControlEventArgs args = null;
			wizard.Next += delegate(object sender, WizardControlEventArgs we) { args = we; };
			this.Show();

			// The first click reports the move from page 0 to page 1, and page 1 records 0 as the
			// page it was reached from.
			Button(wizard, "nextButton").PerformClick();
			Assert.Same(this.pages[0], args.CurrentPage);
			Assert.Same(this.pages[1], args.NextPage);
			Assert.Equal(1, wizard.CurrentPage);
			Assert.True(this.pages[1].Visible);
			Assert.False(this.pages[0].Visible);
			Assert.Equal(0, this.pages[1].PreviousPage);

			// The second click reaches page 2, the last of three, where Finish takes the place of
			// Next.
			Button(wizard, "nextButton").PerformClick();
			Assert.True(Button(wizard, "finishButton").Visible);
			Assert.False(Button(wizard, "nextButton").Visible);
		}

		[Fact]
		public void NextHandlerThatRefusesStaysOnThePage()
		{
			WizardControl wizard = this.Host(2);
			wizard.Next += delegate(object sender, WizardControlEventArgs we) { we.AllowPageChange = false; };
			this.Show();

			// The refusing handler keeps the wizard on page 0, with page 0 still shown.
			Button(wizard, "nextButton").PerformClick();
			Assert.Equal(0, wizard.CurrentPage);
			Assert.True(this.pages[0].Visible);
		}

		[Fact]
		public void NextHandlerJumpsAndBackRetracesTheJump()
		{
			WizardControl wizard = this.Host(4);
			// Every Next is redirected to the fourth page, skipping pages 1 and 2.
			wizard.Next += delegate(object sender, WizardControlEventArgs we) { we.NextPage = this.pages[3]; };
			this.Show();
			Button(wizard, "nextButton").PerformClick();
			Assert.Equal(3, wizard.CurrentPage);
			// PreviousPage stores the page that was actually left (0), not index minus one (2).
			// That is why Back returns to 0.
			Assert.Equal(0, this.pages[3].PreviousPage);

			Button(wizard, "backButton").PerformClick();
			Assert.Equal(0, wizard.CurrentPage);
			Assert.True(this.pages[0].Visible);
		}

		[Fact]
		public void NextPageOutsideTheListThrows()
		{
			WizardControl wizard = this.Host(2);
			wizard.Next += delegate(object sender, WizardControlEventArgs we) { we.NextPage = new WizardPage(); };
			this.Show();

			// A NextPage that is not in WizardPages makes the click throw
			// ArgumentOutOfRangeException out of PerformClick.
			Assert.Throws<ArgumentOutOfRangeException>(() => Button(wizard, "nextButton").PerformClick());
		}
		#endregion

		#region Job 3: go back
		[Fact]
		public void BackRaisesBackAndReturnsToThePreviousPageUnlessRefused()
		{
			WizardControl wizard = this.Host(3);
			WizardControlEventArgs args = null;
			bool refuse = true;
			// refuse starts true, so the first Back is refused but still reports its pages:
			// current 2, target 1.
			wizard.Back += delegate(object sender, WizardControlEventArgs we) { args = we; we.AllowPageChange = !refuse; };
			this.Show();
			Button(wizard, "nextButton").PerformClick();
			Button(wizard, "nextButton").PerformClick();

			Button(wizard, "backButton").PerformClick();
			Assert.Same(this.pages[2], args.CurrentPage);
			Assert.Same(this.pages[1], args.NextPage);
			Assert.Equal(2, wizard.CurrentPage);

			refuse = false;
			// Two allowed Backs go from 2 to 1, then from 1 to 0, where Back is disabled again.
			Button(wizard, "backButton").PerformClick();
			Button(wizard, "backButton").PerformClick();
			Assert.Equal(0, wizard.CurrentPage);
			Assert.True(this.pages[0].Visible);
			Assert.False(this.pages[1].Visible);
			Assert.False(Button(wizard, "backButton").Enabled);
		}
		#endregion

		#region Job 4: finish
		[Fact]
		public void FinishButtonRaisesFinishAndShowFinishButtonSwapsNextForFinish()
		{
			WizardControl wizard = this.Host(2);
			int finished = 0;
			wizard.Finish += delegate { finished++; };
			this.Show();

			// ShowFinishButton swaps the buttons even on the first of two pages, where Next would
			// normally show.
			wizard.ShowFinishButton();
			Assert.False(Button(wizard, "nextButton").Visible);
			Assert.True(Button(wizard, "finishButton").Visible);
			Button(wizard, "finishButton").PerformClick();
			// Each click raises Finish once.
			Assert.Equal(1, finished);
		}
		#endregion

		#region Job 5: cancel
		[Fact]
		public void CancelButtonRaisesCancelThenClosesTheForm()
		{
			WizardControl wizard = this.Host(2);
			List<string> seen = new List<string>();
			wizard.Cancel += delegate { seen.Add("Cancel"); };
			// Both events are recorded in one list to check their order: Cancel handlers run
			// before the hosting form closes.
			this.form.FormClosed += delegate { seen.Add("Closed"); };
			this.Show();

			Button(wizard, "cancelButton").PerformClick();
			Assert.Equal(new string[] { "Cancel", "Closed" }, seen);
		}
		#endregion

		#region Job 6: button states
		[Fact]
		public void ButtonEnabledPropertiesDriveTheButtons()
		{
			WizardControl wizard = this.Host(3);
			this.Show();
			// The test moves to the middle page first, where Back and Next are normally enabled,
			// so the false values show the properties' effect.
			Button(wizard, "nextButton").PerformClick();

			wizard.NextButtonEnabled = false;
			wizard.BackButtonEnabled = false;
			wizard.FinishButtonEnabled = false;
			wizard.CancelButtonEnabled = false;
			Assert.False(Button(wizard, "nextButton").Enabled);
			Assert.False(Button(wizard, "backButton").Enabled);
			Assert.False(Button(wizard, "finishButton").Enabled);
			Assert.False(Button(wizard, "cancelButton").Enabled);
			// The property reads the button's state back, so enabling the button directly shows up
			// in CancelButtonEnabled.
			Button(wizard, "cancelButton").Enabled = true;
			Assert.True(wizard.CancelButtonEnabled);
		}
		#endregion

		#region Job 7: button strip layout
		[Fact]
		public void ButtonsAreLaidOutFromTheFormOnPaintAndResize()
		{
			WizardControl wizard = this.Host(2);
			this.Show();
			// Refresh forces a paint, which lays out the button strip from the form's size.
			wizard.Refresh();

			// With a 500x400 client area, Cancel sits 84 from the right and 32 from the bottom at
			// (416, 368). Next and Finish share (331, 368), and Back is at (256, 368). A 3-pixel
			// separator spans the full width at y 354.
			Assert.Equal(new Point(416, 368), Button(wizard, "cancelButton").Location);
			Assert.Equal(new Point(331, 368), Button(wizard, "nextButton").Location);
			Assert.Equal(new Point(331, 368), Button(wizard, "finishButton").Location);
			Assert.Equal(new Point(256, 368), Button(wizard, "backButton").Location);
			Assert.Equal(new Rectangle(0, 354, 500, 3), wizard.Controls["separator"].Bounds);

			// After growing the form by 100 and 50, Cancel moves by the same amounts to (516,
			// 418), so it stays anchored to the bottom-right. DoEvents lets the resize be handled
			// before the check.
			this.form.ClientSize = new Size(600, 450);
			Application.DoEvents();
			Assert.Equal(new Point(516, 418), Button(wizard, "cancelButton").Location);
		}
		#endregion

		#region Job 8: page look
		[Fact]
		public void PagePropertiesShowOnItsParts()
		{
			this.Host(1);
			WizardPage page = this.pages[0];
			this.Show();
			// By default the header and header image are shown and the watermark is hidden.
			Assert.True(Part(page, "header").Visible);
			Assert.True(Part(page, "headerImage").Visible);
			Assert.False(Part(page, "watermark").Visible);

			// One 4x4 bitmap serves both images, so Assert.Same checks that the page hands that
			// same object to each PictureBox.
			Bitmap image = new Bitmap(4, 4);
			page.HeaderTitle = "Title";
			page.HeaderSubtitle = "Subtitle";
			page.HeaderImage = image;
			page.WatermarkImage = image;
			page.HeaderBackgroundColor = Color.Red;
			page.WatermarkBackgroundColor = Color.Blue;
			page.WatermarkVisible = true;
			Assert.Equal("Title", Part(page, "title").Text);
			Assert.Equal("Subtitle", Part(page, "subtitle").Text);
			Assert.Same(image, ((PictureBox)Part(page, "headerImage")).Image);
			Assert.Same(image, ((PictureBox)Part(page, "watermark")).Image);
			Assert.Equal(Color.Red, Part(page, "header").BackColor);
			Assert.Equal(Color.Blue, Part(page, "watermark").BackColor);
			Assert.True(Part(page, "watermark").Visible);
		}

		[Fact]
		public void HeaderImageShowsOnlyWhileHeaderAndImageAreVisible()
		{
			this.Host(1);
			WizardPage page = this.pages[0];
			this.Show();

			// headerImage shows only while both HeaderVisible and HeaderImageVisible are true.
			// Turning the image on under a hidden header leaves it hidden. Re-showing the header
			// with the image off keeps the image hidden.
			page.HeaderVisible = false;
			Assert.False(Part(page, "header").Visible);
			page.HeaderImageVisible = true;
			Assert.False(Part(page, "headerImage").Visible);
			page.HeaderVisible = true;
			Assert.True(Part(page, "headerImage").Visible);
			page.HeaderImageVisible = false;
			page.HeaderVisible = false;
			page.HeaderVisible = true;
			Assert.False(Part(page, "headerImage").Visible);
		}
		#endregion

		#region Job 9: edit the page list at run time
		[Fact]
		public void WizardPagesWorksAsAListAndKeepsBackLinksNumbered()
		{
			// This wizard is built without Host: pages go in only through WizardPages.Add, with no
			// Controls.Add, and the form is never shown.
			WizardControl wizard = new WizardControl();
			this.form.Controls.Add(wizard);
			this.pages = new WizardPage[] { new WizardPage(), new WizardPage(), new WizardPage(), new WizardPage() };
			foreach (WizardPage page in this.pages)
				wizard.WizardPages.Add(page);
			// Add alone is enough to make the wizard the page's parent.
			Assert.Same(wizard, this.pages[3].Parent);
			// Back links follow list order: -1 for the first page and index minus one otherwise,
			// so page 3 gets 2.
			Assert.Equal(-1, this.pages[0].PreviousPage);
			Assert.Equal(2, this.pages[3].PreviousPage);

			// Removing index 1 leaves pages 0, 2, 3, so page 2 now links to 0 and page 3 to 1.
			// Removing page 0 then leaves 2, 3, with links -1 and 0.
			wizard.WizardPages.RemoveAt(1);
			Assert.Equal(0, this.pages[2].PreviousPage);
			Assert.Equal(1, this.pages[3].PreviousPage);
			wizard.WizardPages.Remove(this.pages[0]);
			Assert.Equal(-1, this.pages[2].PreviousPage);
			Assert.Equal(0, this.pages[3].PreviousPage);

			// Inserting page 0 back at the front gives 0, 2, 3, and pages[1] stays out.
			wizard.WizardPages.Insert(0, this.pages[0]);
			Assert.True(wizard.WizardPages.Contains(this.pages[0]));
			Assert.False(wizard.WizardPages.Contains(this.pages[1]));
			Assert.Equal(2, wizard.WizardPages.IndexOf(this.pages[3]));
			object[] copy = new object[4];
			// Copying starts at slot 1 of the target, so slot 0 stays null.
			wizard.WizardPages.CopyTo(copy, 1);
			Assert.Equal(new object[] { null, this.pages[0], this.pages[2], this.pages[3] }, copy);
			List<object> listed = new List<object>();
			foreach (object page in wizard.WizardPages)
				listed.Add(page);
			Assert.Equal(new object[] { this.pages[0], this.pages[2], this.pages[3] }, listed);

			wizard.WizardPages.Clear();
			Assert.Equal(0, wizard.TotalPages);
		}

		[Fact]
		public void RemovingTheCurrentPageControlReloadsTheSameIndex()
		{
			WizardControl wizard = this.Host(3);
			this.Show();
			Button(wizard, "nextButton").PerformClick();
			WizardPage loaded = null;
			wizard.PageLoaded += delegate(WizardPage page) { loaded = page; };

			// Removing the current page (index 1) from Controls also drops it from WizardPages.
			// CurrentPage stays 1, which is now pages[2]. That page is loaded and raises
			// PageLoaded, and its back link is renumbered to 0.
			wizard.Controls.Remove(this.pages[1]);
			Assert.Equal(2, wizard.TotalPages);
			Assert.Equal(1, wizard.CurrentPage);
			Assert.Same(this.pages[2], loaded);
			Assert.True(this.pages[2].Visible);
			Assert.Equal(0, this.pages[2].PreviousPage);
		}

		[Fact]
		public void RemovingAPageControlBeforeTheCurrentPageKeepsTheCurrentPageShown()
		{
			WizardControl wizard = this.Host(3);
			this.Show();
			Button(wizard, "nextButton").PerformClick();

			// Removing a page before the current one shifts the current index from 1 to 0 without
			// changing which page is shown.
			wizard.Controls.Remove(this.pages[0]);
			Assert.Equal(0, wizard.CurrentPage);
			Assert.True(this.pages[1].Visible);
			Assert.False(this.pages[2].Visible);
		}

		[Fact]
		public void RemovingTheLastPageControlLoadsThePageBefore()
		{
			WizardControl wizard = this.Host(3);
			this.Show();
			Button(wizard, "nextButton").PerformClick();
			Button(wizard, "nextButton").PerformClick();

			// Removing the shown last page leaves index 2 out of range. The page before it, now
			// the last, is loaded at index 1 and offers Finish.
			wizard.Controls.Remove(this.pages[2]);
			Assert.Equal(1, wizard.CurrentPage);
			Assert.True(this.pages[1].Visible);
			Assert.True(Button(wizard, "finishButton").Visible);
		}

		[Fact]
		public void RemovingTheOnlyPageControlLoadsNothing()
		{
			WizardControl wizard = this.Host(1);
			this.Show();
			bool loaded = false;
			wizard.PageLoaded += delegate(WizardPage page) { loaded = true; };

			// With the only page gone there is no index to load, so PageLoaded is not raised.
			wizard.Controls.Remove(this.pages[0]);
			Assert.Equal(0, wizard.TotalPages);
			Assert.False(loaded);
		}

		[Fact]
		public void WizardPagesRejectsBadIndexesNullsAndNonPages()
		{
			// No form is used here: the list checks work on a wizard that was never shown.
			WizardControl wizard = new WizardControl();
			wizard.WizardPages.Add(new WizardPage());

			// With one page, 0 is the only valid index, and both 1 and -1 throw.
			Assert.Throws<ArgumentOutOfRangeException>(() => wizard.WizardPages[1]);
			Assert.Throws<ArgumentOutOfRangeException>(() => wizard.WizardPages[-1]);
			// Assigning null fails with NullReferenceException rather than ArgumentNullException.
			Assert.Throws<NullReferenceException>(() => wizard.WizardPages[0] = null);
			Assert.Throws<InvalidCastException>(() => wizard.WizardPages.Add(new Button()));
			// After all three failures TotalPages is still 1, so the failed calls left the list as
			// it was.
			Assert.Equal(1, wizard.TotalPages);
		}
		#endregion

		#region Job 10: design a wizard in a forms designer
		[Fact]
		public void DesignerAddsPagesHidesRuntimePropertiesAndPagesWithTheButtons()
		{
			// DesignSurface hosts a Form root the way a forms designer does, so the wizard runs in
			// design mode and has a designer.
			using (DesignSurface surface = new DesignSurface(typeof(Form)))
			{
				IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				Form root = (Form)host.RootComponent;
				root.ClientSize = new Size(500, 400);
				WizardControl wizard = (WizardControl)host.CreateComponent(typeof(WizardControl));
				root.Controls.Add(wizard);
				ComponentDesigner designer = (ComponentDesigner)host.GetDesigner(wizard);

				// The first verb, Add Page, is invoked twice to make two pages. Each new page
				// fills the area above the button strip, 500 by 354, ending where the separator
				// starts in the layout test, and the newest page becomes current.
				designer.Verbs[0].Invoke();
				designer.Verbs[0].Invoke();
				Assert.Equal("Add Page", designer.Verbs[0].Text);
				Assert.Equal(2, wizard.TotalPages);
				Assert.Equal(new Size(500, 354), wizard.WizardPages[1].Size);
				Assert.Same(wizard, wizard.WizardPages[1].Parent);
				Assert.Equal(1, wizard.CurrentPage);

				// CurrentPage, TotalPages, FinishButtonEnabled, NextButtonEnabled and the page's
				// PreviousPage are absent from the property set seen at design time, while
				// BackButtonEnabled remains.
				PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(wizard);
				foreach (string name in new string[] { "CurrentPage", "TotalPages", "FinishButtonEnabled", "NextButtonEnabled" })
					Assert.Null(properties[name]);
				Assert.NotNull(properties["BackButtonEnabled"]);
				Assert.Null(TypeDescriptor.GetProperties(wizard.WizardPages[0])["PreviousPage"]);
				// Content serialization means generated code fills the existing collection, as
				// with the AddRange in the example form, instead of assigning a new one.
				Assert.Equal(DesignerSerializationVisibility.Content, properties["WizardPages"].SerializationVisibility);
				object editor = properties["WizardPages"].GetEditor(typeof(System.Drawing.Design.UITypeEditor));
				Assert.IsType<CollectionEditor>(editor);
				// CollectionItemType is non-public, so reflection reads which item type the
				// collection editor creates: WizardPage.
				PropertyInfo itemType = typeof(CollectionEditor).GetProperty("CollectionItemType", BindingFlags.Instance | BindingFlags.NonPublic);
				Assert.Equal(typeof(WizardPage), itemType.GetValue(editor, null));

				// GetHitTest is non-public, and true means the control itself handles the mouse at
				// that point. A point on the Back button returns true, and a point inside a page
				// returns false.
				MethodInfo hitTest = designer.GetType().GetMethod("GetHitTest", BindingFlags.Instance | BindingFlags.NonPublic);
				Button back = Button(wizard, "backButton");
				Assert.True((bool)hitTest.Invoke(designer, new object[] { back.PointToScreen(new Point(5, 5)) }));
				Assert.False((bool)hitTest.Invoke(designer, new object[] { wizard.WizardPages[1].PointToScreen(new Point(100, 100)) }));
				// At design time Back and Next still change pages, from 1 to 0 and back to 1.
				back.PerformClick();
				Assert.Equal(0, wizard.CurrentPage);
				Button(wizard, "nextButton").PerformClick();
				Assert.Equal(1, wizard.CurrentPage);
			}
		}

		[Fact]
		public void FinishAndCancelDoNothingAtDesignTime()
		{
			using (DesignSurface surface = new DesignSurface(typeof(Form)))
			{
				IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				Form root = (Form)host.RootComponent;
				WizardControl wizard = (WizardControl)host.CreateComponent(typeof(WizardControl));
				root.Controls.Add(wizard);
				bool raised = false;
				wizard.Finish += delegate { raised = true; };
				wizard.Cancel += delegate { raised = true; };

				// At design time Finish and Cancel raise no events, and Cancel does not close or
				// dispose the root form.
				Button(wizard, "finishButton").PerformClick();
				Button(wizard, "cancelButton").PerformClick();
				Assert.False(raised);
				Assert.False(root.IsDisposed);
			}
		}
		#endregion
	}
}
