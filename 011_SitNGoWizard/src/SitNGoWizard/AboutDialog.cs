/*
 * Shows a fixed-size modal about box with the product version, the license ID and a logo, and its
 * captions can be localized. The constructor fills the version and license boxes after the
 * designer builds the controls. Each localizable property reads or writes a control's text
 * directly. OnEndLocalize then builds the window title from AboutLabel. A translate link is shown
 * only when the localization manager allows translation for this form's type name, and clicking it
 * opens the string editor for that same name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography;

using SitNGoWizard.UI;
using SitNGoWizard;
using SitNGoWizard.Localization;
using SitNGoWizard.Properties;

namespace SitNGoWizard
{
	/// <summary>
	/// Summary description for AboutDialog.
	/// </summary>
	public class AboutDialog : BaseForm
	{
		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label _versionLabel;
		private System.Windows.Forms.TextBox textBoxProductName;
		private System.Windows.Forms.TextBox textBoxProductVersion;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.TextBox textBoxLicenseID;
		private System.Windows.Forms.Label _licenseIDLabel;
		private System.Windows.Forms.LinkLabel _translateLinkLabel;
		/// <summary>
		/// Designer container, released in Dispose; it stays null unless the designer adds
		/// components to it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// A negative LicenseID is shown as "None"; zero and above are shown as the number.
		/// </summary>
		public AboutDialog(Form parent)
			: base(parent, "AboutDialog")
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			textBoxProductVersion.Text = Application.ProductVersion;

			// setup license id label
			textBoxLicenseID.Text = 0 <= LicenseManager.LicenseID ? LicenseManager.LicenseID.ToString() : "None";

			// setup translation link label
			_translateLinkLabel.Visible = LocalizationManager.Instance.AllowTranslation(this.GetType().Name);	
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only on explicit disposal are managed components released; the base call runs on
			// both paths.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
      this._okButton = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this._versionLabel = new System.Windows.Forms.Label();
      this.textBoxProductVersion = new System.Windows.Forms.TextBox();
      this.textBoxProductName = new System.Windows.Forms.TextBox();
      this.pictureBox = new System.Windows.Forms.PictureBox();
      this.textBoxLicenseID = new System.Windows.Forms.TextBox();
      this._licenseIDLabel = new System.Windows.Forms.Label();
      this._translateLinkLabel = new System.Windows.Forms.LinkLabel();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
      this.SuspendLayout();
      // 
      // _okButton
      // 
      resources.ApplyResources(this._okButton, "_okButton");
      this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._okButton.Name = "_okButton";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // _versionLabel
      // 
      resources.ApplyResources(this._versionLabel, "_versionLabel");
      this._versionLabel.Name = "_versionLabel";
      // 
      // textBoxProductVersion
      // 
      resources.ApplyResources(this.textBoxProductVersion, "textBoxProductVersion");
      this.textBoxProductVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textBoxProductVersion.Name = "textBoxProductVersion";
      this.textBoxProductVersion.ReadOnly = true;
      this.textBoxProductVersion.TabStop = false;
      // 
      // textBoxProductName
      // 
      resources.ApplyResources(this.textBoxProductName, "textBoxProductName");
      this.textBoxProductName.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textBoxProductName.Name = "textBoxProductName";
      this.textBoxProductName.ReadOnly = true;
      this.textBoxProductName.TabStop = false;
      // 
      // pictureBox
      // 
      this.pictureBox.Image = global::SitNGoWizard.Properties.Resources.title_logo;
      resources.ApplyResources(this.pictureBox, "pictureBox");
      this.pictureBox.Name = "pictureBox";
      this.pictureBox.TabStop = false;
      // 
      // textBoxLicenseID
      // 
      resources.ApplyResources(this.textBoxLicenseID, "textBoxLicenseID");
      this.textBoxLicenseID.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.textBoxLicenseID.Name = "textBoxLicenseID";
      this.textBoxLicenseID.ReadOnly = true;
      this.textBoxLicenseID.TabStop = false;
      // 
      // _licenseIDLabel
      // 
      resources.ApplyResources(this._licenseIDLabel, "_licenseIDLabel");
      this._licenseIDLabel.Name = "_licenseIDLabel";
      // 
      // _translateLinkLabel
      // 
      resources.ApplyResources(this._translateLinkLabel, "_translateLinkLabel");
      this._translateLinkLabel.Image = global::SitNGoWizard.Properties.Resources.translate;
      this._translateLinkLabel.Name = "_translateLinkLabel";
      this._translateLinkLabel.TabStop = true;
      this._translateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnTranslateLinkLabel_LinkClicked);
      // 
      // AboutDialog
      // 
      this.AcceptButton = this._okButton;
      resources.ApplyResources(this, "$this");
      this.CancelButton = this._okButton;
      this.ControlBox = false;
      this.Controls.Add(this._translateLinkLabel);
      this.Controls.Add(this.textBoxLicenseID);
      this.Controls.Add(this._licenseIDLabel);
      this.Controls.Add(this.pictureBox);
      this.Controls.Add(this.textBoxProductName);
      this.Controls.Add(this.textBoxProductVersion);
      this.Controls.Add(this._versionLabel);
      this.Controls.Add(this.label2);
      this.Controls.Add(this._okButton);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "AboutDialog";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// This string appears as the dialog title. eg About SitNGo Wizard.
		/// </summary>
		[LocalizedString(DefaultValue = "About")]
		public string AboutLabel { get; set; }
	
		/// <summary>
		/// This string appears next to the version number, and indicates the version.
		/// </summary>
		[LocalizedString(DefaultValue = "Version")]
		public string VersionLabel 
		{ 
			// Unlike AboutLabel, which is only a stored string, this property has no field of its
			// own, so the localizer's value goes straight into the label.
			get { return _versionLabel.Text; } 
			set { _versionLabel.Text = value; }
		}

		/// <summary>
		/// This string appears next to the license id, numeric id.
		/// </summary>
		[LocalizedString(DefaultValue = "License ID")]
		public string LicenseIDLabel
		{ 
			get { return _licenseIDLabel.Text; }
			set { _licenseIDLabel.Text = value; }
		}

		/// <summary>
		/// This string appears next to the little earth icon.
		/// </summary>
		[LocalizedString(DefaultValue = "Translate", LinkTo="CommonStrings.TranslateLabel")]
		public string TranslateLabel
		{
			// Strips the shared prefix so the localizer reads back only the word it set.
			get { return _translateLinkLabel.Text.Substring(CommonStrings.Instance.TranslatePrefix.Length); }
			set 
			{
				// Only the localized word is made clickable, not the prefix: with a 2-character
				// prefix and "Translate", the LinkArea starts at 2 and is 9 long.
				_translateLinkLabel.LinkArea = new LinkArea(CommonStrings.Instance.TranslatePrefix.Length, value.Length);
				_translateLinkLabel.Text = CommonStrings.Instance.TranslatePrefix + value;
			}
		}

		/// <summary>
		/// Ok.
		/// </summary>
		[LocalizedString(DefaultValue = "OK", LinkTo="CommonStrings.OKLabel")]
		public string OKLabel
		{
			get { return _okButton.Text; }
			set { _okButton.Text = value; }
		}

		/// <summary>
		/// AboutLabel has no control behind it, so the title is built here once localization has
		/// set it, before the base handling runs.
		/// </summary>
		public override void OnEndLocalize()
		{
			this.Text = string.Format("{0} The SitNGo Wizard", AboutLabel);
			base.OnEndLocalize();
		}

		/// <summary>
		/// Opens the string editor keyed by this form's type name, the same key used to decide
		/// whether the link is visible.
		/// </summary>
		private void OnTranslateLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			LocalizedStringEditor.Show(this, this.GetType().Name);
		}
	}
}
