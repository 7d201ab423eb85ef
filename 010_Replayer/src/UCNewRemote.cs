/*
 * A Windows Forms control that works as a playback remote. It moves an integer position,
 * CurrentValue, between MinValue and MaxValue, and four labelled panels jump straight to the index
 * of a matching Operation. Button_Click changes the position, RefreshButtons enables or disables
 * the buttons and swaps their images to match, and ButtonPressed tells listeners. Play starts a
 * one-second timer whose ticks act as Next clicks until MaxValue is reached. Operations must be
 * assigned before a panel is clicked, because the list starts null.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using System.Collections.Generic;
using System.ComponentModel;

using JkFZritol5ew5hunBL;

namespace Replayer
{
    public class UCNewRemote : UserControl
    {
        private IContainer components;
        private PictureBox pbFramePlayer;

        private PictureBox pbNext;
        private PictureBox pbFastForward;
        private PictureBox pbFastRewind;
        private PictureBox pbPrevious;

        private PictureBox pbPlay;
        private Timer timer;

        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.PanelEx panelEx2;

        private DevComponents.DotNetBar.PanelEx panelEx3;
        private DevComponents.DotNetBar.PanelEx panelEx4;

        /// <summary>
        /// Each entry is a pair: the enabled image, then the disabled image. The entry is picked by
        /// a navigation button's Tag, so the order in the constructor must match Tags 0 to 3.
        /// </summary>
        public List<Image[]> ButtonImages;
        private List<PictureBox> navigationButtons;

        /// <summary>
        /// Starts at 2, with a range of 2 to 5; panelEx_Click can set it to any index in
        /// Operations.
        /// </summary>
        public int CurrentValue;
        public int MaxValue;
        public int MinValue;


        private void InitializeComponent()
        {
            components = new Container();
            this.pbPlay = new PictureBox();
            this.pbFramePlayer = new PictureBox();
            this.pbNext = new PictureBox();
            this.pbFastForward = new PictureBox();
            this.pbFastRewind = new PictureBox();
            this.pbPrevious = new PictureBox();
            this.timer = new Timer(this.components);
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
            this.panelEx3 = new DevComponents.DotNetBar.PanelEx();
            this.panelEx4 = new DevComponents.DotNetBar.PanelEx();
            ((System.ComponentModel.ISupportInitialize)(this.pbPlay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFramePlayer)).BeginInit();
            this.pbFramePlayer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbNext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFastForward)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFastRewind)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPrevious)).BeginInit();
            this.SuspendLayout();
            // 
            // pbPlay
            // 
            this.pbPlay.BackColor = System.Drawing.Color.Transparent;
            this.pbPlay.Image = global::Replayer.Properties.Resources.play;
            this.pbPlay.Location = new System.Drawing.Point(65, 10);
            this.pbPlay.Name = "pbPlay";
            this.pbPlay.Size = new System.Drawing.Size(21, 19);
            this.pbPlay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbPlay.TabIndex = 3;
            this.pbPlay.TabStop = false;
            this.pbPlay.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.pbPlay.Click += new System.EventHandler(this.Button_Click);
            this.pbPlay.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            // 
            // pbFramePlayer
            // 
            this.pbFramePlayer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbFramePlayer.BackColor = System.Drawing.Color.Transparent;
            this.pbFramePlayer.Controls.Add(this.pbNext);
            this.pbFramePlayer.Controls.Add(this.pbFastForward);
            this.pbFramePlayer.Controls.Add(this.pbFastRewind);
            this.pbFramePlayer.Controls.Add(this.pbPrevious);
            this.pbFramePlayer.Controls.Add(this.pbPlay);
            this.pbFramePlayer.Image = global::Replayer.Properties.Resources.remote_small;
            this.pbFramePlayer.Location = new System.Drawing.Point(259, 0);
            this.pbFramePlayer.Name = "pbFramePlayer";
            this.pbFramePlayer.Size = new System.Drawing.Size(150, 39);
            this.pbFramePlayer.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbFramePlayer.TabIndex = 0;
            this.pbFramePlayer.TabStop = false;
            // 
            // pbNext
            // 
            this.pbNext.BackColor = System.Drawing.Color.Transparent;
            this.pbNext.Image = global::Replayer.Properties.Resources.next_gray1;
            this.pbNext.Location = new System.Drawing.Point(96, 13);
            this.pbNext.Name = "pictureBox17";
            this.pbNext.Size = new System.Drawing.Size(15, 15);
            this.pbNext.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbNext.TabIndex = 1;
            this.pbNext.TabStop = false;
            this.pbNext.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.pbNext.Click += new System.EventHandler(this.Button_Click);
            this.pbNext.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            // 
            // pbFastForward
            // 
            this.pbFastForward.BackColor = System.Drawing.Color.Transparent;
            this.pbFastForward.Image = global::Replayer.Properties.Resources.ff_gray;
            this.pbFastForward.Location = new System.Drawing.Point(126, 14);
            this.pbFastForward.Name = "pictureBox20";
            this.pbFastForward.Size = new System.Drawing.Size(19, 13);
            this.pbFastForward.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbFastForward.TabIndex = 2;
            this.pbFastForward.TabStop = false;
            this.pbFastForward.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.pbFastForward.Click += new System.EventHandler(this.Button_Click);
            this.pbFastForward.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            // 
            // pbFastRewind
            // 
            this.pbFastRewind.BackColor = System.Drawing.Color.Transparent;
            this.pbFastRewind.Image = global::Replayer.Properties.Resources.fr_gray;
            this.pbFastRewind.Location = new System.Drawing.Point(5, 14);
            this.pbFastRewind.Name = "pictureBox18";
            this.pbFastRewind.Size = new System.Drawing.Size(19, 13);
            this.pbFastRewind.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbFastRewind.TabIndex = 3;
            this.pbFastRewind.TabStop = false;
            this.pbFastRewind.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.pbFastRewind.Click += new System.EventHandler(this.Button_Click);
            this.pbFastRewind.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            // 
            // pbPrevious
            // 
            this.pbPrevious.BackColor = System.Drawing.Color.Transparent;
            this.pbPrevious.Image = global::Replayer.Properties.Resources.previous_gray1;
            this.pbPrevious.Location = new System.Drawing.Point(37, 13);
            this.pbPrevious.Name = "pictureBox19";
            this.pbPrevious.Size = new System.Drawing.Size(15, 15);
            this.pbPrevious.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbPrevious.TabIndex = 2;
            this.pbPrevious.TabStop = false;
            this.pbPrevious.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.pbPrevious.Click += new System.EventHandler(this.Button_Click);
            this.pbPrevious.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Location = new System.Drawing.Point(3, 10);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(57, 19);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(240)))));
            this.panelEx1.Style.BackColor2.Color = System.Drawing.Color.WhiteSmoke;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.Color = System.Drawing.Color.DarkRed;
            this.panelEx1.Style.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelEx1.Style.ForeColor.Color = System.Drawing.Color.Black;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.StyleMouseOver.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.StyleMouseOver.ForeColor.Color = System.Drawing.Color.DarkRed;
            this.panelEx1.TabIndex = 32;
            this.panelEx1.Text = "INDXN";
            this.panelEx1.Click += new System.EventHandler(this.panelEx_Click);
            // 
            // panelEx2
            // 
            this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx2.Location = new System.Drawing.Point(192, 10);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(57, 19);
            this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx2.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(240)))));
            this.panelEx2.Style.BackColor2.Color = System.Drawing.Color.WhiteSmoke;
            this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx2.Style.BorderColor.Color = System.Drawing.Color.DarkRed;
            this.panelEx2.Style.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelEx2.Style.ForeColor.Color = System.Drawing.Color.Black;
            this.panelEx2.Style.GradientAngle = 90;
            this.panelEx2.StyleMouseOver.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx2.StyleMouseOver.ForeColor.Color = System.Drawing.Color.DarkRed;
            this.panelEx2.TabIndex = 31;
            this.panelEx2.Text = "AUX";
            this.panelEx2.Click += new System.EventHandler(this.panelEx_Click);
            // 
            // panelEx3
            // 
            this.panelEx3.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx3.Location = new System.Drawing.Point(129, 10);
            this.panelEx3.Name = "panelEx3";
            this.panelEx3.Size = new System.Drawing.Size(57, 19);
            this.panelEx3.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx3.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(240)))));
            this.panelEx3.Style.BackColor2.Color = System.Drawing.Color.WhiteSmoke;
            this.panelEx3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx3.Style.BorderColor.Color = System.Drawing.Color.DarkRed;
            this.panelEx3.Style.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelEx3.Style.ForeColor.Color = System.Drawing.Color.Black;
            this.panelEx3.Style.GradientAngle = 90;
            this.panelEx3.StyleMouseOver.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx3.StyleMouseOver.ForeColor.Color = System.Drawing.Color.DarkRed;
            this.panelEx3.TabIndex = 30;
            this.panelEx3.Text = "4P";
            this.panelEx3.Click += new System.EventHandler(this.panelEx_Click);
            // 
            // panelEx4
            // 
            this.panelEx4.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx4.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx4.Location = new System.Drawing.Point(66, 10);
            this.panelEx4.Name = "panelEx4";
            this.panelEx4.Size = new System.Drawing.Size(57, 19);
            this.panelEx4.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx4.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(240)))));
            this.panelEx4.Style.BackColor2.Color = System.Drawing.Color.WhiteSmoke;
            this.panelEx4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx4.Style.BorderColor.Color = System.Drawing.Color.DarkRed;
            this.panelEx4.Style.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelEx4.Style.ForeColor.Color = System.Drawing.Color.Black;
            this.panelEx4.Style.GradientAngle = 90;
            this.panelEx4.StyleMouseOver.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx4.StyleMouseOver.ForeColor.Color = System.Drawing.Color.DarkRed;
            this.panelEx4.TabIndex = 29;
            this.panelEx4.Text = "TS";
            this.panelEx4.Click += new System.EventHandler(this.panelEx_Click);
            // 
            // UCNewRemote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.panelEx2);
            this.Controls.Add(this.panelEx3);
            this.Controls.Add(this.panelEx4);
            this.Controls.Add(this.pbFramePlayer);
            this.Name = "UCNewRemote";
            this.Size = new System.Drawing.Size(409, 39);
            this.Load += new System.EventHandler(this.UCNewRemote_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbPlay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFramePlayer)).EndInit();
            this.pbFramePlayer.ResumeLayout(false);
            this.pbFramePlayer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbNext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFastForward)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFastRewind)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPrevious)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent has to run before the lists are filled, because it creates the
        /// picture boxes that go into navigationButtons.
        /// </summary>
        public UCNewRemote()
        {
            components = null;
            this.ButtonImages = new List<Image[]>();
            this.navigationButtons = new List<PictureBox>();
            this.CurrentValue = 2;
            this.MaxValue = 5;
            this.MinValue = 2;
            this.InitializeComponent();

            this.ButtonImages.Add(new Image[2] { Properties.Resources.pbFR, Properties.Resources.fr_gray });
            this.ButtonImages.Add(new Image[2] { Properties.Resources.pbPrevious, Properties.Resources.previous_gray1 });
            this.ButtonImages.Add(new Image[2] { Properties.Resources.next_button, Properties.Resources.next_gray1 });
            this.ButtonImages.Add(new Image[2] { Properties.Resources.pbFF, Properties.Resources.ff_gray });
            this.navigationButtons.Add(pbFastRewind);
            this.navigationButtons.Add(pbPrevious);
            this.navigationButtons.Add(pbNext);
            this.navigationButtons.Add(pbFastForward);
            // Boxed ints, read back with an (int) cast in RefreshButtons to index ButtonImages.
            this.pbFastRewind.Tag = (int)0;
            this.pbPrevious.Tag = (int)1;
            this.pbNext.Tag = (int)2;
            this.pbFastForward.Tag = (int)3;
        }

        /// <summary>
        /// Returns the first Operation whose Kind matches, skipping Date and ForMat entries, or
        /// null when there is none.
        /// </summary>
        internal Operation FindOperation(int kind)
        {
            foreach (Operation t in this.operations)
            {
                if (t.GetOperationType() == Operation.OperationType.Date || t.GetOperationType() == Operation.OperationType.ForMat)
                {
                    continue;
                }
                if (t.Kind == kind)
                    return t;
            }
            return null;
        }

        private List<Operation> operations;
        internal List<Operation> Operations
        {
            get { return this.operations; }
            set
            {
                this.operations = value;
                // The kinds map to panels as 0 to panelEx1, 1 to panelEx4, 2 to panelEx3 and 3 to
                // panelEx2; panelEx_Click uses the same mapping, so the two must change together.
                this.panelEx1.Enabled = FindOperation(0) == null ? false : true;
                this.panelEx4.Enabled = FindOperation(1) == null ? false : true;
                this.panelEx3.Enabled = FindOperation(2) == null ? false : true;
                this.panelEx2.Enabled = FindOperation(3) == null ? false : true;
            }
        }

        /// <summary>
        /// For example, at CurrentValue 5 with MaxValue 5, Next and FastForward are disabled and
        /// get their gray images, and Play is disabled too.
        /// </summary>
        internal void RefreshButtons()
        {
            int iTemp;
            foreach (PictureBox pb in this.navigationButtons)
            {
                iTemp = (int)pb.Tag;
                if (pb == pbFastRewind)
                {
                    // Rewind tests == while Previous tests >; they only differ when CurrentValue
                    // is below MinValue, where Rewind stays enabled and Previous does not.
                    pb.Enabled = this.CurrentValue==MinValue?false:true;
                    pb.Image = this.ButtonImages[iTemp][pb.Enabled ? 0 : 1];
                }
                else if (pb == pbPrevious)
                {
                    pb.Enabled = this.CurrentValue > MinValue;
                    pb.Image = this.ButtonImages[iTemp][pb.Enabled ? 0 : 1];
                }
                else if (pb == pbNext)
                {
                    pb.Enabled = this.CurrentValue < this.MaxValue;
                    pb.Image = this.ButtonImages[iTemp][pb.Enabled ? 0 : 1];
                }
                else if (pb == pbFastForward)
                {
                    pb.Enabled = this.CurrentValue == this.MaxValue ? false : true;
                    pb.Image = this.ButtonImages[iTemp][pb.Enabled ? 0 : 1];
                }
            }
            this.pbPlay.Enabled = this.CurrentValue == this.MaxValue ? false : true;
            // The play image is reset only when the timer is stopped or Play is disabled, so the
            // pause image set by timer_Tick stays while playback runs.
            if (!this.timer.Enabled || !this.pbPlay.Enabled)
                this.pbPlay.Image = Properties.Resources.play;
        }

        private void Button_MouseEnter(object o, EventArgs t)
        {
            this.Cursor = Cursors.Hand;
        }

        private void Button_MouseLeave(object o, EventArgs t)
        {
            this.Cursor = Cursors.Default;
        }

        private void UCNewRemote_Load(object o, EventArgs t)
        {
            this.RefreshButtons();
        }

        public event EventHandler ButtonPressed;
        /// <summary>
        /// Play with the timer stopped runs one tick at once and then starts the timer; Play while
        /// it runs stops it. ButtonPressed is raised with a null sender here.
        /// </summary>
        private void Button_Click(object o, EventArgs t)
        {
            PictureBox pb = (PictureBox)o;
            if (pb == pbFastRewind)
            {
                CurrentValue = this.MinValue;
            }
            else if (pb == pbPrevious)
            {
                CurrentValue--;
            }
            else if (pb == pbNext)
            {
                CurrentValue++;
            }
            else if (pb == pbFastForward)
            {
                CurrentValue = this.MaxValue;
            }
            // The immediate tick calls back into Button_Click with pbNext, so one Play click
            // raises ButtonPressed twice.
            if(pb==pbPlay && !this.timer.Enabled)
            {
                timer_Tick(null, null);
                this.timer.Start();
            }
            else
            {
                if (pb == pbPlay)
                    this.timer.Stop();
                RefreshButtons();
            }
            if (ButtonPressed != null)
                ButtonPressed(null, null);
        }

        /// <summary>
        /// Starting from 2 with MaxValue 5, the immediate tick gives 3, the ticks at one and two
        /// seconds give 4 and 5, and the tick at three seconds stops the timer and restores the
        /// play image.
        /// </summary>
        private void timer_Tick(object o, EventArgs t)
        {
            if (CurrentValue == MaxValue)
            {
                this.timer.Stop();
                this.RefreshButtons();
            }
            else
            {
                this.Button_Click(pbNext, null);
                // Set after Button_Click because, on the immediate tick, the timer is not yet
                // started and RefreshButtons has just put back the play image.
                this.pbPlay.Image = Properties.Resources.pbPause;
            }
        }

        private void panelEx_Click(object sender, EventArgs t)
        {
            DevComponents.DotNetBar.PanelEx panel = (DevComponents.DotNetBar.PanelEx)sender;
            // Each panel maps to a kind exactly as in the Operations setter, with any other sender
            // treated as kind 3.
            Operation selectedOperation = this.FindOperation(panel == panelEx1 ? 0 :
                                                                   panel == panelEx4 ? 1 :
                                                                   panel == panelEx3 ? 2 :
                                                                   3);
            if (selectedOperation != null)
            {
                // IndexOf counts every entry, including the Date and ForMat ones that
                // FindOperation skips.
                this.CurrentValue = this.Operations.IndexOf(selectedOperation);
                this.RefreshButtons();
                if(ButtonPressed!=null)
                    ButtonPressed(this, null);
            }       
        }

    }
}
