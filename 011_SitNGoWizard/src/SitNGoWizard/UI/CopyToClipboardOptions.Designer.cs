namespace SitNGoWizard.UI {
    partial class CopyToClipboardOptions {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CopyToClipboardOptions));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this._formatLabel = new System.Windows.Forms.Label();
            this._formatComboBox = new System.Windows.Forms.ComboBox();
            this._translateLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(166, 67);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(247, 67);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // _formatLabel
            // 
            this._formatLabel.AutoSize = true;
            this._formatLabel.Location = new System.Drawing.Point(13, 13);
            this._formatLabel.Name = "_formatLabel";
            this._formatLabel.Size = new System.Drawing.Size(39, 13);
            this._formatLabel.TabIndex = 0;
            this._formatLabel.Text = "&Format";
            // 
            // _formatComboBox
            // 
            this._formatComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._formatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._formatComboBox.FormattingEnabled = true;
            this._formatComboBox.Location = new System.Drawing.Point(13, 30);
            this._formatComboBox.Name = "_formatComboBox";
            this._formatComboBox.Size = new System.Drawing.Size(309, 21);
            this._formatComboBox.TabIndex = 1;
            // 
            // _translateLinkLabel
            // 
            this._translateLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._translateLinkLabel.AutoSize = true;
            this._translateLinkLabel.Image = global::SitNGoWizard.Properties.Resources.translate;
            this._translateLinkLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._translateLinkLabel.Location = new System.Drawing.Point(13, 72);
            this._translateLinkLabel.Name = "_translateLinkLabel";
            this._translateLinkLabel.Size = new System.Drawing.Size(69, 13);
            this._translateLinkLabel.TabIndex = 2;
            this._translateLinkLabel.TabStop = true;
            this._translateLinkLabel.Text = "      Translate";
            this._translateLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._translateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnTranslateLinkLabel_LinkClicked);
            // 
            // CopyToClipboardOptions
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(334, 102);
            this.Controls.Add(this._translateLinkLabel);
            this.Controls.Add(this._formatComboBox);
            this.Controls.Add(this._formatLabel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = System.Drawing.SystemIcons.Application;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CopyToClipboardOptions";
            this.Text = "Copy to Clipboard";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label _formatLabel;
        private System.Windows.Forms.ComboBox _formatComboBox;
        private System.Windows.Forms.LinkLabel _translateLinkLabel;
    }
}
