/*
 * A page for WizardControl with a header strip docked at the top and a watermark picture docked at
 * the left, each of which can be hidden. The header holds a title, a subtitle and an image.
 * Visibility is kept in flags, and the header image shows only when both its own flag and the
 * header flag are true. PreviousPage holds the index WizardControl returns to on Back. It is
 * maintained by WizardControl and its page collection, and the page designer hides it from the
 * property grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Microsoft.Ixronor.Tools
{
	[ToolboxItem(false)]
	[Designer(typeof(WizardPageDesigner))]
	public class WizardPage : System.Windows.Forms.UserControl
	{
		#region Designer Generated
		private System.ComponentModel.Container components = null;
		#endregion
		#region Private Member Vars
		private bool showHeader;
		private bool showWatermark;
		private bool showHeaderImage;
		private int previousPage;
		#endregion
		#region Properties/Accessors
		[Category("WizardControl")]
		[Description("Display the watermark area to the left side of the wizard.  Set to true for Welcome and Finish pages.")]
		public bool WatermarkVisible
		{
			get {return showWatermark;}
			set 
			{
				showWatermark = value;
				this.watermark.Visible = showWatermark;
			}
		}
		[Category("WizardControl")]
		[Description("Display the header area at the top of the wizard.  Set to true for interior pages.")]
		public bool HeaderVisible
		{
			get {return showHeader;}
			// Hiding the header also hides its image. Showing it brings the image back only if
			// HeaderImageVisible is set. Example: when HeaderImageVisible is false, setting this
			// true leaves the image hidden.
			set 
			{
				showHeader = value;
				this.header.Visible = showHeader;
				if(showHeaderImage)
					headerImage.Visible = showHeader;
			}
		}
		[Category("WizardControl")]
		[Description("Display Symbol in header.")]
		public bool HeaderImageVisible
		{
			get {return showHeaderImage;}
			// The image shows only when both flags are true. With the header hidden, setting this
			// true only records the wish until HeaderVisible becomes true.
			set 
			{
				showHeaderImage = value;
				if(showHeaderImage && showHeader)
					this.headerImage.Visible = true;
				else
					this.headerImage.Visible = false;
			}
		}
		[Category("WizardControl")]
		[Description("Text displayed on header title.")]
		public string HeaderTitle
		{
			get {return this.title.Text;}
			set {this.title.Text = value;}
		}
		[Category("WizardControl")]
		[Description("Caption displayed in header under title")]
		public string HeaderSubtitle
		{
			get {return this.subtitle.Text;}
			set {this.subtitle.Text = value;}
		}
		[Category("WizardControl")]
		[Description("Image for the background of the watermark (160x290 pixels)")]
		public Image WatermarkImage
		{
			get {return this.watermark.Image;}
			set {this.watermark.Image = value;}
		}
		[Category("WizardControl")]
		[Description("Image used in the right side of the header.")]
		public Image HeaderImage
		{
			get {return this.headerImage.Image;}
			set {this.headerImage.Image = value;}
		}
		[Category("WizardControl")]
		[Description("Background Color for the header.")]
		public Color HeaderBackgroundColor
		{
			get {return header.BackColor;}
			set {header.BackColor = value;}
		}
		[Category("WizardControl")]
		[Description("Background Color for watermark Area.")]
		public Color WatermarkBackgroundColor
		{
			get {return watermark.BackColor;}
			set {watermark.BackColor = value;}
		}
		/// <summary>
		/// Set by WizardControl.LoadPage on forward moves and by the collection handlers. In
		/// sequential links the first page holds -1.
		/// </summary>
		public int PreviousPage 
		{
			get{return previousPage;}
			set {previousPage = value;}
		}
		#endregion
		#region Controls
		private System.Windows.Forms.PictureBox watermark;
		private System.Windows.Forms.Panel header;
		private System.Windows.Forms.PictureBox headerImage;
		private System.Windows.Forms.Label title;
		private System.Windows.Forms.Label subtitle;
		#endregion
		#region CTor/DTor
		/// <summary>
		/// These setters touch child controls, so they must run after InitializeComponent.
		/// HeaderVisible is set before HeaderImageVisible, so the image ends up visible.
		/// </summary>
		public WizardPage()
		{
			InitializeComponent();
			HeaderVisible = true;
			WatermarkVisible = false;
			HeaderImageVisible = true;
			Dock = DockStyle.Fill;
		}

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
		#endregion		
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.watermark = new System.Windows.Forms.PictureBox();
			this.header = new System.Windows.Forms.Panel();
			this.headerImage = new System.Windows.Forms.PictureBox();
			this.title = new System.Windows.Forms.Label();
			this.subtitle = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.watermark)).BeginInit();
			this.header.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.headerImage)).BeginInit();
			this.SuspendLayout();
			// 
			// watermark
			// 
			this.watermark.BackColor = System.Drawing.SystemColors.Window;
			this.watermark.Dock = System.Windows.Forms.DockStyle.Left;
			this.watermark.Location = new System.Drawing.Point(0, 61);
			this.watermark.Name = "watermark";
			this.watermark.Size = new System.Drawing.Size(161, 227);
			this.watermark.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.watermark.TabIndex = 0;
			this.watermark.TabStop = false;
			this.watermark.Visible = false;
			// 
			// header
			// 
			this.header.BackColor = System.Drawing.SystemColors.Window;
			this.header.Controls.Add(this.headerImage);
			this.header.Controls.Add(this.title);
			this.header.Controls.Add(this.subtitle);
			this.header.Dock = System.Windows.Forms.DockStyle.Top;
			this.header.Location = new System.Drawing.Point(0, 0);
			this.header.Name = "header";
			this.header.Size = new System.Drawing.Size(424, 61);
			this.header.TabIndex = 1;
			// 
			// headerImage
			// 
			this.headerImage.Anchor = ((System.Windows.Forms.AnchorStyles)(( System.Windows.Forms.AnchorStyles.Top| System.Windows.Forms.AnchorStyles.Right)));
			this.headerImage.BackColor = System.Drawing.SystemColors.Window;
			this.headerImage.Location = new System.Drawing.Point(367, 8);
			this.headerImage.Name = "headerImage";
			this.headerImage.Size = new System.Drawing.Size(49, 46);
			this.headerImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.headerImage.TabIndex = 2;
			this.headerImage.TabStop = false;
			// 
			// title
			// 
			this.title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.title.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.title.Location = new System.Drawing.Point(8, 9);
			this.title.Name = "title";
			this.title.Size = new System.Drawing.Size(325, 18);
			this.title.TabIndex = 0;
			this.title.Text = "Header Title";
			// 
			// subtitle
			// 
			this.subtitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.subtitle.Location = new System.Drawing.Point(31, 25);
			this.subtitle.Name = "subtitle";
			this.subtitle.Size = new System.Drawing.Size(330, 33);
			this.subtitle.TabIndex = 1;
			this.subtitle.Text = "Header Subtitle";
			// 
			// WizardPage
			// 
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.AllowDrop = true;
			this.Controls.Add(this.watermark);
			this.Controls.Add(this.header);
			this.Name = "WizardPage";
			this.Size = new System.Drawing.Size(424, 288);
			((System.ComponentModel.ISupportInitialize)(this.watermark)).EndInit();
			this.header.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.headerImage)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
