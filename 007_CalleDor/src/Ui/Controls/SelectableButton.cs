/*
 * Draws a button skinned with bitmaps, choosing the face image from its pressed state, hover state
 * and size, with a docked label that carries the caption. The label fills the control, so it
 * receives the mouse enter, leave and click events. Its handlers update isMouseOver or Pressed and
 * call Refresh, which repaints through OnPaint. OnPaint picks the skin, draws any BackgroundImage
 * centred at half size, then copies Text into the label. Only a click sets Pressed here; callers
 * clear it through the property.
 */
namespace Ui.Controls
{
    internal class SelectableButton : System.Windows.Forms.Button
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label lblText;

        /// <summary>
        /// Gates hover tracking and click latching; SetAppearanceEnabled sets it together with the
        /// text colour.
        /// </summary>
        public bool IsSelectable = true;
        /// <summary>
        /// Backing field for Pressed; writing it directly skips the Refresh that the property
        /// setter does.
        /// </summary>
        public bool IsPressed = false;
        private bool isMouseOver = false;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        public SelectableButton() {
            components = null;
            this.IsSelectable = true;
            this.IsPressed = false;
            this.isMouseOver = false;

            InitializeComponent();

            lblText = new System.Windows.Forms.Label();
            this.Controls.Add(lblText);
            lblText.BackColor = System.Drawing.Color.Transparent;
            lblText.Location = new System.Drawing.Point(0, 0);
            lblText.Size = this.Size;
            // This caption lasts only until the first paint, when OnPaint replaces it with Text.
            lblText.Text = Localization.StringTable.a4hP92QMpn(109070) + System.Environment.NewLine + Localization.StringTable.a4hP92QMpn(109086);
            lblText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblText.Dock = System.Windows.Forms.DockStyle.Fill;
            lblText.MouseEnter += mouseEnter;
            lblText.MouseLeave += mouseExit;
            lblText.MouseClick += lblText_MouseClick;
        }

        private void lblText_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (!this.Enabled) return;
            
            // Click is raised for every click on an enabled button, even when the button will not
            // latch below.
            base.OnClick(e);

            int nIndex = 0;
            // Latches only when selectable and Tag parses as an integer: Tag "3" latches, while a
            // null or non-numeric Tag only raises Click.
            if (!IsSelectable || this.Tag == null || !int.TryParse(this.Tag.ToString(), out nIndex)) return;

            Pressed = true;

            // Hover is cleared so that once Pressed is reset, the normal skin shows until the
            // mouse enters again.
            isMouseOver = false;

            this.Refresh();
        }

        public void SetAppearanceEnabled(bool isTF) {
            lblText.ForeColor = isTF ? System.Drawing.Color.Black : System.Drawing.Color.Gray;
            IsSelectable = isTF;
        }

        public bool Pressed {
            get
            {
                return IsPressed;
            }
            set
            {
                IsPressed = value;
                // Repaints at once so that callers setting or clearing the pressed state see the
                // change.
                this.Refresh();
            }
        }

        private void mouseExit(object sender, System.EventArgs e) {
            if (!this.Enabled || !IsSelectable) return;

            isMouseOver = false;

            this.Refresh();
        }

        private void mouseEnter(object sender, System.EventArgs e) {
            if (!this.Enabled ||!IsSelectable) return;

            isMouseOver = true;

            this.Refresh();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pevent) {
            System.Drawing.Bitmap btnImg;
            // Pressed takes priority over hover, and hover over the normal look.
            if (Pressed) {
                btnImg = CalleDor._5Limit.Properties.Resources.button_press;
            } else if (isMouseOver) {
                // The width bands differ by state. At width 40, the normal look uses the small
                // image, but hover has no small case and uses button_select.
                if (this.Width >= 260) {
                    btnImg = CalleDor._5Limit.Properties.Resources.button_select_big;
                } else if (this.Width <= 20) {
                    btnImg = CalleDor._5Limit.Properties.Resources.button_select_ver;
                }
                else {
                    btnImg = CalleDor._5Limit.Properties.Resources.button_select;
                }
            } else {
                if (this.Width >= 260) {
                    btnImg = CalleDor._5Limit.Properties.Resources.button_normal_big;
                } else if (this.Width <= 20) {
                    btnImg = CalleDor._5Limit.Properties.Resources.button_normal_vert;
                } else if (this.Width < 50) {
                    btnImg = CalleDor._5Limit.Properties.Resources.button_normal_small;
                }
                else {
                    btnImg = CalleDor._5Limit.Properties.Resources.button_normal;
                }
            }

            // The exact 52 by 23 size overrides every width band with its own three images.
            if (this.Width == 52 && this.Height == 23) {
                if (Pressed) {
                    btnImg = CalleDor._5Limit.Properties.Resources.button_press_step4;
                } else if (isMouseOver) {
                    btnImg = CalleDor._5Limit.Properties.Resources.button_select_step4;
                }
                else {
                    btnImg = CalleDor._5Limit.Properties.Resources.button_normal_step4;
                }
            }

            pevent.Graphics.DrawImage(btnImg, 0, 0, this.Width, this.Height);

            if (this.BackgroundImage != null) {
                // Centres an image at half the width and two thirds of the height. For 100 by 30,
                // it is drawn at (25, 5) with size 50 by 20.
                pevent.Graphics.DrawImage(this.BackgroundImage, this.Width / 2 - this.Width/4, this.Height / 2 - this.Height * 2/6, this.Width / 2, this.Height * 2/3);
            }

            // Keeps the label in step with Text on every repaint, because the label covers the
            // button's own text.
            lblText.Text = this.Text;
        }
    }
}
