/*
 * Builds a fixed window from DotNetBar and Glass controls: a hidden bubble bar holding one tab of
 * eight image buttons, a row of eight ButtonX controls, and five glass buttons.
 * InitializeComponent creates each control, sets its properties while layout is suspended, and
 * then adds it to the form.
 */
using DevComponents.DotNetBar;
using Glass;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalvoTraLimit
{
    internal class MainForm : global::System.Windows.Forms.Form
    {
		public MainForm()
		{
			// InitializeComponent replaces this with a new container, so Dispose finds null only
			// if the form fails before that point.
			this.components = null;
			this.InitializeComponent();
		}

        private void NoOpHandler(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The bubble bar tab is created with this container, so it is released here only when
            // disposing is true.
            bool flag = disposing && this.components != null;
            if (flag)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
			this.components = new global::System.ComponentModel.Container();
			global::System.ComponentModel.ComponentResourceManager tabCatalog = new global::CalleDor._5Limit.Properties.PlaceholderResourceManager(typeof(global::ZalvoTraLimit.MainForm));
			this.bubbleBar1 = new global::DevComponents.DotNetBar.BubbleBar();
			this.bubbleBarTab1 = new global::DevComponents.DotNetBar.BubbleBarTab(this.components);
			this.bubbleButton1 = new global::DevComponents.DotNetBar.BubbleButton();
			this.bubbleButton2 = new global::DevComponents.DotNetBar.BubbleButton();
			this.bubbleButton3 = new global::DevComponents.DotNetBar.BubbleButton();
			this.bubbleButton4 = new global::DevComponents.DotNetBar.BubbleButton();
			this.bubbleButton5 = new global::DevComponents.DotNetBar.BubbleButton();
			this.bubbleButton6 = new global::DevComponents.DotNetBar.BubbleButton();
			this.bubbleButton7 = new global::DevComponents.DotNetBar.BubbleButton();
			this.bubbleButton8 = new global::DevComponents.DotNetBar.BubbleButton();
			this.buttonX9 = new global::DevComponents.DotNetBar.ButtonX();
			this.buttonX8 = new global::DevComponents.DotNetBar.ButtonX();
			this.buttonX7 = new global::DevComponents.DotNetBar.ButtonX();
			this.buttonX6 = new global::DevComponents.DotNetBar.ButtonX();
			this.buttonX5 = new global::DevComponents.DotNetBar.ButtonX();
			this.buttonX4 = new global::DevComponents.DotNetBar.ButtonX();
			this.buttonX3 = new global::DevComponents.DotNetBar.ButtonX();
			this.upButton = new global::DevComponents.DotNetBar.ButtonX();
			this.glassButton1 = new global::Glass.GlassButton();
			this.glassButton2 = new global::Glass.GlassButton();
			this.glassButton3 = new global::Glass.GlassButton();
			this.glassButton4 = new global::Glass.GlassButton();
			this.glassButton5 = new global::Glass.GlassButton();
			((global::System.ComponentModel.ISupportInitialize)(this.bubbleBar1)).BeginInit();
			base.SuspendLayout();
			this.bubbleBar1.Alignment = global::DevComponents.DotNetBar.eBubbleButtonAlignment.Bottom;
			this.bubbleBar1.AntiAlias = true;
			this.bubbleBar1.BackColor = Color.FromArgb(100, 255, 255, 255);
			this.bubbleBar1.BackgroundStyle.BackColor = Color.FromArgb(100, 255, 255, 255);
			this.bubbleBar1.BackgroundStyle.BackColor2 = Color.FromArgb(100, 255, 255, 255);
			this.bubbleBar1.BackgroundStyle.BackColorGradientType = global::DevComponents.DotNetBar.eGradientType.Radial;
			this.bubbleBar1.ButtonBackAreaStyle.BackColor = Color.FromArgb(100, 255, 255, 255);
			this.bubbleBar1.ButtonBackAreaStyle.BackColor2 = Color.FromArgb(100, 255, 255, 255);
			this.bubbleBar1.ButtonBackAreaStyle.BorderBottomWidth = 1;
			this.bubbleBar1.ButtonBackAreaStyle.BorderLeftWidth = 1;
			this.bubbleBar1.ButtonBackAreaStyle.BorderRightWidth = 1;
			this.bubbleBar1.ButtonBackAreaStyle.BorderTopWidth = 1;
			this.bubbleBar1.ButtonBackAreaStyle.PaddingBottom = 3;
			this.bubbleBar1.ButtonBackAreaStyle.PaddingLeft = 3;
			this.bubbleBar1.ButtonBackAreaStyle.PaddingRight = 3;
			this.bubbleBar1.ButtonBackAreaStyle.PaddingTop = 3;
			this.bubbleBar1.ImageSizeNormal = new global::System.Drawing.Size(24, 24);
			this.bubbleBar1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.bubbleBar1.Location = new global::System.Drawing.Point(12, 12);
			this.bubbleBar1.MouseOverTabColors.BorderColor = SystemColors.Highlight;
			this.bubbleBar1.Name = "bubbleBar1";
			this.bubbleBar1.SelectedTab = this.bubbleBarTab1;
			this.bubbleBar1.SelectedTabColors.BorderColor = Color.Black;
			this.bubbleBar1.Size = new global::System.Drawing.Size(363, 32);
			this.bubbleBar1.TabIndex = 18;
			this.bubbleBar1.Tabs.Add(this.bubbleBarTab1);
			this.bubbleBar1.Text = "bubbleBar1";
			this.bubbleBar1.TooltipFont = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.bubbleBar1.TooltipTextColor = Color.Red;
			this.bubbleBar1.Visible = false;
			this.bubbleBarTab1.BackColor = Color.FromArgb(221, 230, 247);
			this.bubbleBarTab1.BackColor2 = Color.FromArgb(138, 168, 228);
			this.bubbleBarTab1.Buttons.AddRange(new global::DevComponents.DotNetBar.BubbleButton[]
			{
				this.bubbleButton1,
				this.bubbleButton2,
				this.bubbleButton3,
				this.bubbleButton4,
				this.bubbleButton5,
				this.bubbleButton6,
				this.bubbleButton7,
				this.bubbleButton8
			});
			this.bubbleBarTab1.DarkBorderColor = Color.FromArgb(190, 105, 105, 105);
			this.bubbleBarTab1.LightBorderColor = Color.FromArgb(128, 255, 255, 255);
			this.bubbleBarTab1.Name = "bubbleBarTab1";
			this.bubbleBarTab1.PredefinedColor = global::DevComponents.DotNetBar.eTabItemColor.Blue;
			this.bubbleBarTab1.Text = "Recon";
			this.bubbleBarTab1.TextColor = Color.Black;
			this.bubbleButton1.Image = (global::System.Drawing.Image)tabCatalog.GetObject("bubbleButton1.Image");
			this.bubbleButton1.ImageLarge = (global::System.Drawing.Image)tabCatalog.GetObject("bubbleButton1.ImageLarge");
			this.bubbleButton1.Name = "bubbleButton1";
			this.bubbleButton1.Tag = "";
			this.bubbleButton1.TagString = "";
			this.bubbleButton1.TooltipText = "Hard Worker";
			this.bubbleButton2.Image = (global::System.Drawing.Image)tabCatalog.GetObject("bubbleButton2.Image");
			this.bubbleButton2.ImageLarge = (global::System.Drawing.Image)tabCatalog.GetObject("bubbleButton2.ImageLarge");
			this.bubbleButton2.Name = "bubbleButton2";
			this.bubbleButton2.Tag = "";
			this.bubbleButton2.TagString = "";
			this.bubbleButton2.TooltipText = "Search by Name";
			this.bubbleButton3.Image = (global::System.Drawing.Image)tabCatalog.GetObject("bubbleButton3.Image");
			this.bubbleButton3.ImageLarge = (global::System.Drawing.Image)tabCatalog.GetObject("bubbleButton3.ImageLarge");
			this.bubbleButton3.Name = "bubbleButton3";
			this.bubbleButton3.Tag = "";
			this.bubbleButton3.TagString = "";
			this.bubbleButton3.TooltipText = "99 Casino ";
			this.bubbleButton4.Image = (global::System.Drawing.Image)tabCatalog.GetObject("bubbleButton4.Image");
			this.bubbleButton4.ImageLarge = (global::System.Drawing.Image)tabCatalog.GetObject("bubbleButton4.ImageLarge");
			this.bubbleButton4.Name = "bubbleButton4";
			this.bubbleButton4.Tag = "";
			this.bubbleButton4.TagString = "";
			this.bubbleButton4.TooltipText = "Bet.365";
			this.bubbleButton5.Image = (global::System.Drawing.Image)tabCatalog.GetObject("bubbleButton5.Image");
			this.bubbleButton5.ImageLarge = (global::System.Drawing.Image)tabCatalog.GetObject("bubbleButton5.ImageLarge");
			this.bubbleButton5.Name = "bubbleButton5";
			this.bubbleButton5.Tag = "";
			this.bubbleButton5.TagString = "";
			this.bubbleButton5.TooltipText = "Poker Star";
			this.bubbleButton6.Image = (global::System.Drawing.Image)tabCatalog.GetObject("bubbleButton6.Image");
			this.bubbleButton6.ImageLarge = (global::System.Drawing.Image)tabCatalog.GetObject("bubbleButton6.ImageLarge");
			this.bubbleButton6.Name = "bubbleButton6";
			this.bubbleButton6.Tag = "";
			this.bubbleButton6.TagString = "";
			this.bubbleButton6.TooltipText = "Partypoker ";
			this.bubbleButton7.Image = (global::System.Drawing.Image)tabCatalog.GetObject("bubbleButton7.Image");
			this.bubbleButton7.ImageLarge = (global::System.Drawing.Image)tabCatalog.GetObject("bubbleButton7.ImageLarge");
			this.bubbleButton7.Name = "bubbleButton7";
			this.bubbleButton7.Tag = "";
			this.bubbleButton7.TagString = "";
			this.bubbleButton7.TooltipText = "Chip99";
			this.bubbleButton8.Image = (global::System.Drawing.Image)tabCatalog.GetObject("bubbleButton8.Image");
			this.bubbleButton8.ImageLarge = (global::System.Drawing.Image)tabCatalog.GetObject("bubbleButton8.ImageLarge");
			this.bubbleButton8.Name = "bubbleButton8";
			this.bubbleButton8.TooltipText = "BetWnnner 777 ";
			this.buttonX9.AccessibleRole = global::System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonX9.ColorTable = global::DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.buttonX9.Enabled = false;
			this.buttonX9.Location = new global::System.Drawing.Point(581, 164);
			this.buttonX9.Name = "buttonX9";
			this.buttonX9.Size = new global::System.Drawing.Size(90, 45);
			this.buttonX9.TabIndex = 32;
			this.buttonX9.Tag = "5";
			this.buttonX9.Text = "Limit";

			this.buttonX8.AccessibleRole = global::System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonX8.ColorTable = global::DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.buttonX8.Location = new global::System.Drawing.Point(674, 164);
			this.buttonX8.Name = "buttonX8";
			this.buttonX8.Size = new global::System.Drawing.Size(90, 45);
			this.buttonX8.TabIndex = 33;
			this.buttonX8.Tag = "6";
			this.buttonX8.Text = "O8Hi";

			this.buttonX7.AccessibleRole = global::System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonX7.ColorTable = global::DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.buttonX7.Enabled = false;
			this.buttonX7.Location = new global::System.Drawing.Point(488, 164);
			this.buttonX7.Name = "buttonX7";
			this.buttonX7.Size = new global::System.Drawing.Size(90, 45);
			this.buttonX7.TabIndex = 31;
			this.buttonX7.Tag = "4";
			this.buttonX7.Text = "O8";

			this.buttonX6.AccessibleRole = global::System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonX6.ColorTable = global::DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.buttonX6.Enabled = false;
			this.buttonX6.Location = new global::System.Drawing.Point(395, 164);
			this.buttonX6.Name = "buttonX6";
			this.buttonX6.Size = new global::System.Drawing.Size(90, 45);
			this.buttonX6.TabIndex = 30;
			this.buttonX6.Tag = "3";
			this.buttonX6.Text = "Pot Limit";

			this.buttonX5.AccessibleRole = global::System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonX5.ColorTable = global::DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.buttonX5.Enabled = false;
			this.buttonX5.Location = new global::System.Drawing.Point(302, 164);
			this.buttonX5.Name = "buttonX5";
			this.buttonX5.Size = new global::System.Drawing.Size(90, 45);
			this.buttonX5.TabIndex = 29;
			this.buttonX5.Tag = "2";
			this.buttonX5.Text = "No Limit";

			this.buttonX4.AccessibleRole = global::System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonX4.ColorTable = global::DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.buttonX4.Location = new global::System.Drawing.Point(209, 164);
			this.buttonX4.Name = "buttonX4";
			this.buttonX4.Size = new global::System.Drawing.Size(90, 45);
			this.buttonX4.TabIndex = 28;
			this.buttonX4.Tag = "1";
			this.buttonX4.Text = "Hold'em";

			this.buttonX3.AccessibleRole = global::System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonX3.ColorTable = global::DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.buttonX3.Location = new global::System.Drawing.Point(116, 164);
			this.buttonX3.Name = "buttonX3";
			this.buttonX3.Size = new global::System.Drawing.Size(90, 45);
			this.buttonX3.TabIndex = 27;
			this.buttonX3.Tag = "0";
			this.buttonX3.Text = "Omaha";

			this.upButton.AccessibleRole = global::System.Windows.Forms.AccessibleRole.PushButton;
			this.upButton.ColorTable = global::DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.upButton.Location = new global::System.Drawing.Point(23, 164);
			this.upButton.Name = "up";
			this.upButton.Size = new global::System.Drawing.Size(90, 45);
			this.upButton.TabIndex = 26;
			this.upButton.Tag = "0";
			this.upButton.Text = "Omaha";

			this.glassButton1.BackColor = Color.FromArgb(242, 244, 244);
			this.glassButton1.FadeOnFocus = true;
			this.glassButton1.Font = new Font("Segoe UI", 8f);
			this.glassButton1.ForeColor = Color.Black;
			this.glassButton1.GlowColor = Color.FromArgb(255, 248, 10);
			this.glassButton1.Location = new global::System.Drawing.Point(23, 91);
			this.glassButton1.Name = "glassButton1";
			this.glassButton1.OuterBorderColor = Color.DarkGray;
			this.glassButton1.ShineColor = Color.FromArgb(210, 210, 210);
			this.glassButton1.Size = new global::System.Drawing.Size(98, 45);
			this.glassButton1.TabIndex = 34;
			this.glassButton1.Text = "Options";

			this.glassButton2.BackColor= Color.FromArgb(242, 244, 244);
			this.glassButton2.FadeOnFocus		= true;
			this.glassButton2.Font				= new Font("Segoe UI", 8f);
			this.glassButton2.ForeColor		= Color.Black;
			this.glassButton2.GlowColor		= Color.FromArgb(255, 248, 10);
			this.glassButton2.Location			= new global::System.Drawing.Point(121, 91);
			this.glassButton2.Name				= "glassButton2";
			this.glassButton2.OuterBorderColor = Color.DarkGray;
			this.glassButton2.ShineColor		= Color.FromArgb(210, 210, 210);
			this.glassButton2.Size				= new global::System.Drawing.Size(98, 45);
			this.glassButton2.TabIndex			= 35;
			this.glassButton2.Text				= "Database";

			this.glassButton3.BackColor		= Color.FromArgb(242, 244, 244);
			this.glassButton3.FadeOnFocus		= true;
			this.glassButton3.Font				= new Font("Segoe UI", 8f);
			this.glassButton3.ForeColor		= Color.Black;
			this.glassButton3.GlowColor		= Color.FromArgb(255, 248, 10);
			this.glassButton3.Location			= new global::System.Drawing.Point(219, 91);
			this.glassButton3.Name				= "glassButton3";
			this.glassButton3.OuterBorderColor = Color.DarkGray;
			this.glassButton3.ShineColor		= Color.FromArgb(210, 210, 210);
			this.glassButton3.Size				= new global::System.Drawing.Size(98, 45);
			this.glassButton3.TabIndex			= 36;
			this.glassButton3.Text				= "LeakFinder";

			this.glassButton4.BackColor		= Color.FromArgb(242, 244, 244);
			this.glassButton4.FadeOnFocus		= true;
			this.glassButton4.Font				= new Font("Segoe UI", 8f);
			this.glassButton4.ForeColor		= Color.Black;
			this.glassButton4.GlowColor		= Color.FromArgb(255, 248, 10);
			this.glassButton4.Location			= new global::System.Drawing.Point(317, 91);
			this.glassButton4.Name				= "glassButton4";
			this.glassButton4.OuterBorderColor = Color.DarkGray;
			this.glassButton4.ShineColor		= Color.FromArgb(210, 210, 210);
			this.glassButton4.Size				= new global::System.Drawing.Size(98, 45);
			this.glassButton4.TabIndex			= 37;
			this.glassButton4.Text				= "Cash";

			this.glassButton5.BackColor		= Color.FromArgb(242, 244, 244);
			this.glassButton5.FadeOnFocus		= true;
			this.glassButton5.Font				= new Font("Segoe UI", 8f);
			this.glassButton5.ForeColor		= Color.Black;
			this.glassButton5.GlowColor		= Color.FromArgb(255, 248, 10);
			this.glassButton5.Location			= new global::System.Drawing.Point(421, 91);
			this.glassButton5.Name				= "glassButton5";
			this.glassButton5.OuterBorderColor = Color.DarkGray;
			this.glassButton5.ShineColor		= Color.FromArgb(210, 210, 210);
			this.glassButton5.Size				= new global::System.Drawing.Size(98, 45);
			this.glassButton5.TabIndex			= 38;
			this.glassButton5.Text				= "Tourn";

			base.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new global::System.Drawing.Size(821, 264);
			base.Controls.Add(this.glassButton5);
			base.Controls.Add(this.glassButton4);
			base.Controls.Add(this.glassButton3);
			base.Controls.Add(this.glassButton2);
			base.Controls.Add(this.glassButton1);
			base.Controls.Add(this.buttonX9);
			base.Controls.Add(this.buttonX8);
			base.Controls.Add(this.buttonX7);
			base.Controls.Add(this.buttonX6);
			base.Controls.Add(this.buttonX5);
			base.Controls.Add(this.buttonX4);
			base.Controls.Add(this.buttonX3);
			base.Controls.Add(this.upButton);
			base.Controls.Add(this.bubbleBar1);
			base.Name = "main";
			this.Text = "Zalvotra [Limit - No Wizard]";
			((global::System.ComponentModel.ISupportInitialize)(this.bubbleBar1)).EndInit();
			base.ResumeLayout(false);
		}

		private global::System.ComponentModel.IContainer components;

		private global::DevComponents.DotNetBar.BubbleBar bubbleBar1;

		private global::DevComponents.DotNetBar.BubbleBarTab bubbleBarTab1;

		private global::DevComponents.DotNetBar.BubbleButton bubbleButton1;

		private global::DevComponents.DotNetBar.BubbleButton bubbleButton2;

		private global::DevComponents.DotNetBar.BubbleButton bubbleButton3;

		private global::DevComponents.DotNetBar.BubbleButton bubbleButton4;

		private global::DevComponents.DotNetBar.BubbleButton bubbleButton5;

		private global::DevComponents.DotNetBar.BubbleButton bubbleButton6;

		private global::DevComponents.DotNetBar.BubbleButton bubbleButton7;

		private global::DevComponents.DotNetBar.BubbleButton bubbleButton8;

		/// <summary>
		/// Each ButtonX carries a string Tag from "0" to "6". buttonX3 and upButton share "0" and
		/// the text "Omaha", and four of the buttons start disabled.
		/// </summary>
		private global::DevComponents.DotNetBar.ButtonX buttonX9;

		private global::DevComponents.DotNetBar.ButtonX buttonX8;

		private global::DevComponents.DotNetBar.ButtonX buttonX7;

		private global::DevComponents.DotNetBar.ButtonX buttonX6;

		private global::DevComponents.DotNetBar.ButtonX buttonX5;

		private global::DevComponents.DotNetBar.ButtonX buttonX4;

		private global::DevComponents.DotNetBar.ButtonX buttonX3;

		private global::DevComponents.DotNetBar.ButtonX upButton;

		private global::Glass.GlassButton glassButton1;

		private global::Glass.GlassButton glassButton2;

		private global::Glass.GlassButton glassButton3;

		private global::Glass.GlassButton glassButton4;

		private global::Glass.GlassButton glassButton5;
	}
}
