/*
 * Modal dialog for choosing a raise-to amount: the constructor clamps the player's current action
 * amount between the minimum raise and the stack, then sizes the spinner's range and step to fit.
 * Clicking OK copies the spinner value into Amount. On Cancel, Amount stays 0.
 */
using System;
using System.Collections.Generic;

namespace SitNGoWizard
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class RaiseEditor : Form
    {
        private Label labelRaiseTo;
        private Button buttonCancel;
        private Button buttonOK;
        private NumericUpDown numericUpDownRaiseTo;
        private IContainer components = null;
        private int m_amount;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelRaiseTo = new Label();
            this.numericUpDownRaiseTo = new NumericUpDown();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.numericUpDownRaiseTo.BeginInit();
            base.SuspendLayout();
            this.labelRaiseTo.AutoSize = true;
            this.labelRaiseTo.Location = new Point(9, 11);
            this.labelRaiseTo.Name = "labelRaiseTo";
            this.labelRaiseTo.Size = new Size(0x35, 13);
            this.labelRaiseTo.TabIndex = 0;
            this.labelRaiseTo.Text = "Raise To:";
            NumericUpDown incrementControl = this.numericUpDownRaiseTo;
            int[] incrementBits = new int[4];
            incrementBits[0] = 100;
            incrementControl.Increment = new decimal(incrementBits);
            this.numericUpDownRaiseTo.Location = new Point(0x47, 9);
            NumericUpDown maximumControl = this.numericUpDownRaiseTo;
            int[] maximumBits = new int[4];
            maximumBits[0] = 1000;
            maximumControl.Maximum = new decimal(maximumBits);
            this.numericUpDownRaiseTo.Name = "numericUpDownRaiseTo";
            this.numericUpDownRaiseTo.Size = new Size(0x69, 20);
            this.numericUpDownRaiseTo.TabIndex = 1;
            this.numericUpDownRaiseTo.TextAlign = HorizontalAlignment.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(12, 0x27);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(0x4b, 0x17);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(0x65, 0x27);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(0x4b, 0x17);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            base.AcceptButton = this.buttonOK;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.buttonCancel;
            base.ClientSize = new Size(0xbc, 0x49);
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.buttonOK);
            base.Controls.Add(this.numericUpDownRaiseTo);
            base.Controls.Add(this.labelRaiseTo);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "RaiseEditor";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            this.Text = "Raise Editor";
            this.numericUpDownRaiseTo.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public int Amount
        {
            get
            {
                return this.m_amount;
            }
        }

        // adjusts raise amount to be within a valid min/max range.
        public RaiseEditor(Player player)
        {
            this.InitializeComponent();
            int amount = player.Action.Amount;
            // Example: minimum raise 40 and action amount 20 gives 40; stack 300 and amount 500
            // gives 300.
            if (amount < player.GetMinRaiseAmount())
            {
                amount = player.GetMinRaiseAmount();
            }
            else if (amount > player.Stack)
            {
                amount = player.Stack;
            }
            this.numericUpDownRaiseTo.Minimum = player.GetMinRaiseAmount();
            this.numericUpDownRaiseTo.Maximum = player.Stack;
            // Step follows range width: 40 to 70 (width 30) steps by 1, 40 to 300 (width 260) by
            // 10, 40 to 1040 by 100.
            if ((this.numericUpDownRaiseTo.Maximum - this.numericUpDownRaiseTo.Minimum) < 50M)
            {
                this.numericUpDownRaiseTo.Increment = 1M;
            }
            else if ((this.numericUpDownRaiseTo.Maximum - this.numericUpDownRaiseTo.Minimum) < 500M)
            {
                this.numericUpDownRaiseTo.Increment = 10M;
            }
            else
            {
                this.numericUpDownRaiseTo.Increment = 100M;
            }
            // Set only after Minimum and Maximum so the clamped amount falls inside the range.
            this.numericUpDownRaiseTo.Value = amount;
            // Selecting all the text lets typing replace the value outright.
            this.numericUpDownRaiseTo.Select(0, this.numericUpDownRaiseTo.Text.Length);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.m_amount = (int) this.numericUpDownRaiseTo.Value;
        }
    }
}
