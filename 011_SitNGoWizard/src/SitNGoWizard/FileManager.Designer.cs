namespace SitNGoWizard {
    partial class FileManager {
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
            Syncfusion.Windows.Forms.Tools.ToolTipInfo toolTipInfo1 = new Syncfusion.Windows.Forms.Tools.ToolTipInfo();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileManager));
            Syncfusion.Windows.Forms.Tools.ToolTipInfo toolTipInfo2 = new Syncfusion.Windows.Forms.Tools.ToolTipInfo();
            Syncfusion.Windows.Forms.Tools.ToolTipInfo toolTipInfo3 = new Syncfusion.Windows.Forms.Tools.ToolTipInfo();
            Syncfusion.Windows.Forms.Tools.ToolTipInfo toolTipInfo4 = new Syncfusion.Windows.Forms.Tools.ToolTipInfo();
            Syncfusion.Windows.Forms.Tools.ToolTipInfo toolTipInfo5 = new Syncfusion.Windows.Forms.Tools.ToolTipInfo();
            Syncfusion.Windows.Forms.Tools.ToolTipInfo toolTipInfo6 = new Syncfusion.Windows.Forms.Tools.ToolTipInfo();
            Syncfusion.Windows.Forms.Tools.ToolTipInfo toolTipInfo7 = new Syncfusion.Windows.Forms.Tools.ToolTipInfo();
            this._folderComboBox = new Syncfusion.Windows.Forms.Tools.ComboBoxAdv();
            this._superToolTip = new Syncfusion.Windows.Forms.Tools.SuperToolTip(this);
            this._folderBrowseButton = new Syncfusion.Windows.Forms.ButtonAdv();
            this._dateTimePicker = new Syncfusion.Windows.Forms.Tools.DateTimePickerAdv();
            this._filesListBox = new System.Windows.Forms.CheckedListBox();
            this._filesLabel = new System.Windows.Forms.Label();
            this._importButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._selectAllButton = new System.Windows.Forms.Button();
            this._translateLinkLabel = new System.Windows.Forms.LinkLabel();
            this._folderLabel = new System.Windows.Forms.Label();
            this._dateLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._dateTimePicker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dateTimePicker.Calendar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._folderComboBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _folderComboBox
            // 
            this._folderComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._folderComboBox.Location = new System.Drawing.Point(12, 31);
            this._folderComboBox.Name = "_folderComboBox";
            this._folderComboBox.Size = new System.Drawing.Size(386, 21);
            this._folderComboBox.TabIndex = 1;
            toolTipInfo5.BackColor = System.Drawing.Color.Khaki;
            toolTipInfo5.Body.Text = "Click on the browse button to the right to select a folder\r\nthat contains hand histories or click on drop down arrow\r\nto select a recent hand history folder.\r\n";
            toolTipInfo5.Footer.Hidden = true;
            toolTipInfo5.Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            toolTipInfo5.Header.Text = "Hand History Folder";
            toolTipInfo5.Separator = false;
            this._superToolTip.SetToolTip(this._folderComboBox, toolTipInfo5);
            this._folderComboBox.TextChanged += new System.EventHandler(this.OnFolderTextChanged);
            // 
            // _superToolTip
            // 
            this._superToolTip.UpdateToolTip += new Syncfusion.Windows.Forms.Tools.UpdateToolTipHandler(this.OnSuperToolTip_UpdateToolTip);
            // 
            // _folderBrowseButton
            // 
            this._folderBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._folderBrowseButton.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Metro;
            this._folderBrowseButton.ButtonType = Syncfusion.Windows.Forms.Tools.ButtonTypes.Browse;
            this._folderBrowseButton.Image = global::SitNGoWizard.Properties.Resources.browse;
            this._folderBrowseButton.Location = new System.Drawing.Point(404, 29);
            this._folderBrowseButton.Name = "_folderBrowseButton";
            this._folderBrowseButton.Size = new System.Drawing.Size(23, 23);
            this._folderBrowseButton.TabIndex = 2;
            toolTipInfo6.BackColor = System.Drawing.Color.Khaki;
            toolTipInfo6.Body.Text = "Click to select a folder that\r\ncontains hand histories.";
            toolTipInfo6.Footer.Hidden = true;
            toolTipInfo6.Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            toolTipInfo6.Header.Text = "Browse for Folder";
            toolTipInfo6.Separator = false;
            this._superToolTip.SetToolTip(this._folderBrowseButton, toolTipInfo6);
            this._folderBrowseButton.UseVisualStyle = false;
            this._folderBrowseButton.Click += new System.EventHandler(this.OnFolderBrowseButtonClick);
            // 
            // _dateTimePicker
            // 
            this._dateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._dateTimePicker.BorderColor = System.Drawing.Color.Empty;
            this._dateTimePicker.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
            this._dateTimePicker.DropDownImage = null;
            this._dateTimePicker.Calendar.AllowMultipleSelection = false;
            this._dateTimePicker.Calendar.Culture = new System.Globalization.CultureInfo("en-US");
            this._dateTimePicker.Calendar.DaysFont = new System.Drawing.Font("Verdana", 8F);
            this._dateTimePicker.Calendar.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dateTimePicker.Calendar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._dateTimePicker.Calendar.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._dateTimePicker.Calendar.Location = new System.Drawing.Point(0, 0);
            this._dateTimePicker.Calendar.Name = "monthCalendar";
            this._dateTimePicker.Calendar.SelectedDates = new System.DateTime[0];
            this._dateTimePicker.Calendar.Size = new System.Drawing.Size(206, 174);
            this._dateTimePicker.Calendar.SizeToFit = true;
            this._dateTimePicker.Calendar.TabIndex = 0;
            this._dateTimePicker.Calendar.WeekFont = new System.Drawing.Font("Verdana", 8F);
            this._dateTimePicker.Calendar.WeekInterior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.BackwardDiagonal, System.Drawing.Color.PeachPuff, System.Drawing.Color.AntiqueWhite);
            this._dateTimePicker.Calendar.NoneButton.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Metro;
            this._dateTimePicker.Calendar.NoneButton.Location = new System.Drawing.Point(134, 0);
            this._dateTimePicker.Calendar.NoneButton.Size = new System.Drawing.Size(72, 20);
            this._dateTimePicker.Calendar.NoneButton.Text = "None";
            this._dateTimePicker.Calendar.TodayButton.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Metro;
            this._dateTimePicker.Calendar.TodayButton.Location = new System.Drawing.Point(0, 0);
            this._dateTimePicker.Calendar.TodayButton.Size = new System.Drawing.Size(134, 20);
            this._dateTimePicker.Calendar.TodayButton.Text = "Today";
            this._dateTimePicker.Calendar.TodayButton.Click += new System.EventHandler(this.OnDateTimePicker_Calendar_TodayButton_Click);
            this._dateTimePicker.Calendar.DateCellQueryInfo += new Syncfusion.Windows.Forms.Tools.DateCellQueryInfoEventHandler(this.OnCalendarDateCellQueryInfo);
            this._dateTimePicker.Location = new System.Drawing.Point(13, 71);
            this._dateTimePicker.MinValue = new System.DateTime(((long)(0)));
            this._dateTimePicker.Name = "_dateTimePicker";
            this._dateTimePicker.ShowUpDown = true;
            this._dateTimePicker.Size = new System.Drawing.Size(414, 20);
            this._dateTimePicker.TabIndex = 4;
            toolTipInfo1.BackColor = System.Drawing.Color.Khaki;
            toolTipInfo1.Body.Text = resources.GetString("resource.Text");
            toolTipInfo1.Footer.Hidden = true;
            toolTipInfo1.Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            toolTipInfo1.Header.Text = "Date Filter";
            toolTipInfo1.Separator = false;
            this._superToolTip.SetToolTip(this._dateTimePicker, toolTipInfo1);
            this._dateTimePicker.Value = new System.DateTime(2009, 6, 17, 11, 33, 25, 488);
            this._dateTimePicker.ValueChanged += new System.EventHandler(this.OnDateTimePickerValueChanged);
            this._dateTimePicker.CheckBoxCheckedChanged += new System.EventHandler(this.OnDateTimePickerCheckBoxCheckedChanged);
            // 
            // _filesListBox
            // 
            this._filesListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._filesListBox.CheckOnClick = true;
            this._filesListBox.FormattingEnabled = true;
            this._filesListBox.Location = new System.Drawing.Point(12, 110);
            this._filesListBox.Name = "_filesListBox";
            this._filesListBox.Size = new System.Drawing.Size(415, 229);
            this._filesListBox.Sorted = true;
            this._filesListBox.TabIndex = 6;
            toolTipInfo2.BackColor = System.Drawing.Color.Khaki;
            toolTipInfo2.Body.Text = "Displays files in the selected hand history folder\r\nthat match the date filter. Only files that are\r\nchecked will be imported.";
            toolTipInfo2.Footer.Hidden = true;
            toolTipInfo2.Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            toolTipInfo2.Header.Text = "Hand History Files";
            toolTipInfo2.Separator = false;
            this._superToolTip.SetToolTip(this._filesListBox, toolTipInfo2);
            this._filesListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnFilesListBoxItemCheck);
            // 
            // _filesLabel
            // 
            this._filesLabel.AutoSize = true;
            this._filesLabel.Location = new System.Drawing.Point(12, 94);
            this._filesLabel.Name = "_filesLabel";
            this._filesLabel.Size = new System.Drawing.Size(28, 13);
            this._filesLabel.TabIndex = 5;
            this._filesLabel.Text = "Fi&les";
            // 
            // _importButton
            // 
            this._importButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._importButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._importButton.Location = new System.Drawing.Point(271, 348);
            this._importButton.Name = "_importButton";
            this._importButton.Size = new System.Drawing.Size(75, 23);
            this._importButton.TabIndex = 7;
            this._importButton.Text = "&Import";
            toolTipInfo3.BackColor = System.Drawing.Color.Khaki;
            toolTipInfo3.Body.Text = "Click to import all selected files.";
            toolTipInfo3.Footer.Hidden = true;
            toolTipInfo3.Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            toolTipInfo3.Header.Text = "Import";
            toolTipInfo3.Separator = false;
            this._superToolTip.SetToolTip(this._importButton, toolTipInfo3);
            this._importButton.UseVisualStyleBackColor = true;
            this._importButton.Click += new System.EventHandler(this.OnImportButtonClick);
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(352, 348);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 8;
            this._cancelButton.Text = "Cancel";
            toolTipInfo4.BackColor = System.Drawing.Color.Khaki;
            toolTipInfo4.Body.Text = "Click to cancel without importing.";
            toolTipInfo4.Footer.Hidden = true;
            toolTipInfo4.Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            toolTipInfo4.Header.Text = "Cancel";
            toolTipInfo4.Separator = false;
            this._superToolTip.SetToolTip(this._cancelButton, toolTipInfo4);
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _selectAllButton
            // 
            this._selectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._selectAllButton.Location = new System.Drawing.Point(12, 348);
            this._selectAllButton.Name = "_selectAllButton";
            this._selectAllButton.Size = new System.Drawing.Size(75, 23);
            this._selectAllButton.TabIndex = 9;
            this._selectAllButton.Text = "&Select All";
            toolTipInfo7.BackColor = System.Drawing.Color.Khaki;
            toolTipInfo7.Body.Text = "Click to select all files in the list.\r\nIf all files are already selected,\r\nclick to unselect all files.";
            toolTipInfo7.Footer.Hidden = true;
            toolTipInfo7.Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            toolTipInfo7.Header.Text = "Select All";
            toolTipInfo7.Separator = false;
            this._superToolTip.SetToolTip(this._selectAllButton, toolTipInfo7);
            this._selectAllButton.UseVisualStyleBackColor = true;
            this._selectAllButton.Click += new System.EventHandler(this.OnSelectAllButtonClick);
            // 
            // _translateLinkLabel
            // 
            this._translateLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._translateLinkLabel.AutoSize = true;
            this._translateLinkLabel.Image = global::SitNGoWizard.Properties.Resources.translate;
            this._translateLinkLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._translateLinkLabel.Location = new System.Drawing.Point(93, 353);
            this._translateLinkLabel.Name = "_translateLinkLabel";
            this._translateLinkLabel.Size = new System.Drawing.Size(72, 13);
            this._translateLinkLabel.TabIndex = 10;
            this._translateLinkLabel.TabStop = true;
            this._translateLinkLabel.Text = "       Translate";
            this._translateLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._translateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnTranslateLinkLabel_LinkClicked);
            // 
            // _folderLabel
            // 
            this._folderLabel.AutoSize = true;
            this._folderLabel.Location = new System.Drawing.Point(10, 14);
            this._folderLabel.Name = "_folderLabel";
            this._folderLabel.Size = new System.Drawing.Size(36, 13);
            this._folderLabel.TabIndex = 0;
            this._folderLabel.Text = "&Folder";
            // 
            // _dateLabel
            // 
            this._dateLabel.AutoSize = true;
            this._dateLabel.Location = new System.Drawing.Point(9, 55);
            this._dateLabel.Name = "_dateLabel";
            this._dateLabel.Size = new System.Drawing.Size(30, 13);
            this._dateLabel.TabIndex = 3;
            this._dateLabel.Text = "&Date";
            // 
            // FileManager
            // 
            this.AcceptButton = this._importButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(439, 383);
            this.Controls.Add(this._translateLinkLabel);
            this.Controls.Add(this._selectAllButton);
            this.Controls.Add(this._folderBrowseButton);
            this.Controls.Add(this._folderComboBox);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._importButton);
            this.Controls.Add(this._filesLabel);
            this.Controls.Add(this._filesListBox);
            this.Controls.Add(this._dateTimePicker);
            this.Controls.Add(this._dateLabel);
            this.Controls.Add(this._folderLabel);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileManager";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Files";
            this.Load += new System.EventHandler(this.OnFileManagerLoad);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.OnHelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this._dateTimePicker.Calendar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dateTimePicker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._folderComboBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label _folderLabel;
        private System.Windows.Forms.Label _dateLabel;
        private Syncfusion.Windows.Forms.Tools.ComboBoxAdv _folderComboBox;
        private Syncfusion.Windows.Forms.ButtonAdv _folderBrowseButton;
        private Syncfusion.Windows.Forms.Tools.DateTimePickerAdv _dateTimePicker;
        private System.Windows.Forms.CheckedListBox _filesListBox;
        private System.Windows.Forms.Label _filesLabel;
        private System.Windows.Forms.Button _importButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _selectAllButton;
        private Syncfusion.Windows.Forms.Tools.SuperToolTip _superToolTip;
        private System.Windows.Forms.LinkLabel _translateLinkLabel;
    }
}
