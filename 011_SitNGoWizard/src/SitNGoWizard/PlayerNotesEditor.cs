/*
 * Dialog for editing one player's notes. The caller passes in the player name and the existing
 * notes, shows the dialog, and reads Notes after it closes. Closing works through the DialogResult
 * values set on the OK and Cancel buttons. The window's position and size are restored from
 * settings on load and saved on every close. Its title, button labels and translate link are
 * exposed as localizable string properties.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SitNGoWizard.UI;
using SitNGoWizard.Poker;
using SitNGoWizard.OpponentModel;
using SitNGoWizard.Localization;
using SitNGoWizard.Properties;

namespace SitNGoWizard
{
    public class PlayerNotesEditor : BaseForm
    {
        private System.ComponentModel.IContainer components;
        private Button buttonCancel;
        private Button buttonOK;
        private TextBox textBox;
        private LinkLabel _translateLinkLabel;

        /// <summary>
        /// The title is set after InitializeComponent, so it replaces the designer's "Player Notes
        /// Editor"; a localized Title assigned later would replace it again.
        /// </summary>
        public PlayerNotesEditor(Form parent, string playerName, string notes) : base(parent, "PlayerNotesEditor")
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            textBox.Text = notes;
            textBox.SelectionLength = 0;
            Text = playerName + " Notes";
        }

        /// <summary>
        /// Reads the text box directly, so the value is available after the dialog closes, whether
        /// it closed with OK or Cancel; the caller decides what to keep from the returned
        /// DialogResult.
        /// </summary>
        public string Notes { get { return textBox.Text; } }

        /// <summary>
        /// Left empty because the button's DialogResult already closes the dialog and sets the
        /// result.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
        }

        private void PlayerNotesEditor_Load(object sender, EventArgs e)
        {
            Point location = Settings.Default.PlayerNotesEditorLocation;
            Size size = Settings.Default.PlayerNotesEditorSize;

            // Saved bounds are used only if the position is non-negative and the size is at least
            // 100 by 50; for example, a saved location of (-5, 20) is ignored and the designer
            // size is kept.
            if (0 <= location.X && 0 <= location.Y && 100 <= size.Width && 50 <= size.Height)
            {
                SetBounds(location.X, location.Y, size.Width, size.Height);
            }
        }

        private void PlayerNotesEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, OK or Cancel, so the next editor opens where this one was.
            Settings.Default.PlayerNotesEditorLocation = new Point(Left, Top);
            Settings.Default.PlayerNotesEditorSize = new Size(Width, Height);
            Settings.Default.Save();
        }

        #region ILocalizable members

        [SitNGoWizard.Localization.LocalizedString(DefaultValue = "Player Notes")]
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        [SitNGoWizard.Localization.LocalizedString(DefaultValue = "Translate", LinkTo = "CommonStrings.TranslateLabel")]
        public string TranslateLabel
        {
            // The link text is TranslatePrefix followed by the label, and only the label part is
            // clickable: with a 3-character prefix and "Translate", LinkArea is (3, 9); the getter
            // removes the prefix again.
            get { return _translateLinkLabel.Text.Substring(CommonStrings.Instance.TranslatePrefix.Length); }
            set 
            {
                _translateLinkLabel.LinkArea = new LinkArea(CommonStrings.Instance.TranslatePrefix.Length, value.Length);
                _translateLinkLabel.Text = CommonStrings.Instance.TranslatePrefix + value;
            }
        }

        [LocalizedString(DefaultValue = "OK", LinkTo = "CommonStrings.OKLabel")]
        public string OKLabel
        {
            get { return buttonOK.Text; }
            set { buttonOK.Text = value; }
        }

        [LocalizedString(DefaultValue = "Cancel", LinkTo = "CommonStrings.CancelLabel")]
        public string CancelLabel
        {
            get { return buttonCancel.Text; }
            set { buttonCancel.Text = value; }
        }

        private void OnTranslateLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the string editor for this form's own type name, "PlayerNotesEditor", rather
            // than for every string.
            LocalizedStringEditor.Show(this, GetType().Name);
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlayerNotesEditor));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.textBox = new System.Windows.Forms.TextBox();
            this._translateLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(273, 245);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(192, 245);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // textBox
            // 
            this.textBox.AllowDrop = true;
            this.textBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBox.Location = new System.Drawing.Point(0, 0);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox.Size = new System.Drawing.Size(360, 239);
            this.textBox.TabIndex = 0;
            this.textBox.WordWrap = false;
            // 
            // _translateLinkLabel
            // 
            this._translateLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._translateLinkLabel.AutoSize = true;
            this._translateLinkLabel.Image = global::SitNGoWizard.Properties.Resources.translate;
            this._translateLinkLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._translateLinkLabel.Location = new System.Drawing.Point(12, 250);
            this._translateLinkLabel.Name = "_translateLinkLabel";
            this._translateLinkLabel.Size = new System.Drawing.Size(51, 13);
            this._translateLinkLabel.TabIndex = 12;
            this._translateLinkLabel.TabStop = true;
            this._translateLinkLabel.Text = "Translate";
            this._translateLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._translateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnTranslateLinkLabel_LinkClicked);
            // 
            // PlayerNotesEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(360, 280);
            this.Controls.Add(this._translateLinkLabel);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBox);
            this.Icon = System.Drawing.SystemIcons.Application;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlayerNotesEditor";
            this.Text = "Player Notes Editor";
            this.Load += new System.EventHandler(this.PlayerNotesEditor_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PlayerNotesEditor_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
