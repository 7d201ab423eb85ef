/*
 * A small fixed tool-window dialog that warns about a display DPI change, showing an icon, a bold
 * message and a "How?" link. The constructor builds the controls, then replaces the designer texts
 * with strings looked up by key. When `Registered` is false or `IsLbServiceRunning` returns true,
 * it swaps the message for a different looked-up string and hides the link. `ShowAboutDialog`
 * shows the dialog modally, and clicking the link opens a help page and closes the dialog.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CalleDor._5;

namespace CalleDor.AboutDialogs
{
    internal class AboutDialog : FrmDPIFix
    {
        private IContainer components;

        private PictureBox pictureBox1;

        private Label label1;

        private LinkLabel linkLabel1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            pictureBox1 = new PictureBox();
            label1 = new Label();
            linkLabel1 = new LinkLabel();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            pictureBox1.Image = CalleDor._5.Properties.Resources.info;
            pictureBox1.Location = new System.Drawing.Point(12, 9);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(37, 37);
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            label1.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.Location = new System.Drawing.Point(57, 12);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(429, 37);
            label1.TabIndex = 1;
            label1.Text = "The system DPI was changed, and will cause the ZalvoTra software to display\r\nincorrectly, in order to fix this issue, please enable DPI Scaling.";
            linkLabel1.AutoSize = true;
            linkLabel1.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Bold, GraphicsUnit.Point, 0);
            linkLabel1.Location = new System.Drawing.Point(353, 25);
            linkLabel1.Name = "linkLabel1";
            linkLabel1.Size = new System.Drawing.Size(32, 13);
            linkLabel1.TabIndex = 2;
            linkLabel1.TabStop = true;
            linkLabel1.Text = "How?";
            linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
            base.AutoScaleMode = AutoScaleMode.None;
            BackColor = SystemColors.ControlLightLight;
            base.ClientSize = new System.Drawing.Size(490, 54);
            base.Controls.Add(linkLabel1);
            base.Controls.Add(label1);
            base.Controls.Add(pictureBox1);
            Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "FrmDpiInfo";
            base.StartPosition = FormStartPosition.CenterParent;
            Text = "ZalvoTra - DPI Issue";
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AboutDialog()
        {
            components = null;
            InitializeComponent();
            // This must run after `InitializeComponent` because it writes into the controls
            // created there; the license branch below may then overwrite the label text again.
            ApplyLang();
            if (!LicenseState.LicenseManager.Registered || LicenseState.LicenseManager.IsLbServiceRunning())
            {
                label1.Text = Formatting.ConfigReader.GetText("RRFTua");
                linkLabel1.Hide();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyLang()
        {
            label1.Text = Formatting.ConfigReader.GetText("RRFTr9");
            Text = Formatting.ConfigReader.GetText("RQZT8WW8J");
            linkLabel1.Text = Formatting.ConfigReader.GetText("RRFTaa");
        }

        /// <summary>
        /// Returns the label text as it currently stands, so it reflects whichever message the
        /// constructor chose.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetResultText() { return label1.Text; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowAboutDialog()
        {
            AboutDialog aboutDialog = new AboutDialog();
            aboutDialog.ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The page is opened first, and then the dialog closes itself.
            Process.Start("http://windows.microsoft.com/en-us/windows7/make-things-on-the-screen-easier-to-see", "_blank");
            Close();
        }
    }
}
