using System.Windows.Forms;
using SitNGoWizard.Localization;

using ComponentResourceManager = System.ComponentModel.ComponentResourceManager;

namespace SitNGoWizard
{
  public partial class ConnectToServerConfirmationDialog
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose (bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose ();
      }
      base.Dispose (disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent ()
    {
      ComponentResourceManager resources = new ComponentResourceManager (typeof (ConnectToServerConfirmationDialog));
      this.checkBoxDontAskAgain = new System.Windows.Forms.CheckBox ();
      this.buttonYes = new System.Windows.Forms.Button ();
      this.buttonNo = new System.Windows.Forms.Button ();
      this.textBoxMessage = new TextBox ();
      this.textBoxPrompt = new TextBox ();
      this.SuspendLayout ();
      // 
      // checkBoxDontAskAgain
      // 
      this.checkBoxDontAskAgain.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
      this.checkBoxDontAskAgain.AutoSize = true;
      this.checkBoxDontAskAgain.Location = new System.Drawing.Point (12, 127);
      this.checkBoxDontAskAgain.Name = "checkBoxDontAskAgain";
      this.checkBoxDontAskAgain.Size = new System.Drawing.Size (136, 17);
      this.checkBoxDontAskAgain.TabIndex = 4;
      this.checkBoxDontAskAgain.Text = "&Don't ask me this again";
      this.checkBoxDontAskAgain.UseVisualStyleBackColor = true;
      // 
      // buttonYes
      // 
      this.buttonYes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
      this.buttonYes.Location = new System.Drawing.Point (98, 92);
      this.buttonYes.Name = "buttonYes";
      this.buttonYes.Size = new System.Drawing.Size (75, 23);
      this.buttonYes.TabIndex = 2;
      this.buttonYes.Text = "Yes";
      this.buttonYes.UseVisualStyleBackColor = true;
      // 
      // buttonNo
      // 
      this.buttonNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
      this.buttonNo.Location = new System.Drawing.Point (179, 92);
      this.buttonNo.Name = "buttonNo";
      this.buttonNo.Size = new System.Drawing.Size (75, 23);
      this.buttonNo.TabIndex = 3;
      this.buttonNo.Text = "No";
      this.buttonNo.UseVisualStyleBackColor = true;
      //
      // textBoxMessage
      //
      this.textBoxMessage.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
      this.textBoxMessage.BackColor = System.Drawing.SystemColors.Control;
      this.textBoxMessage.BorderStyle = BorderStyle.None;
      this.textBoxMessage.Cursor = Cursors.Arrow;
      this.textBoxMessage.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.textBoxMessage.Location = new System.Drawing.Point (12, 12);
      this.textBoxMessage.Multiline = true;
      this.textBoxMessage.Name = "textBoxMessage";
      this.textBoxMessage.ReadOnly = true;
      this.textBoxMessage.Size = new System.Drawing.Size (326, 55);
      this.textBoxMessage.TabIndex = 0;
      this.textBoxMessage.TabStop = false;
      //
      // textBoxPrompt
      //
      this.textBoxPrompt.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
      this.textBoxPrompt.BackColor = System.Drawing.SystemColors.Control;
      this.textBoxPrompt.BorderStyle = BorderStyle.None;
      this.textBoxPrompt.Cursor = Cursors.Arrow;
      this.textBoxPrompt.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.textBoxPrompt.Location = new System.Drawing.Point (12, 73);
      this.textBoxPrompt.Name = "textBoxPrompt";
      this.textBoxPrompt.ReadOnly = true;
      this.textBoxPrompt.Size = new System.Drawing.Size (326, 13);
      this.textBoxPrompt.TabIndex = 1;
      this.textBoxPrompt.TabStop = false;
      this.textBoxPrompt.Text = "Do you want to allow the SitNGo Wizard to connect to the server?";
      // 
      // ConnectToServerConfirmationDialog
      // 
      this.AcceptButton = this.buttonYes;
      this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonNo;
      this.ClientSize = new System.Drawing.Size (350, 156);
      this.Controls.Add (this.buttonNo);
      this.Controls.Add (this.buttonYes);
      this.Controls.Add (this.checkBoxDontAskAgain);
      this.Controls.Add (this.textBoxPrompt);
      this.Controls.Add (this.textBoxMessage);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject ("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ConnectToServerConfirmationDialog";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "License Management";
      this.ResumeLayout (false);
      this.PerformLayout ();

    }

    #endregion

    private System.Windows.Forms.CheckBox checkBoxDontAskAgain;
    private System.Windows.Forms.Button buttonYes;
    private System.Windows.Forms.Button buttonNo;
    private TextBox textBoxMessage;

    private TextBox textBoxPrompt;
  }
}
