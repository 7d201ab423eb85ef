/*
 * Dialog in which the user picks a clipboard export format. The combo box is filled with a
 * TwoPlusTwoExporter and a localized bitmap-image entry, and it starts on the index stored in
 * Settings.Default.CopyToClipboardFormat. Pressing OK writes the chosen index back. Callers read
 * Exporter, which is null when the bitmap entry is chosen.
 */
using System.Windows.Forms;
using SitNGoWizard.Localization;
using SitNGoWizard.Exporter;
using SitNGoWizard.Properties;

namespace SitNGoWizard.UI {
    public partial class CopyToClipboardOptions : BaseForm {

        #region Ctors

        public CopyToClipboardOptions(Form parent) : base(parent, "CopyToClipboardOptions") {
            InitializeComponent();
            // Must run after InitializeComponent, because that call creates the combo box. The
            // stored index must be 0 or 1; a Windows Forms combo box rejects any other
            // SelectedIndex.
            InitializeFormatsComboBox();

            _translateLinkLabel.Visible = LocalizationManager.Instance.AllowTranslation(GetType().Name);
        }
        #endregion

        #region Properties

        public IExporter Exporter {
            // The bitmap entry is a plain string, not an IExporter, so choosing it gives null.
            get { return _formatComboBox.SelectedItem is IExporter ? (IExporter)_formatComboBox.SelectedItem : null; }
        }
        #endregion

        #region Initialization

        void InitializeFormatsComboBox() {
            _formatComboBox.Items.Add(new TwoPlusTwoExporter());
            _formatComboBox.Items.Add(CopyToClipboardOptionsStrings.Instance.MainWindowBitmapImage);
            _formatComboBox.SelectedIndex = Settings.Default.CopyToClipboardFormat;
        }

        #endregion

        #region Localization Methods

        [LocalizedString(DefaultValue = "Copy to Clipboard")]
        public string Title { get { return Text; } set { Text = value; } }
        [LocalizedString(DefaultValue = "Translate", LinkTo = "CommonStrings.TranslateLabel")]
        public string TranslateLabel {
            get {
                // The link text is the shared prefix followed by the label, so the getter cuts the
                // prefix off.
                return _translateLinkLabel.Text.Substring(CommonStrings.Instance.TranslatePrefix.Length);
            }
            set {
                // Starts the link after the prefix so only the label text is clickable. The
                // LinkArea length comes from the new value.
                _translateLinkLabel.LinkArea = new LinkArea(CommonStrings.Instance.TranslatePrefix.Length, value.Length);
                _translateLinkLabel.Text = CommonStrings.Instance.TranslatePrefix + value;
            }
        }
        [LocalizedString(DefaultValue = "Format")]
        public string FormatLabel { get { return _formatLabel.Text; } set { _formatLabel.Text = value; } }
        [LocalizedString(DefaultValue = "OK", LinkTo = "CommonStrings.OKLabel")]
        public string OKLabel { get { return buttonOK.Text; } set { buttonOK.Text = value; } }
        [LocalizedString(DefaultValue = "Cancel", LinkTo = "CommonStrings.CancelLabel")]
        public string CancelLabel { get { return buttonCancel.Text; } set { buttonCancel.Text = value; } }
        #endregion

        #region Event Handlers

        void OnTranslateLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            LocalizedStringEditor.Show(this, GetType().Name);
        }

        private void buttonOK_Click(object sender, System.EventArgs e) {
            // Saves the index right away. The button's DialogResult of OK then closes the dialog.
            Settings.Default.CopyToClipboardFormat = _formatComboBox.SelectedIndex;
            Settings.Default.Save();
        }
        #endregion


    }
}
