/*
 * Lets the user choose a folder, either from a recent-folders list kept in application settings or
 * through a browse dialog, and check the files in it to import, filtered by last-write date.
 * Changing the folder text runs UpdateDate, which moves the date picker to the newest file date.
 * The picker's change events run UpdateFiles, which rebuilds the checked list and the _fileDates
 * list. The calendar cell handler reads _fileDates so that only dates that have files can be
 * picked. Check changes drive the Select All label and the Import button, and the Import click
 * moves the folder to the front of the recent list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using log4net;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using SitNGoWizard.Localization;
using SitNGoWizard.UI;

namespace SitNGoWizard {
    #region FileManager
    /// <summary>
    /// This dialog allows the user to select a folder from the filesystem that contains
    /// hand history content and select individual files to be imported into the application.
    /// </summary>
    public partial class FileManager : BaseForm {
        /// <summary>
        /// Shared by all instances; every handler logs its sender through it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(FileManager));

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FileManager"/> class.
        /// </summary>
        /// <param name="parent">The parent form.</param>
        public FileManager(Form parent) : base(parent, "FileManager") {
            // Must run first, because the calls below read and write the controls it creates and
            // the events it wires.
            InitializeComponent();
            // Filling the combo and selecting entry 0 can change its text, which runs
            // OnFolderTextChanged and so UpdateDate.
            InitializeMRUFolders();
            // Called explicitly so the date and file list are set up even when selecting the first
            // recent folder raised no text change.
            UpdateDate();
            // Caps tooltip width so the long localized body strings wrap instead of forming one
            // wide line.
            _superToolTip.MaxWidth = 300;
            // no point in translating if the translation window won't be shown.
            _translateLinkLabel.Visible = LocalizationManager.Instance.AllowTranslation(GetType().Name);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the selected folder.
        /// </summary>
        /// <value>The selected folder.</value>
        public string SelectedFolder { get { return _folderComboBox.Text; } }
        /// <summary>
        /// Gets the selected files.
        /// </summary>
        /// <value>The selected files.</value>
        public string[] SelectedFiles {
            // Rebuilds full paths from the current folder text and the checked item names, because
            // the list holds bare file names only.
            get {
                List<string> files = new List<string>();
                string folder = _folderComboBox.Text;
                // Yields an empty array, never null, when the folder no longer exists or nothing
                // is checked.
                if(Directory.Exists(folder) && 0 < _filesListBox.CheckedIndices.Count) {

                    // Walks every index rather than CheckedItems so each name is paired with its
                    // checked state directly; the order follows the sorted list.
                    for(int ii = 0;ii < _filesListBox.Items.Count;ii++) {
                        if(_filesListBox.GetItemChecked(ii)) {
                            files.Add(Path.Combine(folder, _filesListBox.Items[ii].ToString()));
                        }
                    }
                }

                // For example, folder C:\hh with items a.txt and b.txt, only b checked, gives one
                // entry, C:\hh\b.txt.
                return files.ToArray();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Loads the recent folders saved by OnImportButtonClick into the combo, most recent first,
        /// and selects the first one.
        /// </summary>
        private void InitializeMRUFolders() {
            StringCollection mruFolders = Properties.Settings.Default.MRUFolders;
            if((null != mruFolders) && (0 < mruFolders.Count)) {
                foreach(string folder in mruFolders) {
                    // Null or empty entries in the stored collection are not added to the combo.
                    if(!string.IsNullOrEmpty(folder)) {
                        log.DebugFormat("mru folder: {0}", folder);
                        _folderComboBox.Items.Add(folder);
                    }
                }
                _folderComboBox.SelectedIndex = 0;
            } else {
                log.Debug("No mru folders");
            }
        }

        /// <summary>
        /// Sets the _dateTimePicker DateTime.Value to the last write time for the files contained 
        /// in the folder specified, or sets all capabilities false if the folder name is blank or the 
        /// folder specified does not exist.
        /// </summary>
        private void UpdateDate() {
            log.DebugFormat("folder={0}", _folderComboBox.Text);
            // A blank or missing folder leaves the picker and the list as they are; nothing is
            // cleared.
            if(!string.IsNullOrEmpty(_folderComboBox.Text)) {
                string folderPath = _folderComboBox.Text;
                if(!string.IsNullOrEmpty(folderPath) && Directory.Exists(folderPath)) {
                    // Only the top level of the folder is scanned; subfolders are not searched.
                    string[] paths = Directory.GetFiles(folderPath);
                    DateTime lastDate = DateTime.MinValue;
                    foreach(string path in paths) {
                        // Only the calendar day counts; the time of day is dropped so files match
                        // the picker by date alone.
                        DateTime date = File.GetLastWriteTime(path).Date;
                        log.DebugFormat("{0}: {1}", Path.GetFileName(path), date);
                        if(lastDate < date) {
                            lastDate = date;
                        }
                    }
                    log.DebugFormat("lastDate={0}", lastDate);
                    // Still MinValue means the folder had no files.
                    if(DateTime.MinValue < lastDate) {
                        // Setting a different value raises ValueChanged, which runs UpdateFiles;
                        // when the value is already equal no event fires, so UpdateFiles is called
                        // directly below.
                        if(_dateTimePicker.Value != lastDate) {
                            log.Debug("Set _dateTimePicker value");
                            _dateTimePicker.Value = lastDate;
                        } else {
                            log.Debug("before UpdateFiles");
                            UpdateFiles();
                        }
                    } else {
                        log.Debug("Clear file list items");
                        // With no files there is nothing to import, so the list is emptied and
                        // Import is disabled here, without going through UpdateFiles.
                        _filesListBox.Items.Clear();
                        _importButton.Enabled = false;
                    }
                }
                log.Debug("returns");
            }
        }

        /// <summary>
        /// Populates the file list with files contained in the folder specified and sets the available 
        /// dates for selection in the date selection control.
        /// </summary>
        private void UpdateFiles() {
            log.DebugFormat("folder={0}", _folderComboBox.Text);
            if(!string.IsNullOrEmpty(_folderComboBox.Text) && Directory.Exists(_folderComboBox.Text)) {
                string folderPath = _folderComboBox.Text;
                if(!string.IsNullOrEmpty(folderPath) && Directory.Exists(folderPath)) {
                    string[] paths = Directory.GetFiles(folderPath);
                    // _fileDates is created on first use and reused after that.
                    // OnCalendarDateCellQueryInfo reads it, so it must be filled before the
                    // calendar is shown.
                    if(null == _fileDates) {
                        _fileDates = new List<DateTime>();
                    } else {
                        _fileDates.Clear();
                    }
                    // Suspends layout while the list is cleared and refilled, so it is not relaid
                    // out once per item.
                    _filesListBox.SuspendLayout();
                    _filesListBox.Items.Clear();

                    // compose a list of files to be displayed and the date range
                    DateTime filterDate = _dateTimePicker.Checked ? _dateTimePicker.Value.Date : DateTime.MinValue;
                    List<string> files = new List<string>();
                    DateTime minDate = DateTime.MaxValue;
                    DateTime maxDate = DateTime.MinValue;
                    // Each file adds its date to _fileDates once. The min and max are only checked
                    // for new dates, which is enough because a repeated date cannot change either.
                    for(int ii = 0;ii < paths.Length;ii++) {
                        DateTime date = File.GetLastWriteTime(paths[ii]).Date;
                        log.DebugFormat("{0}: {1}", Path.GetFileName(paths[ii]), date);
                        if(!_fileDates.Contains(date)) {
                            log.Debug("Adding date to _fileDates");
                            _fileDates.Add(date);
                            if(date < minDate) {
                                minDate = date;
                            }
                            if(maxDate < date) {
                                maxDate = date;
                            }
                        }

                        log.DebugFormat("BindableValue={0}", _dateTimePicker.BindableValue);
                        // When the picker has a value and its check box is checked, only files
                        // written on the filter date are kept; otherwise every file is listed.
                        if(null != _dateTimePicker.BindableValue && DateTime.MinValue != filterDate) {
                            if(date == filterDate) {
                                log.Debug("Adding to files");
                                files.Add(Path.GetFileName(paths[ii]));
                            }
                        } else {
                            log.Debug("Adding to files");
                            files.Add(Path.GetFileName(paths[ii]));
                        }
                    }

                    log.DebugFormat("minDate={0}", minDate);
                    log.DebugFormat("maxDate={0}", maxDate);

                    // set the min and max dates on the date picker
                    if(DateTime.MinValue < minDate && minDate <= maxDate) {
                        // MaxValue is widened first so that raising MinValue above the old
                        // MaxValue does not conflict. For example, an old range ending 3 May and a
                        // new range of 10 to 12 May must not be set minimum-first.
                        _dateTimePicker.MaxValue = DateTime.MaxValue;
                        _dateTimePicker.MinValue = minDate;
                        _dateTimePicker.MaxValue = maxDate;
                    }

                    // make sure we are filtered for the correct date
                    if(null != _dateTimePicker.BindableValue && DateTime.MinValue != filterDate) {
                        // With no files, minDate is still MaxValue and maxDate MinValue, so this
                        // test holds and the method returns with the list left empty.
                        if(filterDate < minDate || filterDate > maxDate) {
                            if(DateTime.MinValue < maxDate) {
                                // This assignment raises ValueChanged, which runs UpdateFiles
                                // again with a filter date inside the range.
                                _dateTimePicker.Value = maxDate;
                            }
                            // Returns before filling the list, since the nested run triggered
                            // above has already done so.
                            return;
                        }
                    }

                    foreach(string file in files) {
                        // Each file is added already checked, so a fresh listing imports
                        // everything unless the user unchecks files.
                        _filesListBox.Items.Add(file, true);
                    }

                    _filesListBox.ResumeLayout();
                } else {
                    log.Debug("Clear file list items");
                    _filesListBox.Items.Clear();
                }
            } // else do nothing for no folders

            // Import is enabled only while at least one file is checked.
            _importButton.Enabled = _filesListBox.CheckedItems != null && 0 < _filesListBox.CheckedItems.Count;
            log.Debug("returns");
        }

        /// <summary>
        /// Updates the select all button based on the _fileListBox.CheckedItems.Count value.
        /// </summary>
        private void UpdateSelectAllButton(int checkedItemCount) {
            // When every item is checked the button offers to clear them, otherwise to check them
            // all; an empty list with zero checked also counts as all checked.
            if(checkedItemCount == _filesListBox.Items.Count) {
                _selectAllButton.Text = SelectNoneLabel;
            } else {
                _selectAllButton.Text = SelectAllLabel;
            }
            _importButton.Enabled = 0 < checkedItemCount;
        }
        /// <summary>
        /// Shows the folder browser starting at the current folder. The chosen path is selected in
        /// the combo; if it is already listed it is reselected rather than added twice.
        /// </summary>
        private void BrowseForFolder() {
            FolderBrowser browse = new FolderBrowser();
            browse.Description = SelectFolderLabel;
            browse.SelectLocation = _folderComboBox.Text;
            log.DebugFormat("Start location: {0}", browse.SelectLocation);
            if(DialogResult.OK == browse.ShowDialog(this)) {
                log.DebugFormat("path={0}", browse.DirectoryPath);
                if(_folderComboBox.Items.Contains(browse.DirectoryPath)) {
                    _folderComboBox.SelectedIndex = _folderComboBox.Items.IndexOf(browse.DirectoryPath);
                } else {
                    // A new folder goes to the top of the combo, the same place
                    // OnImportButtonClick gives it in the saved list.
                    _folderComboBox.Items.Insert(0, browse.DirectoryPath);
                    _folderComboBox.SelectedIndex = 0;
                }
            } else {
                log.Debug("Cancelled");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The LocalizedString properties below supply the form's translatable text. The
        /// DefaultValue strings repeat the designer text, and LinkTo names a shared entry in
        /// CommonStrings.
        /// </summary>
        [LocalizedString(DefaultValue = "Import Files")]
        public string Title {
            get { return Text; }
            set { Text = value; }
        }
        [LocalizedString(DefaultValue = "Folder")]
        public string FolderLabel {
            get { return _folderLabel.Text; }
            set { _folderLabel.Text = value; }
        }
        [LocalizedString(DefaultValue = "Date")]
        public string DateLabel {
            get { return _dateLabel.Text; }
            set { _dateLabel.Text = value; }
        }
        [LocalizedString(DefaultValue = "Files")]
        public string FilesLabel {
            get { return _filesLabel.Text; }
            set { _filesLabel.Text = value; }
        }
        /// <summary>
        /// Holds the text only; UpdateSelectAllButton writes it to the button.
        /// </summary>
        [LocalizedString(DefaultValue = "Select All")]
        public string SelectAllLabel { get; set; }
        [LocalizedString(DefaultValue = "Select None")]
        public string SelectNoneLabel { get; set; }
        [LocalizedString(DefaultValue = "Translate", LinkTo = "CommonStrings.TranslateLabel")]
        public string TranslateLabel {
            // Removes the CommonStrings prefix put in front by the setter, so the caller gets back
            // the bare word.
            get { return _translateLinkLabel.Text.Substring(CommonStrings.Instance.TranslatePrefix.Length); }
            set {
                // The link area starts after the prefix, so only the translated word is clickable;
                // its length is taken from the new value.
                _translateLinkLabel.LinkArea = new LinkArea(CommonStrings.Instance.TranslatePrefix.Length, value.Length);
                _translateLinkLabel.Text = CommonStrings.Instance.TranslatePrefix + value;
            }
        }
        [LocalizedString(DefaultValue = "&Import")]
        public string ImportLabel {
            get { return _importButton.Text; }
            set { _importButton.Text = value; }
        }
        [LocalizedString(DefaultValue = "Cancel", LinkTo = "CommonStrings.CancelLabel")]
        public string CancelLabel {
            get { return _cancelButton.Text; }
            set { _cancelButton.Text = value; }
        }
        /// <summary>
        /// These header and body pairs are not bound to controls directly;
        /// OnSuperToolTip_UpdateToolTip copies them into each tooltip when it is shown.
        /// </summary>
        [LocalizedString(DefaultValue = "Hand History Folder")]
        public string FolderToolTipHeader { get; set; }
        [LocalizedString(DefaultValue = "Click on the browse button to the right to select a folder "
            + "that contains hand histories or click on drop down arrow to select a recent hand history "
            + "folder.")]
        public string FolderToolTipBody { get; set; }
        [LocalizedString(DefaultValue = "Browse for Folder")]
        public string BrowseForFolderToolTipHeader { get; set; }
        [LocalizedString(DefaultValue = "Click to select a folder that contains hand histories.")]
        public string BrowseForFolderToolTipBody { get; set; }
        [LocalizedString(DefaultValue = "Date Filter")]
        public string DateFilterToolTipHeader { get; set; }
        [LocalizedString(DefaultValue = "Click on the drop down arrow to select a date to filter the "
            + "hand history files. Only files that were last modified on that date will be imported. "
            + "Uncheck the check box to import all files in the folder.")]
        public string DateFilterToolTipBody { get; set; }
        [LocalizedString(DefaultValue = "Hand History Files")]
        public string FilesToolTipHeader { get; set; }
        [LocalizedString(DefaultValue = "Displays files in the selected hand history folder that match the "
            + "date filter. Only files that are checked will be imported.")]
        public string FilesToolTipBody { get; set; }
        [LocalizedString(DefaultValue = "Select All")]
        public string SelectAllToolTipHeader { get; set; }
        [LocalizedString(DefaultValue = "Click to select all files in the list. If all files are already "
            + "selected, click to unselect all files.")]
        public string SelectAllToolTipBody { get; set; }
        [LocalizedString(DefaultValue = "Import")]
        public string ImportToolTipHeader { get; set; }
        [LocalizedString(DefaultValue = "Click to import all selected files.")]
        public string ImportToolTipBody { get; set; }
        [LocalizedString(DefaultValue = "Cancel")]
        public string CancelToolTipHeader { get; set; }
        [LocalizedString(DefaultValue = "Click to cancel without importing.")]
        public string CancelToolTipBody { get; set; }
        /// <summary>
        /// Used as the description of the folder browser in BrowseForFolder.
        /// </summary>
        [LocalizedString(DefaultValue = "Select hand history folder")]
        public string SelectFolderLabel { get; set; }
        #endregion

        #region Event Handlers
        /// <summary>
        /// After a translation pass, the link's visibility is checked again and the Select All
        /// button is redrawn, because SelectAllLabel and SelectNoneLabel may have changed.
        /// </summary>
        public override void OnEndLocalize() {
            // no point in translating if the translation window won't be shown.
            _translateLinkLabel.Visible = LocalizationManager.Instance.AllowTranslation(GetType().Name);
            UpdateSelectAllButton(_filesListBox.CheckedItems.Count);
            base.OnEndLocalize();
        }

        /// <summary>
        /// Replaces the designer tooltip text with the current localized strings each time a
        /// tooltip is about to show, so new translations appear without rebuilding the tooltips. A
        /// component matched by no branch keeps its designer text.
        /// </summary>
        private void OnSuperToolTip_UpdateToolTip(Component component, ref ToolTipInfo info) {
            if(_folderComboBox == component) {
                info.Header.Text = FolderToolTipHeader;
                info.Body.Text = FolderToolTipBody;
                return;
            }
            if(_folderBrowseButton == component) {
                info.Header.Text = BrowseForFolderToolTipHeader;
                info.Body.Text = BrowseForFolderToolTipBody;
                return;
            }
            if(_dateTimePicker == component) {
                info.Header.Text = DateFilterToolTipHeader;
                info.Body.Text = DateFilterToolTipBody;
                return;
            }
            if(_dateTimePicker == component) {
                info.Header.Text = DateFilterToolTipHeader;
                info.Body.Text = DateFilterToolTipBody;
                return;
            }
            if(_filesListBox == component) {
                info.Header.Text = FilesToolTipHeader;
                info.Body.Text = FilesToolTipBody;
                return;
            }
            if(_selectAllButton == component) {
                info.Header.Text = SelectAllToolTipHeader;
                info.Body.Text = SelectAllToolTipBody;
                return;
            }
            if(_importButton == component) {
                info.Header.Text = ImportToolTipHeader;
                info.Body.Text = ImportToolTipBody;
                return;
            }
            if(_cancelButton == component) {
                info.Header.Text = CancelToolTipHeader;
                info.Body.Text = CancelToolTipBody;
                return;
            }
        }

        private void OnFolderTextChanged(object sender, EventArgs e) {
            log.Debug(sender.ToString());
            // Each edit of the folder text, typed or selected, scans the folder again.
            UpdateDate();
        }
        private void OnDateTimePickerValueChanged(object sender, EventArgs e) {
            log.Debug(sender.ToString());
            // Both the user and code, such as UpdateDate and UpdateFiles, can change the value and
            // re-run the listing.
            UpdateFiles();
        }
        private void OnDateTimePicker_Calendar_TodayButton_Click(object sender, EventArgs e) {
            log.Debug("Today selected");
            // The explicit UpdateFiles below also covers the case where the value was already
            // today and no change event fires.
            _dateTimePicker.Value = DateTime.Today;   // this will trigger the DateTimePickerValueChanged event
            UpdateFiles();
        }
        private void OnSelectAllButtonClick(object sender, EventArgs e) {
            log.Debug(sender.ToString());
            // select all or unselect all
            if(_filesListBox.CheckedItems.Count == _filesListBox.Items.Count) {
                foreach(int index in _filesListBox.CheckedIndices) {
                    _filesListBox.SetItemChecked(index, false);
                }
            } else {
                for(int ii = 0;ii < _filesListBox.Items.Count;ii++) {
                    _filesListBox.SetItemChecked(ii, true);
                }
            }
        }
        private void OnFilesListBoxItemCheck(object sender, ItemCheckEventArgs e) {
            log.Debug(sender.ToString());
            // ItemCheck fires before the state changes, so the pending change is added to the old
            // count. For example, 2 of 5 checked and one being checked gives 3.
            int checkedItemCount = _filesListBox.CheckedItems.Count
                + (CheckState.Checked == e.NewValue ? 1 : -1);
            UpdateSelectAllButton(checkedItemCount);
        }
        /// <summary>
        /// Toggling the picker's check box switches between the date filter and listing every file.
        /// </summary>
        private void OnDateTimePickerCheckBoxCheckedChanged(object sender, EventArgs e) {
            log.Debug(sender.ToString());
            UpdateFiles();
        }
        private void OnFolderBrowseButtonClick(object sender, EventArgs e) {
            log.Debug(sender.ToString());
            BrowseForFolder();
        }
        /// <summary>
        /// The button's DialogResult is OK, so the dialog closes after this handler. Only an
        /// existing folder is recorded.
        /// </summary>
        private void OnImportButtonClick(object sender, EventArgs e) {
            log.Debug(sender.ToString());
            log.DebugFormat("_folderComboBox.Text={0}", _folderComboBox.Text);
            if(Directory.Exists(_folderComboBox.Text)) {
                log.Debug("file exists");
                if(null == Properties.Settings.Default.MRUFolders) {
                    Properties.Settings.Default.MRUFolders = new StringCollection();
                }
                StringCollection mruFolders = Properties.Settings.Default.MRUFolders;
                log.DebugFormat("mruFolders={0}", mruFolders.Count);
                // Removing the folder first and inserting it at 0 moves it to the front instead of
                // listing it twice.
                if(mruFolders.Contains(_folderComboBox.Text)) {
                    log.DebugFormat("Removing {0} from MRU list", _folderComboBox.Text);
                    mruFolders.Remove(_folderComboBox.Text);
                    log.Debug("file removed");
                }
                log.DebugFormat("Insert {0} into MRU list", _folderComboBox.Text);
                mruFolders.Insert(0, _folderComboBox.Text);
                // Keeps at most 10 recent folders. For example, 10 stored plus a new one gives 11,
                // and the oldest, last entry is dropped.
                while(10 < mruFolders.Count) {
                    log.Debug("Removing last MRU folder");
                    mruFolders.RemoveAt(mruFolders.Count - 1);
                    log.Debug("Last MRU folder removed");
                }
            } 
            log.Debug("OnImportButtonClick returns");
        }
        private void OnCalendarDateCellQueryInfo(object sender, 
            DateCellQueryInfoEventArgs e) {
            // Dates that have files are highlighted and enabled; every other day is greyed out and
            // cannot be picked. Before UpdateFiles first runs, _fileDates is null and every day is
            // disabled.
            if(null != e.DateValue && null != _fileDates && _fileDates.Contains(((DateTime)e.DateValue).Date)) {
                e.Style.Font.Bold = true;
                e.Style.TextColor = SystemColors.ActiveCaptionText;
                e.Style.BackColor = SystemColors.ActiveCaption;
                e.Style.Enabled = true;
            } else {
                e.Style.TextColor = SystemColors.GrayText;
                e.Style.BackColor = SystemColors.Control;
                e.Style.Enabled = false;
            }
        }
        /// <summary>
        /// When no recent folder filled the combo, the browser opens as soon as the dialog loads.
        /// </summary>
        private void OnFileManagerLoad(object sender, EventArgs e) {
            log.Debug(sender.ToString());
            if(string.IsNullOrEmpty(_folderComboBox.Text)) {
                BrowseForFolder();
            }
        }
        /// <summary>
        /// F1 and the title bar help button both open the same topic in the application's help
        /// file.
        /// </summary>
        private void OnHelpRequested(object sender, HelpEventArgs hlpevent) {
            log.Debug(sender.ToString());
            Help.ShowHelp(this, "SitNGoWizard.chm", HelpNavigator.TopicId, "1150");
        }
        private void OnHelpButtonClicked(object sender, CancelEventArgs e) {
            log.Debug(sender.ToString());
            Help.ShowHelp(this, "SitNGoWizard.chm", HelpNavigator.TopicId, "1150");
        }
        /// <summary>
        /// Opens the string editor under the same type-name key that the constructor passes to
        /// AllowTranslation.
        /// </summary>
        private void OnTranslateLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            LocalizedStringEditor.Show(this, GetType().Name);
        }
        #endregion

        #region Variables
        /// <summary>
        /// Stores the last write date time of the files in the selected folder.
        /// </summary>
        List<DateTime> _fileDates;
        #endregion
    }
    #endregion
}
