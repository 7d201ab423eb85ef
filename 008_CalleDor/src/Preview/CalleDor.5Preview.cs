/*
 * Defines a fixed-size window holding a single PreviewSurface placed at its top-left corner.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Preview
{
    class PreviewForm : Form
    {
        /// <summary>
        /// The only child control, created and sized in InitializeComponent.
        /// </summary>
        PreviewSurface showPicturesP;
        private System.ComponentModel.IContainer components = null;

        public PreviewForm()
        {
            this.InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.showPicturesP = new PreviewSurface();
            this.SuspendLayout();

            this.showPicturesP.Location = new Point(0,0);
            this.showPicturesP.Name = "myPic";
            this.showPicturesP.Size = new Size(933,663);
            this.showPicturesP.TabIndex = 0;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(938,657);
            this.Controls.Add(this.showPicturesP);
            this.Name = "f_inbox";
            this.Text = "Your Currently Available BelteLin 2 Auto-Import Tags";
            this.ResumeLayout(false);
        }
    }
}
