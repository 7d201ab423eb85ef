using System;
using System.Windows.Forms;
using System.Drawing;

namespace ElbeNex
{
    class LBButton : Button
    {
        private ToolTip toolTip;

        private Label lb;

        public bool TmpEnabled = true;

        public bool on = false;
        bool selected = false;


        public LBButton()
            : base()
        {
            InitializeComponent();

            this.lb = new Label();

            Controls.Add(lb);

            lb.BackColor = Color.Transparent;
            lb.Location = new Point(0, 0);
            lb.Size = this.Size;
            lb.Text = "" + Environment.NewLine + "";
            lb.TextAlign = ContentAlignment.MiddleCenter;
            lb.Dock = System.Windows.Forms.DockStyle.Fill;

            lb.MouseEnter += new EventHandler(lb_MouseEnter);
            lb.MouseLeave += new EventHandler(lb_MouseLeave);
            lb.MouseClick += new MouseEventHandler(lb_MouseClick);
            lb.MouseHover += new EventHandler(lb_MouseHover);
        }

        private void lb_MouseHover(object sender, EventArgs e)
        {
            base.OnMouseHover(e);
        }

        void lb_MouseClick(object sender, MouseEventArgs e)
        {
            if (!Enabled) return;
            base.OnClick(e);

            int index = 0;
            if (TmpEnabled && Tag != null && int.TryParse(Tag.ToString(), out index))
            {
                On = true;
                selected = false;
                Refresh();
            }
        }

        public void RefreshState(bool enable)
        {
            lb.ForeColor = enable ? Color.Black : Color.Gray;
            TmpEnabled = enable;
        }

        public bool On
        {
            get
            {
                return on;
            }
            set
            {
                on = value;
                Refresh();
            }
        }



        void lb_MouseLeave(object sender, EventArgs e)
        {
            if (!this.Enabled || !TmpEnabled) return;
            selected = false;
            this.Refresh();
        }

        internal void SetTooltipMsg(string msg)
        {
            this.toolTip.SetToolTip(this, msg);
            this.toolTip.SetToolTip(lb, msg);
        }

        void lb_MouseEnter(object sender, EventArgs e)
        {
            toolTip.Active = UCStep1.HintsEnabled;

            if (!this.Enabled || !TmpEnabled) return;
            selected = true;
            this.Refresh();
            base.OnMouseEnter(e);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            Bitmap bitmap = On ? (this.Width <= 50 && this.Height <= 50 ? Properties.Resources.button_select_small : Properties.Resources.button_press) :
                selected ? (this.Width >= 260 ? Properties.Resources.button_select_big : this.Width <= 50 && this.Height <= 50 ? Properties.Resources.button_select_small : this.Width <= 20 ? Properties.Resources.button_select_ver :
                    Properties.Resources.button_select) : (this.Width >= 260 ? Properties.Resources.button_normal_big : this.Width <= 20 ? Properties.Resources.button_normal_vert :
                    this.Width < 50 ? Properties.Resources.button_normal_small : Properties.Resources.button_normal);
            e.Graphics.DrawImage(bitmap, 0, 0, this.Width, this.Height);

            if (this.BackgroundImage != null)
            {
                e.Graphics.DrawImage(this.BackgroundImage, this.Width / 2 - this.Width / 4, this.Height / 2 - this.Height * 2 / 6, this.Width / 2, this.Height * 2 / 3);
            }
            lb.Text = this.Text;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components = null;
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            toolTip = new ToolTip();
            this.SuspendLayout();
            // 
            // LBButton
            // 
            this.ResumeLayout(false);

        }
        #endregion

    }
}
