using System;
using SitNGoWizard.Properties;
using SitNGoWizard.Localization;

namespace SitNGoWizard
{
  public partial class EdgePicker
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

    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.TextBox textBoxEdge;
    private System.Windows.Forms.TrackBar trackBarEdge;
    private System.Windows.Forms.LinkLabel _translateLinkLabel;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent ()
    {
      this.buttonCancel = new System.Windows.Forms.Button ();
      this.buttonOK = new System.Windows.Forms.Button ();
      this.textBoxEdge = new System.Windows.Forms.TextBox ();
      this.trackBarEdge = new System.Windows.Forms.TrackBar ();
      this._translateLinkLabel = new System.Windows.Forms.LinkLabel ();
      ((System.ComponentModel.ISupportInitialize)(this.trackBarEdge)).BeginInit ();
      this.SuspendLayout ();
      // 
      // buttonCancel
      // 
      this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point (217, 67);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size (75, 23);
      this.buttonCancel.TabIndex = 7;
      this.buttonCancel.Text = "Cancel";
      // 
      // buttonOK
      // 
      this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.Location = new System.Drawing.Point (137, 67);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size (75, 23);
      this.buttonOK.TabIndex = 6;
      this.buttonOK.Text = "OK";
      // 
      // textBoxEdge
      // 
      this.textBoxEdge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.textBoxEdge.Location = new System.Drawing.Point (243, 22);
      this.textBoxEdge.MaxLength = 6;
      this.textBoxEdge.Name = "textBoxEdge";
      this.textBoxEdge.Size = new System.Drawing.Size (48, 20);
      this.textBoxEdge.TabIndex = 5;
      this.textBoxEdge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.textBoxEdge.WordWrap = false;
      this.textBoxEdge.Validated += new System.EventHandler (this.textBoxEdge_Validated);
      this.textBoxEdge.Validating += new System.ComponentModel.CancelEventHandler (this.textBoxEdge_Validating);
      // 
      // trackBarEdge
      // 
      this.trackBarEdge.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.trackBarEdge.Location = new System.Drawing.Point (12, 12);
      this.trackBarEdge.Maximum = 100;
      this.trackBarEdge.Name = "trackBarEdge";
      this.trackBarEdge.Size = new System.Drawing.Size (225, 45);
      this.trackBarEdge.TabIndex = 8;
      this.trackBarEdge.TickFrequency = 10;
      this.trackBarEdge.TickStyle = System.Windows.Forms.TickStyle.Both;
      this.trackBarEdge.ValueChanged += new System.EventHandler (this.trackBarEdge_ValueChanged);
      //
      // _translateLinkLabel
      //
      this._translateLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._translateLinkLabel.AutoSize = true;
      this._translateLinkLabel.Image = Properties.Resources.translate;
      this._translateLinkLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._translateLinkLabel.Location = new System.Drawing.Point (12, 72);
      this._translateLinkLabel.Name = "_translateLinkLabel";
      this._translateLinkLabel.Size = new System.Drawing.Size (72, 13);
      this._translateLinkLabel.TabIndex = 12;
      this._translateLinkLabel.TabStop = true;
      this._translateLinkLabel.Text = "       Translate";
      this._translateLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this._translateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler (this._translateLinkLabel_LinkClicked);
      // 
      // EdgePicker
      // 
      this.AcceptButton = this.buttonOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size (303, 102);
      this.Controls.Add (this._translateLinkLabel);
      this.Controls.Add (this.buttonCancel);
      this.Controls.Add (this.buttonOK);
      this.Controls.Add (this.textBoxEdge);
      this.Controls.Add (this.trackBarEdge);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "EdgePicker";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "Edge";
      ((System.ComponentModel.ISupportInitialize)(this.trackBarEdge)).EndInit ();
      this.ResumeLayout (false);
      this.PerformLayout ();

    }

    #endregion

  }
}
