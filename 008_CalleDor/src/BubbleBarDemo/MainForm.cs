/*
 * Builds a window of third-party button controls: a hidden bubble bar whose single tab holds eight
 * bubble buttons, a row of eight orange buttons with four disabled, and five glass buttons above
 * them. The constructor runs InitializeComponent, which creates each control, styles and places
 * it, then adds it to the form.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BubbleBarDemo
{
	internal class MainForm : Form
	{
		/// <summary>
		/// Handed to the bubble bar tab's constructor; Dispose releases it only when disposing is
		/// true.
		/// </summary>
		private IContainer components = null;

		private DevComponents.DotNetBar.BubbleBar bubbleBar;

		private DevComponents.DotNetBar.BubbleBarTab bubbleBarTab;

		private DevComponents.DotNetBar.BubbleButton bubbleButton1;

		private DevComponents.DotNetBar.BubbleButton bubbleButton2;

		private DevComponents.DotNetBar.BubbleButton bubbleButton3;

		private DevComponents.DotNetBar.BubbleButton bubbleButton4;

		private DevComponents.DotNetBar.BubbleButton bubbleButton5;

		private DevComponents.DotNetBar.BubbleButton bubbleButton6;

		private DevComponents.DotNetBar.BubbleButton bubbleButton7;

		private DevComponents.DotNetBar.BubbleButton bubbleButton8;

		private DevComponents.DotNetBar.ButtonX buttonX1;

		private DevComponents.DotNetBar.ButtonX buttonX2;

		private DevComponents.DotNetBar.ButtonX buttonX3;

		private DevComponents.DotNetBar.ButtonX buttonX4;

		private DevComponents.DotNetBar.ButtonX buttonX5;

		private DevComponents.DotNetBar.ButtonX buttonX6;

		private DevComponents.DotNetBar.ButtonX buttonX7;

		private DevComponents.DotNetBar.ButtonX buttonX8;

		private Glass.GlassButton glassButton1;

		private Glass.GlassButton glassButton2;

		private Glass.GlassButton glassButton3;

		private Glass.GlassButton glassButton4;

		private Glass.GlassButton glassButton5;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
                this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// BeginInit/EndInit on the bubble bar and SuspendLayout/ResumeLayout bracket every
		/// assignment, so settings apply together rather than one at a time.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(MainForm));
			this.bubbleBar = new DevComponents.DotNetBar.BubbleBar();
			this.bubbleBarTab = new DevComponents.DotNetBar.BubbleBarTab(this.components);
			this.bubbleButton1 = new DevComponents.DotNetBar.BubbleButton();
			this.bubbleButton2 = new DevComponents.DotNetBar.BubbleButton();
			this.bubbleButton3 = new DevComponents.DotNetBar.BubbleButton();
			this.bubbleButton4 = new DevComponents.DotNetBar.BubbleButton();
			this.bubbleButton5 = new DevComponents.DotNetBar.BubbleButton();
			this.bubbleButton6 = new DevComponents.DotNetBar.BubbleButton();
			this.bubbleButton7 = new DevComponents.DotNetBar.BubbleButton();
			this.bubbleButton8 = new DevComponents.DotNetBar.BubbleButton();
			this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
			this.buttonX2 = new DevComponents.DotNetBar.ButtonX();
			this.buttonX3 = new DevComponents.DotNetBar.ButtonX();
			this.buttonX4 = new DevComponents.DotNetBar.ButtonX();
			this.buttonX5 = new DevComponents.DotNetBar.ButtonX();
			this.buttonX6 = new DevComponents.DotNetBar.ButtonX();
			this.buttonX7 = new DevComponents.DotNetBar.ButtonX();
			this.buttonX8 = new DevComponents.DotNetBar.ButtonX();
			this.glassButton1 = new Glass.GlassButton();
			this.glassButton2 = new Glass.GlassButton();
			this.glassButton3 = new Glass.GlassButton();
			this.glassButton4 = new Glass.GlassButton();
			this.glassButton5 = new Glass.GlassButton();
			((ISupportInitialize)this.bubbleBar).BeginInit();
			base.SuspendLayout();
			this.bubbleBar.Alignment = DevComponents.DotNetBar.eBubbleButtonAlignment.Top;
			this.bubbleBar.AntiAlias = true;
			this.bubbleBar.BackColor = Color.FromArgb(100, 255, 255, 255);
			this.bubbleBar.BackgroundStyle.BackColor = Color.FromArgb(100, 255, 255, 255);
			this.bubbleBar.BackgroundStyle.BackColor2 = Color.FromArgb(100, 255, 255, 255);
			this.bubbleBar.BackgroundStyle.BackColorGradientType = DevComponents.DotNetBar.eGradientType.Radial;
			this.bubbleBar.ButtonBackAreaStyle.BackColor = Color.FromArgb(100, 255, 255, 255);
			this.bubbleBar.ButtonBackAreaStyle.BackColor2 = Color.FromArgb(100, 255, 255, 255);
			this.bubbleBar.ButtonBackAreaStyle.BorderBottomWidth = 1;
			this.bubbleBar.ButtonBackAreaStyle.BorderLeftWidth = 1;
			this.bubbleBar.ButtonBackAreaStyle.BorderRightWidth = 1;
			this.bubbleBar.ButtonBackAreaStyle.BorderTopWidth = 1;
			this.bubbleBar.ButtonBackAreaStyle.PaddingBottom = 3;
			this.bubbleBar.ButtonBackAreaStyle.PaddingLeft = 3;
			this.bubbleBar.ButtonBackAreaStyle.PaddingRight = 3;
			this.bubbleBar.ButtonBackAreaStyle.PaddingTop = 3;
			this.bubbleBar.ImageSizeNormal = new Size(24, 24);
			this.bubbleBar.LicenseKey = StringLookup.StringTable.FYqtlkQS2E(0);
			this.bubbleBar.Location = new Point(12, 12);
			this.bubbleBar.MouseOverTabColors.BorderColor = SystemColors.Highlight;
			this.bubbleBar.Name = StringLookup.StringTable.FYqtlkQS2E(76);
			this.bubbleBar.SelectedTab = this.bubbleBarTab;
			this.bubbleBar.SelectedTabColors.BorderColor = Color.Black;
			this.bubbleBar.Size = new Size(363, 32);
			this.bubbleBar.TabIndex = 18;
			this.bubbleBar.Tabs.Add(this.bubbleBarTab);
			this.bubbleBar.Text = StringLookup.StringTable.FYqtlkQS2E(100);
			this.bubbleBar.TooltipFont = new Font(StringLookup.StringTable.FYqtlkQS2E(124), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.bubbleBar.TooltipTextColor = Color.Red;
			this.bubbleBar.Visible = false;
			this.bubbleBarTab.BackColor = Color.FromArgb(221, 230, 247);
			this.bubbleBarTab.BackColor2 = Color.FromArgb(138, 168, 228);
			this.bubbleBarTab.Buttons.AddRange(new DevComponents.DotNetBar.BubbleButton[]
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
			this.bubbleBarTab.DarkBorderColor = Color.FromArgb(190, 105, 105, 105);
			this.bubbleBarTab.LightBorderColor = Color.FromArgb(128, 255, 255, 255);
			this.bubbleBarTab.Name = StringLookup.StringTable.FYqtlkQS2E(140);
			this.bubbleBarTab.PredefinedColor = DevComponents.DotNetBar.eTabItemColor.Blue;
			this.bubbleBarTab.Text = StringLookup.StringTable.FYqtlkQS2E(170);
			this.bubbleBarTab.TextColor = Color.Black;
			this.bubbleButton1.Image = (Image)componentResourceManager.GetObject(StringLookup.StringTable.FYqtlkQS2E(200));
			this.bubbleButton1.ImageLarge = (Image)componentResourceManager.GetObject(StringLookup.StringTable.FYqtlkQS2E(238));
			this.bubbleButton1.Name = StringLookup.StringTable.FYqtlkQS2E(286);
			this.bubbleButton1.Tag = StringLookup.StringTable.FYqtlkQS2E(312);
			this.bubbleButton1.TagString = StringLookup.StringTable.FYqtlkQS2E(318);
			this.bubbleButton1.TooltipText = StringLookup.StringTable.FYqtlkQS2E(324);
			this.bubbleButton2.Image = (Image)componentResourceManager.GetObject(StringLookup.StringTable.FYqtlkQS2E(356));
			this.bubbleButton2.ImageLarge = (Image)componentResourceManager.GetObject(StringLookup.StringTable.FYqtlkQS2E(394));
			this.bubbleButton2.Name = StringLookup.StringTable.FYqtlkQS2E(442);
			this.bubbleButton2.Tag = StringLookup.StringTable.FYqtlkQS2E(468);
			this.bubbleButton2.TagString = StringLookup.StringTable.FYqtlkQS2E(474);
			this.bubbleButton2.TooltipText = StringLookup.StringTable.FYqtlkQS2E(480);
			this.bubbleButton3.Image = (Image)componentResourceManager.GetObject(StringLookup.StringTable.FYqtlkQS2E(524));
			this.bubbleButton3.ImageLarge = (Image)componentResourceManager.GetObject(StringLookup.StringTable.FYqtlkQS2E(562));
			this.bubbleButton3.Name = StringLookup.StringTable.FYqtlkQS2E(610);
			this.bubbleButton3.Tag = StringLookup.StringTable.FYqtlkQS2E(636);
			this.bubbleButton3.TagString = StringLookup.StringTable.FYqtlkQS2E(642);
			this.bubbleButton3.TooltipText = StringLookup.StringTable.FYqtlkQS2E(648);
			this.bubbleButton4.Image = (Image)componentResourceManager.GetObject(StringLookup.StringTable.FYqtlkQS2E(688));
			this.bubbleButton4.ImageLarge = (Image)componentResourceManager.GetObject(StringLookup.StringTable.FYqtlkQS2E(726));
			this.bubbleButton4.Name = StringLookup.StringTable.FYqtlkQS2E(774);
			this.bubbleButton4.Tag = StringLookup.StringTable.FYqtlkQS2E(800);
			this.bubbleButton4.TagString = StringLookup.StringTable.FYqtlkQS2E(806);
			this.bubbleButton4.TooltipText = StringLookup.StringTable.FYqtlkQS2E(812);
			this.bubbleButton5.Image = (Image)componentResourceManager.GetObject(StringLookup.StringTable.FYqtlkQS2E(860));
			this.bubbleButton5.ImageLarge = (Image)componentResourceManager.GetObject(StringLookup.StringTable.FYqtlkQS2E(898));
			this.bubbleButton5.Name = StringLookup.StringTable.FYqtlkQS2E(946);
			this.bubbleButton5.Tag = StringLookup.StringTable.FYqtlkQS2E(972);
			this.bubbleButton5.TagString = StringLookup.StringTable.FYqtlkQS2E(978);
			this.bubbleButton5.TooltipText = StringLookup.StringTable.FYqtlkQS2E(984);
			this.bubbleButton6.Image = (Image)componentResourceManager.GetObject(StringLookup.StringTable.FYqtlkQS2E(1016));
			this.bubbleButton6.ImageLarge = (Image)componentResourceManager.GetObject(StringLookup.StringTable.FYqtlkQS2E(1054));
			this.bubbleButton6.Name = StringLookup.StringTable.FYqtlkQS2E(1102);
			this.bubbleButton6.Tag = StringLookup.StringTable.FYqtlkQS2E(1128);
			this.bubbleButton6.TagString = StringLookup.StringTable.FYqtlkQS2E(1134);
			this.bubbleButton6.TooltipText = StringLookup.StringTable.FYqtlkQS2E(1140);
			this.bubbleButton7.Image = (Image)componentResourceManager.GetObject(StringLookup.StringTable.FYqtlkQS2E(1176));
			this.bubbleButton7.ImageLarge = (Image)componentResourceManager.GetObject(StringLookup.StringTable.FYqtlkQS2E(1214));
			this.bubbleButton7.Name = StringLookup.StringTable.FYqtlkQS2E(1262);
			this.bubbleButton7.Tag = StringLookup.StringTable.FYqtlkQS2E(1288);
			this.bubbleButton7.TagString = StringLookup.StringTable.FYqtlkQS2E(1294);
			this.bubbleButton7.TooltipText = StringLookup.StringTable.FYqtlkQS2E(1300);
			this.bubbleButton8.Image = (Image)componentResourceManager.GetObject(StringLookup.StringTable.FYqtlkQS2E(1346));
			this.bubbleButton8.ImageLarge = (Image)componentResourceManager.GetObject(StringLookup.StringTable.FYqtlkQS2E(1388));
			this.bubbleButton8.Name = StringLookup.StringTable.FYqtlkQS2E(1440);
			this.bubbleButton8.TooltipText = StringLookup.StringTable.FYqtlkQS2E(1470);
			this.buttonX1.AccessibleRole = AccessibleRole.PushButton;
			this.buttonX1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.buttonX1.Enabled = false;
			this.buttonX1.Location = new Point(581, 164);
			this.buttonX1.Name = StringLookup.StringTable.FYqtlkQS2E(1494);
			this.buttonX1.Size = new Size(90, 45);
			this.buttonX1.TabIndex = 32;
			this.buttonX1.Tag = StringLookup.StringTable.FYqtlkQS2E(1514);
			this.buttonX1.Text = StringLookup.StringTable.FYqtlkQS2E(1520);
			this.buttonX2.AccessibleRole = AccessibleRole.PushButton;
			this.buttonX2.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.buttonX2.Location = new Point(674, 164);
			this.buttonX2.Name = StringLookup.StringTable.FYqtlkQS2E(1588);
			this.buttonX2.Size = new Size(90, 45);
			this.buttonX2.TabIndex = 33;
			this.buttonX2.Tag = StringLookup.StringTable.FYqtlkQS2E(1612);
			this.buttonX2.Text = StringLookup.StringTable.FYqtlkQS2E(1618);
			this.buttonX3.AccessibleRole = AccessibleRole.PushButton;
			this.buttonX3.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.buttonX3.Enabled = false;
			this.buttonX3.Location = new Point(488, 164);
			this.buttonX3.Name = StringLookup.StringTable.FYqtlkQS2E(1642);
			this.buttonX3.Size = new Size(90, 45);
			this.buttonX3.TabIndex = 31;
			this.buttonX3.Tag = StringLookup.StringTable.FYqtlkQS2E(1662);
			this.buttonX3.Text = StringLookup.StringTable.FYqtlkQS2E(1668);
			this.buttonX4.AccessibleRole = AccessibleRole.PushButton;
			this.buttonX4.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.buttonX4.Enabled = false;
			this.buttonX4.Location = new Point(395, 164);
			this.buttonX4.Name = StringLookup.StringTable.FYqtlkQS2E(1726);
			this.buttonX4.Size = new Size(90, 45);
			this.buttonX4.TabIndex = 30;
			this.buttonX4.Tag = StringLookup.StringTable.FYqtlkQS2E(1746);
			this.buttonX4.Text = StringLookup.StringTable.FYqtlkQS2E(1752);
			this.buttonX5.AccessibleRole = AccessibleRole.PushButton;
			this.buttonX5.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.buttonX5.Enabled = false;
			this.buttonX5.Location = new Point(302, 164);
			this.buttonX5.Name = StringLookup.StringTable.FYqtlkQS2E(1818);
			this.buttonX5.Size = new Size(90, 45);
			this.buttonX5.TabIndex = 29;
			this.buttonX5.Tag = StringLookup.StringTable.FYqtlkQS2E(1838);
			this.buttonX5.Text = StringLookup.StringTable.FYqtlkQS2E(1844);
			this.buttonX6.AccessibleRole = AccessibleRole.PushButton;
			this.buttonX6.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.buttonX6.Location = new Point(209, 164);
			this.buttonX6.Name = StringLookup.StringTable.FYqtlkQS2E(1914);
			this.buttonX6.Size = new Size(90, 45);
			this.buttonX6.TabIndex = 28;
			this.buttonX6.Tag = StringLookup.StringTable.FYqtlkQS2E(1934);
			this.buttonX6.Text = StringLookup.StringTable.FYqtlkQS2E(1940);
			this.buttonX7.AccessibleRole = AccessibleRole.PushButton;
			this.buttonX7.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.buttonX7.Location = new Point(116, 164);
			this.buttonX7.Name = StringLookup.StringTable.FYqtlkQS2E(2002);
			this.buttonX7.Size = new Size(90, 45);
			this.buttonX7.TabIndex = 27;
			this.buttonX7.Tag = StringLookup.StringTable.FYqtlkQS2E(2022);
			this.buttonX7.Text = StringLookup.StringTable.FYqtlkQS2E(2028);
			this.buttonX8.AccessibleRole = AccessibleRole.PushButton;
			this.buttonX8.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.buttonX8.Location = new Point(23, 164);
			this.buttonX8.Name = StringLookup.StringTable.FYqtlkQS2E(2094);
			this.buttonX8.Size = new Size(90, 45);
			this.buttonX8.TabIndex = 26;
			this.buttonX8.Tag = StringLookup.StringTable.FYqtlkQS2E(2114);
			this.buttonX8.Text = StringLookup.StringTable.FYqtlkQS2E(2120);
			this.glassButton1.BackColor = Color.FromArgb(242, 244, 244);
			this.glassButton1.FadeOnFocus = true;
			this.glassButton1.Font = new Font(StringLookup.StringTable.FYqtlkQS2E(2168), 8f);
			this.glassButton1.ForeColor = Color.Black;
			this.glassButton1.GlowColor = Color.FromArgb(255, 248, 10);
			this.glassButton1.Location = new Point(23, 91);
			this.glassButton1.Name = StringLookup.StringTable.FYqtlkQS2E(2184);
			this.glassButton1.OuterBorderColor = Color.DarkGray;
			this.glassButton1.ShineColor = Color.FromArgb(210, 210, 210);
			this.glassButton1.Size = new Size(98, 45);
			this.glassButton1.TabIndex = 34;
			this.glassButton1.Text = StringLookup.StringTable.FYqtlkQS2E(2212);
			this.glassButton2.BackColor = Color.FromArgb(242, 244, 244);
			this.glassButton2.FadeOnFocus = true;
			this.glassButton2.Font = new Font(StringLookup.StringTable.FYqtlkQS2E(2248), 8f);
			this.glassButton2.ForeColor = Color.Black;
			this.glassButton2.GlowColor = Color.FromArgb(255, 248, 10);
			this.glassButton2.Location = new Point(121, 91);
			this.glassButton2.Name = StringLookup.StringTable.FYqtlkQS2E(2264);
			this.glassButton2.OuterBorderColor = Color.DarkGray;
			this.glassButton2.ShineColor = Color.FromArgb(210, 210, 210);
			this.glassButton2.Size = new Size(98, 45);
			this.glassButton2.TabIndex = 35;
			this.glassButton2.Text = StringLookup.StringTable.FYqtlkQS2E(2292);
			this.glassButton3.BackColor = Color.FromArgb(242, 244, 244);
			this.glassButton3.FadeOnFocus = true;
			this.glassButton3.Font = new Font(StringLookup.StringTable.FYqtlkQS2E(2362), 8f);
			this.glassButton3.ForeColor = Color.Black;
			this.glassButton3.GlowColor = Color.FromArgb(255, 248, 10);
			this.glassButton3.Location = new Point(219, 91);
			this.glassButton3.Name = StringLookup.StringTable.FYqtlkQS2E(2378);
			this.glassButton3.OuterBorderColor = Color.DarkGray;
			this.glassButton3.ShineColor = Color.FromArgb(210, 210, 210);
			this.glassButton3.Size = new Size(98, 45);
			this.glassButton3.TabIndex = 36;
			this.glassButton3.Text = StringLookup.StringTable.FYqtlkQS2E(2406);
			this.glassButton4.BackColor = Color.FromArgb(242, 244, 244);
			this.glassButton4.FadeOnFocus = true;
			this.glassButton4.Font = new Font(StringLookup.StringTable.FYqtlkQS2E(2474), 8f);
			this.glassButton4.ForeColor = Color.Black;
			this.glassButton4.GlowColor = Color.FromArgb(255, 248, 10);
			this.glassButton4.Location = new Point(317, 91);
			this.glassButton4.Name = StringLookup.StringTable.FYqtlkQS2E(2490);
			this.glassButton4.OuterBorderColor = Color.DarkGray;
			this.glassButton4.ShineColor = Color.FromArgb(210, 210, 210);
			this.glassButton4.Size = new Size(98, 45);
			this.glassButton4.TabIndex = 37;
			this.glassButton4.Text = StringLookup.StringTable.FYqtlkQS2E(2518);
			this.glassButton5.BackColor = Color.FromArgb(242, 244, 244);
			this.glassButton5.FadeOnFocus = true;
			this.glassButton5.Font = new Font(StringLookup.StringTable.FYqtlkQS2E(2586), 8f);
			this.glassButton5.ForeColor = Color.Black;
			this.glassButton5.GlowColor = Color.FromArgb(255, 248, 10);
			this.glassButton5.Location = new Point(421, 91);
			this.glassButton5.Name = StringLookup.StringTable.FYqtlkQS2E(2602);
			this.glassButton5.OuterBorderColor = Color.DarkGray;
			this.glassButton5.ShineColor = Color.FromArgb(210, 210, 210);
			this.glassButton5.Size = new Size(98, 45);
			this.glassButton5.TabIndex = 38;
			this.glassButton5.Text = StringLookup.StringTable.FYqtlkQS2E(2630);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.None;
			this.ClientSize = new Size(821, 264);
			base.Controls.Add(this.glassButton5);
			base.Controls.Add(this.glassButton4);
			base.Controls.Add(this.glassButton3);
			base.Controls.Add(this.glassButton2);
			base.Controls.Add(this.glassButton1);
			base.Controls.Add(this.buttonX1);
			base.Controls.Add(this.buttonX2);
			base.Controls.Add(this.buttonX3);
			base.Controls.Add(this.buttonX4);
			base.Controls.Add(this.buttonX5);
			base.Controls.Add(this.buttonX6);
			base.Controls.Add(this.buttonX7);
			base.Controls.Add(this.buttonX8);
			base.Controls.Add(this.bubbleBar);
			base.Name = StringLookup.StringTable.FYqtlkQS2E(2696);
			this.Text = StringLookup.StringTable.FYqtlkQS2E(2708);
			((ISupportInitialize)this.bubbleBar).EndInit();
			base.ResumeLayout(false);
		}

		public MainForm()
		{
			InitializeComponent();
		}
	}
}
