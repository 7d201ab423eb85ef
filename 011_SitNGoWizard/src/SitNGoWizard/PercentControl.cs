/*
 * Shows a 0–100 percentage on a vertical track bar, with five link labels that jump straight to 0,
 * 25, 50, 75 or 100. Value reads and writes the track bar directly. Because of that, values
 * outside 0–100 raise the TrackBar's range exception. SetLabel lets callers replace each
 * shortcut's caption.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SitNGoWizard
{
	public class PercentControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TrackBar trackBarPercent;
		private System.Windows.Forms.LinkLabel linkLabel100;
		private System.Windows.Forms.LinkLabel linkLabel0;
		private System.Windows.Forms.LinkLabel linkLabel25;
		private System.Windows.Forms.LinkLabel linkLabel50;
		private System.Windows.Forms.LinkLabel linkLabel75;
		private System.ComponentModel.Container components = null;

		public int Value 
		{
			get
			{
				return trackBarPercent.Value;
			}
			set
			{
				trackBarPercent.Value = value;
			}
		}

		/// <summary>
		/// Only 0, 25, 50, 75 and 100 match a label. Any other value is ignored without error.
		/// </summary>
		public void SetLabel(int value, string text)
		{
			switch (value)
			{
				case 0:
					linkLabel0.Text = text;
					break;
				case 25:
					linkLabel25.Text = text;
					break;
				case 50:
					linkLabel50.Text = text;
					break;
				case 75:
					linkLabel75.Text = text;
					break;
				case 100:
					linkLabel100.Text = text;
					break;
			}
		}

		/// <summary>
		/// InitializeComponent must come first, because Value writes to the track bar it creates.
		/// </summary>
		public PercentControl(int value)
		{
			InitializeComponent();
			
			Value = value;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.trackBarPercent = new System.Windows.Forms.TrackBar();
			this.linkLabel100 = new System.Windows.Forms.LinkLabel();
			this.linkLabel0 = new System.Windows.Forms.LinkLabel();
			this.linkLabel25 = new System.Windows.Forms.LinkLabel();
			this.linkLabel50 = new System.Windows.Forms.LinkLabel();
			this.linkLabel75 = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.trackBarPercent)).BeginInit();
			this.SuspendLayout();
			// 
			// trackBarPercent
			// 
			this.trackBarPercent.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.trackBarPercent.LargeChange = 10;
			this.trackBarPercent.Location = new System.Drawing.Point(0, 0);
			this.trackBarPercent.Maximum = 100;
			this.trackBarPercent.Name = "trackBarPercent";
			this.trackBarPercent.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBarPercent.Size = new System.Drawing.Size(42, 168);
			this.trackBarPercent.TabIndex = 0;
			this.trackBarPercent.TickFrequency = 10;
			// 
			// linkLabel100
			// 
			this.linkLabel100.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.linkLabel100.Location = new System.Drawing.Point(48, 0);
			this.linkLabel100.Name = "linkLabel100";
			this.linkLabel100.Size = new System.Drawing.Size(96, 23);
			this.linkLabel100.TabIndex = 1;
			this.linkLabel100.TabStop = true;
			this.linkLabel100.Text = "100%";
			this.linkLabel100.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabel100.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkClicked);
			// 
			// linkLabel0
			// 
			this.linkLabel0.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.linkLabel0.Location = new System.Drawing.Point(48, 144);
			this.linkLabel0.Name = "linkLabel0";
			this.linkLabel0.Size = new System.Drawing.Size(96, 23);
			this.linkLabel0.TabIndex = 2;
			this.linkLabel0.TabStop = true;
			this.linkLabel0.Text = "0%";
			this.linkLabel0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabel0.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkClicked);
			// 
			// linkLabel25
			// 
			this.linkLabel25.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.linkLabel25.Location = new System.Drawing.Point(48, 108);
			this.linkLabel25.Name = "linkLabel25";
			this.linkLabel25.Size = new System.Drawing.Size(96, 23);
			this.linkLabel25.TabIndex = 3;
			this.linkLabel25.TabStop = true;
			this.linkLabel25.Text = "25%";
			this.linkLabel25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabel25.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkClicked);
			// 
			// linkLabel50
			// 
			this.linkLabel50.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.linkLabel50.Location = new System.Drawing.Point(48, 72);
			this.linkLabel50.Name = "linkLabel50";
			this.linkLabel50.Size = new System.Drawing.Size(96, 23);
			this.linkLabel50.TabIndex = 4;
			this.linkLabel50.TabStop = true;
			this.linkLabel50.Text = "50%";
			this.linkLabel50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabel50.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkClicked);
			// 
			// linkLabel75
			// 
			this.linkLabel75.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.linkLabel75.Location = new System.Drawing.Point(48, 36);
			this.linkLabel75.Name = "linkLabel75";
			this.linkLabel75.Size = new System.Drawing.Size(96, 23);
			this.linkLabel75.TabIndex = 5;
			this.linkLabel75.TabStop = true;
			this.linkLabel75.Text = "75%";
			this.linkLabel75.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabel75.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkClicked);
			// 
			// PercentControl
			// 
			this.Controls.Add(this.linkLabel75);
			this.Controls.Add(this.linkLabel50);
			this.Controls.Add(this.linkLabel25);
			this.Controls.Add(this.linkLabel0);
			this.Controls.Add(this.linkLabel100);
			this.Controls.Add(this.trackBarPercent);
			this.Name = "PercentControl";
			this.Size = new System.Drawing.Size(144, 168);
			((System.ComponentModel.ISupportInitialize)(this.trackBarPercent)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// One handler serves all five labels and finds the clicked one by reference comparison.
		/// </summary>
		private void LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if (sender == linkLabel0)
			{
				Value = 0;
			}
			else if (sender == linkLabel25)
			{
				Value = 25;
			}
			else if (sender == linkLabel50)
			{
				Value = 50;
			}
			else if (sender == linkLabel75)
			{
				Value = 75;
			}
			else if (sender == linkLabel100)
			{
				Value = 100;
			}
		}
	}
}
