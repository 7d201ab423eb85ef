/*
 * Lays out one amount label and one name label per player of a game, in columns of three, and
 * resizes the control to fit them. Two hidden template labels built in the designer code supply
 * the font and color that each generated label copies. Each ShowPlayers call discards the earlier
 * generated labels and rebuilds the layout from scratch.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Replayer.Controls
{
    class PlayerSummaryControl : UserControl
    {
        private IContainer components;
        /// <summary>
        /// Once ShowPlayers has run, these templates are no longer in Controls but stay alive as
        /// style sources.
        /// </summary>
        private Label nameTemplateLabel;
        private Label amountTemplateLabel;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing) { if (disposing && components != null) { components.Dispose(); }; base.Dispose(disposing); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.nameTemplateLabel = new System.Windows.Forms.Label();
            this.amountTemplateLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // nameTemplateLabel
            // 
            this.nameTemplateLabel.AutoSize = true;
            this.nameTemplateLabel.Font = new System.Drawing.Font(OmsjhG1tXKeicI0GF1.EI2Ov2jUywF7JerLaS.Rhgay2wmdX(660), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nameTemplateLabel.ForeColor = System.Drawing.Color.White;
            this.nameTemplateLabel.Location = new System.Drawing.Point(36, 9);
            this.nameTemplateLabel.Name = OmsjhG1tXKeicI0GF1.EI2Ov2jUywF7JerLaS.Rhgay2wmdX(704);
            this.nameTemplateLabel.Size = new System.Drawing.Size(82, 13);
            this.nameTemplateLabel.TabIndex = 1;
            this.nameTemplateLabel.Text = OmsjhG1tXKeicI0GF1.EI2Ov2jUywF7JerLaS.Rhgay2wmdX(740);
            // 
            // amountTemplateLabel
            // 
            this.amountTemplateLabel.AutoSize = true;
            this.amountTemplateLabel.Font = new System.Drawing.Font(OmsjhG1tXKeicI0GF1.EI2Ov2jUywF7JerLaS.Rhgay2wmdX(762), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.amountTemplateLabel.ForeColor = System.Drawing.Color.DarkRed;
            this.amountTemplateLabel.Location = new System.Drawing.Point(3, 9);
            this.amountTemplateLabel.Name = OmsjhG1tXKeicI0GF1.EI2Ov2jUywF7JerLaS.Rhgay2wmdX(806);
            this.amountTemplateLabel.Size = new System.Drawing.Size(27, 13);
            this.amountTemplateLabel.TabIndex = 0;
            this.amountTemplateLabel.Text = OmsjhG1tXKeicI0GF1.EI2Ov2jUywF7JerLaS.Rhgay2wmdX(836);
            // 
            // PlayerSummaryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.nameTemplateLabel);
            this.Controls.Add(this.amountTemplateLabel);
            this.Name = OmsjhG1tXKeicI0GF1.EI2Ov2jUywF7JerLaS.Rhgay2wmdX(846);
            this.Size = new System.Drawing.Size(133, 122);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal PlayerSummaryControl()
        {
            VBp2yXD6gP1cFX3l94.g19dfq5961s9KQeuq5.EWbahVqzK6Ndl();
            components = null;
            InitializeComponent();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void ShowPlayers(No2MMDHRSNuZLlHfJo.Game game)
        {
            var players = game.Players;
            // The controls are copied first because Clear only removes them; the generated labels
            // are disposed afterwards, while the templates are kept.
            var removed = Controls.Cast<Control>().ToArray();
            Controls.Clear();
            foreach (var control in removed)
                if (control != nameTemplateLabel && control != amountTemplateLabel)
                    control.Dispose();
            int left = 3;
            int top = 9;
            // Width restarts small so that it grows only from the name labels placed below.
            this.Width = 3;
            this.Height = 50;
            for (int i = 0; i < players.Count; i++)
            {
                // Every third player starts a new column 30 pixels right of the current width. For
                // example, at i = 3 with Width 120, left becomes 150 and top goes back to 9.
                if (i % 3 == 0 && i != 0)
                {
                    left = this.Width + 30;
                    top = 9;
                }
                var player = players[i];
                Label amountLabel = new Label();
                amountLabel.Font = amountTemplateLabel.Font;
                amountLabel.ForeColor = amountTemplateLabel.ForeColor;
                amountLabel.Location = new Point(left, top);
                amountLabel.AutoSize = true;
                amountLabel.Text = qD6RB9VrSmlQcSsnTO.AmountFormatter.Format(player.GetAmount(game));
                Controls.Add(amountLabel);

                Label nameLabel = new Label();
                nameLabel.Font = nameTemplateLabel.Font;
                nameLabel.ForeColor = nameTemplateLabel.ForeColor;
                nameLabel.Location = new Point(left + 40, top);
                nameLabel.AutoSize = true;
                nameLabel.Text = string.Concat(player.Name, player.IvyRuSXH8K ? OmsjhG1tXKeicI0GF1.EI2Ov2jUywF7JerLaS.Rhgay2wmdX(876) : OmsjhG1tXKeicI0GF1.EI2Ov2jUywF7JerLaS.Rhgay2wmdX(910));
                Controls.Add(nameLabel);

                // Widening tracks the rightmost name label plus a 5 pixel margin.
                if (nameLabel.Right > Width)
                    Width = nameLabel.Right + 5;
                top += amountLabel.Height + 2;
                // Height changes only when a column fills. If the first column holds only one or
                // two players, the height stays at 50.
                if ((i + 1) % 3 == 0)
                {
                    Height = amountLabel.Bottom + 10;
                }
            }
        }
    }
}
