/*
 * Shows the hand history text file in a resizable editor, lets the user change it, and writes it
 * back to the same file. LoadHandHistory fills the text box and records that text as a baseline.
 * Each TextChanged compares the box with the baseline to enable or disable OK and Update. Both
 * buttons save through SaveHandHistory, which signals failure only by putting a message in the
 * status label, and then pass the file's full path to the watcher given to the constructor; OK
 * also closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SitNGoWizard.Localization;
using SitNGoWizard.UI;
using System.IO;

namespace SitNGoWizard
{
	/// <summary>
	/// Displays the latest processed Hand History log contents in an editor.
	/// </summary>
	public class HandHistoryEditor : BaseForm
	{
		/// <summary>
		/// Callback to notify that hand history text has changed
		/// </summary>
		public delegate void HandHistoryChangedDelegate(string fileName);

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBox;
        private System.Windows.Forms.Button buttonUpdate;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.LinkLabel _translateLinkLabel;

        /// <summary>
        /// Optional callback set by the constructor; when null, nothing is told after a save.
        /// </summary>
        private HandHistoryChangedDelegate m_handHistoryChangedWatcher;
        /// <summary>
        /// Baseline for the modified check: empty until a load yields non-empty text, then the text
        /// exactly as loaded into the box.
        /// </summary>
        private string m_initialHandHistoryText;

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HandHistoryEditor));
            this.textBox = new System.Windows.Forms.TextBox();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.buttonOK = new System.Windows.Forms.Button();
            this._translateLinkLabel = new System.Windows.Forms.LinkLabel();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.AllowDrop = true;
            this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox.Location = new System.Drawing.Point(0, 0);
            this.textBox.MaxLength = 327670;
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox.Size = new System.Drawing.Size(451, 290);
            this.textBox.TabIndex = 0;
            this.textBox.WordWrap = false;
            this.textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUpdate.Location = new System.Drawing.Point(202, 296);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(75, 23);
            this.buttonUpdate.TabIndex = 1;
            this.buttonUpdate.Text = "&Update";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(364, 296);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 322);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(451, 22);
            this.statusStrip.TabIndex = 3;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(187, 17);
            this.toolStripStatusLabel.Text = "123456789012345678901234567890";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(283, 296);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // _translateLinkLabel
            // 
            this._translateLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._translateLinkLabel.AutoSize = true;
            this._translateLinkLabel.Image = global::SitNGoWizard.Properties.Resources.translate;
            this._translateLinkLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._translateLinkLabel.Location = new System.Drawing.Point(12, 301);
            this._translateLinkLabel.Name = "_translateLinkLabel";
            this._translateLinkLabel.Size = new System.Drawing.Size(51, 13);
            this._translateLinkLabel.TabIndex = 10;
            this._translateLinkLabel.TabStop = true;
            this._translateLinkLabel.Text = "Translate";
            this._translateLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._translateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnTranslateLinkLabel_LinkClicked);
            // 
            // HandHistoryEditor
            // 
            this.AcceptButton = this.buttonOK;
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(451, 344);
            this.Controls.Add(this._translateLinkLabel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.textBox);
            this.Icon = System.Drawing.SystemIcons.Application;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(100, 100);
            this.Name = "HandHistoryEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Hand History Editor";
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		public HandHistoryEditor(Form parent, HandHistoryChangedDelegate watcher)
			: base(parent, typeof(HandHistoryEditor).Name)
		{
			InitializeComponent();

			m_handHistoryChangedWatcher = watcher;
            m_initialHandHistoryText = String.Empty;

			// Clears the designer placeholder so the status label starts blank; the click handlers
			// read a blank label as a successful save.
			statusStrip.Items[0].Text = string.Empty;

			// The translate link is shown only when the localization manager allows translating
			// this form's type name.
			_translateLinkLabel.Visible = LocalizationManager.Instance.AllowTranslation(GetType().Name);
		}

        /// <summary>
        /// Get HandHistory file name
        /// </summary>
        public static string FileName{
            get {
                // Resolved on every read: the HandHistory subfolder of the data folder is created
                // if missing, so a later write does not fail on an absent directory.
                FileInfo fi = new FileInfo(Util.GetDataFolder() + @"HandHistory/HandHistory.txt");
                if (!fi.Directory.Exists) { fi.Directory.Create(); }
                return fi.FullName;
            }
        }

        /// <summary>
        /// Load HandHistory from a text file
        /// </summary>
        public void LoadHandHistory()
        {
            try
            {
                StreamReader rdr = new StreamReader(FileName);

                StringBuilder buffer = new StringBuilder(100000);

                string line = string.Empty;

                // Read until Eof(), inserting a line separator at each line-end. 
                while ((line = rdr.ReadLine()) != null)
                {
                    // A line may start with a null character, which would be displayed oddly,
                    // so we remove that first character as a preprocessing step...
                    if (line.StartsWith("\0")) { line = line.Substring(1); }

                    // ReadLine splits on LF, CR or CRLF, and every line, the last included, is
                    // rejoined with CRLF, so a file "a\nb" loads as "a\r\nb\r\n".
                    buffer.Append(line + "\r\n");
                }

                rdr.Close();

                // An empty file leaves the box, the baseline and the button states as they were.
                if (0 < buffer.Length)
                {
                    textBox.Clear();
                    
                    textBox.Text = buffer.ToString();

                    // ...and do not select the file contents upon load 
                    textBox.SelectionStart = 0;
                    textBox.SelectionLength = 0;

                    m_initialHandHistoryText = textBox.Text;

                    // Assigning Text already fired TextChanged against the old baseline; this
                    // second call disables both buttons now that text and baseline match.
                    UpdateButtonStates();
                }
            }
            catch (Exception)
            {
                statusStrip.Items[0].Text = "Cannot parse text";
            }
        }

        /// <summary>
        /// Saves the HandHistory text contents to a text file
        /// </summary>
        private void SaveHandHistory()
        {
            try
            {
                // Cleared first because the click handlers treat any non-empty label as a failed
                // save, so an earlier load error would otherwise block every save.
                statusStrip.Items[0].Text = string.Empty;

                // StreamWriter overwrites the whole file with the editor text; write errors are
                // reported in the status bar.
                StreamWriter wtr = new StreamWriter(FileName);

                // The baseline is not updated here, so after a successful Update the buttons stay
                // enabled while the text still differs from what was loaded.
                wtr.Write(textBox.Text);

                wtr.Close();
            }
            catch (Exception)
            {
                statusStrip.Items[0].Text = "Cannot save text";
            }
        }

        private void UpdateButtonStates()
        {
            // Undoing edits back to the loaded text disables the buttons again.
            bool modified = (textBox.Text != m_initialHandHistoryText);

            buttonOK.Enabled = modified;
            buttonUpdate.Enabled = modified;
        }

		private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

		private void buttonUpdate_Click(object sender, EventArgs e)
        {
            // Save the text, updating HandHistory.txt...
            if (textBox.Text.Length == 0) { return; }
            // Reached only with non-empty text, so an emptied editor never overwrites the file;
            // success is read from the status label, because SaveHandHistory returns nothing.
            SaveHandHistory();
            if (statusStrip.Items[0].Text.Length != 0) { return; }

            // and send watchers a notification that HandHistory.txt has been modified...
            if (m_handHistoryChangedWatcher != null) {
				// Watchers are told only after the save has succeeded, and they receive the
				// full path.
				m_handHistoryChangedWatcher(FileName);
			}
        }

		private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Select all text in the edit control when Ctrl-A is used instead of the Windows Form control navigation.
            if ((e.KeyCode == Keys.A) && (e.Control))
            {
                textBox.SelectAll();
                e.Handled = true;
            }
        }

		private void textBox_TextChanged(object sender, EventArgs e)
        {
            UpdateButtonStates();
        }

		private void buttonOK_Click(object sender, EventArgs e)
        {
            // Save the text, updating HandHistory.txt...
            if (textBox.Text.Length == 0) { return; }
            SaveHandHistory();
            if (statusStrip.Items[0].Text.Length != 0) { return; }

            // ...and send watchers a notification that HandHistory.txt has been modified
            if (m_handHistoryChangedWatcher != null) {
                m_handHistoryChangedWatcher(FileName);
            }

            // Reached only after a successful save; empty text or a failed save returns above
            // without closing from here.
            this.Close();
        }

        [LocalizedStringAttribute(DefaultValue = "Hand History Editor")]
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        [LocalizedStringAttribute(DefaultValue = "Translate", LinkTo = "CommonStrings.TranslateLabel")]
        public string TranslateLabel
        {
            get { return _translateLinkLabel.Text.Substring(CommonStrings.Instance.TranslatePrefix.Length); }
            set
            {
                // The link area starts after the shared prefix and spans only the value, so only
                // the word is clickable; with a 2-character prefix and "Translate", characters 2
                // to 10 form the link.
                _translateLinkLabel.LinkArea = new LinkArea(CommonStrings.Instance.TranslatePrefix.Length, value.Length);
                _translateLinkLabel.Text = CommonStrings.Instance.TranslatePrefix + value;
            }
        }

        [LocalizedStringAttribute(DefaultValue = "Update")]
        public string UpdateLabel
        {
            get { return buttonUpdate.Text; }
            set { buttonUpdate.Text = value; }
        }

        [LocalizedStringAttribute(DefaultValue = "OK", LinkTo = "CommonStrings.OKLabel")]
        public string OKLabel
        {
            get { return buttonOK.Text; }
            set { buttonOK.Text = value; }
        }

        [LocalizedStringAttribute(DefaultValue = "Cancel", LinkTo = "CommonStrings.CancelLabel")]
        public string CancelLabel
        {
            get { return buttonCancel.Text; }
            set { buttonCancel.Text = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void OnTranslateLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Uses the same type-name key as the constructor's translation check.
            LocalizedStringEditor.Show(this, GetType().Name);
        }
    }
}
