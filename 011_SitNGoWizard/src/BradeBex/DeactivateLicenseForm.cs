/*
 * Presents a fixed-size dialog that lists three activated computers as checkboxes and closes with
 * OK from Deactivate or Cancel from Cancel. The constructor copies the keys of the supplied
 * computer map into an ordered list, so checkboxes 1, 2 and 3 match list positions 0, 1 and 2.
 * OnEndLocalize later rebuilds each checkbox caption from that list, the map values and
 * LicenseIDLabel. Deactivate starts disabled, and one shared CheckedChanged handler enables it
 * once any box is ticked.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SitNGoWizard.Localization;
using SitNGoWizard.UI;

namespace SitNGoWizard
{
	public class DeactivateLicenseForm : BaseForm
	{
		#region WinForms Designer

		/// <summary>
		/// Disposes the designer component container only on an explicit Dispose, not from a
		/// finalizer, then lets the base form release the rest.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private System.ComponentModel.IContainer components;

		private TextBox _messageTextBox;
		private CheckBox _computer1CheckBox;
		private CheckBox _computer2CheckBox;
		private Button _deactivateButton;
		private Button _cancelButton;
		private LinkLabel _translateLinkLabel;
		private CheckBox _computer3CheckBox;

		private void InitializeComponent()
		{
			this._messageTextBox = new System.Windows.Forms.TextBox();
			this._computer1CheckBox = new System.Windows.Forms.CheckBox();
			this._computer2CheckBox = new System.Windows.Forms.CheckBox();
			this._deactivateButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this._translateLinkLabel = new System.Windows.Forms.LinkLabel();
			this._computer3CheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// _messageTextBox
			// 
			this._messageTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._messageTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._messageTextBox.Location = new System.Drawing.Point( 13, 13);
			this._messageTextBox.Multiline = true;
			this._messageTextBox.Name = "_messageTextBox";
			this._messageTextBox.ReadOnly = true;
			this._messageTextBox.Size = new System.Drawing.Size( 257, 66);
			this._messageTextBox.TabIndex = 0;
			this._messageTextBox.TabStop = false;
			// 
			// _computer1CheckBox
			// 
			this._computer1CheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._computer1CheckBox.AutoSize = true;
			this._computer1CheckBox.Location = new System.Drawing.Point( 13, 85);
			this._computer1CheckBox.Name = "_computer1CheckBox";
			this._computer1CheckBox.Size = new System.Drawing.Size( 80, 17);
			this._computer1CheckBox.TabIndex = 1;
			this._computer1CheckBox.Text = "Computer 1";
			this._computer1CheckBox.UseVisualStyleBackColor = true;
			this._computer1CheckBox.CheckedChanged += new System.EventHandler(this.OnComputerCheckBox_CheckedChanged);
			// 
			// _computer2CheckBox
			// 
			this._computer2CheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._computer2CheckBox.AutoSize = true;
			this._computer2CheckBox.Location = new System.Drawing.Point( 12, 108);
			this._computer2CheckBox.Name = "_computer2CheckBox";
			this._computer2CheckBox.Size = new System.Drawing.Size( 80, 17);
			this._computer2CheckBox.TabIndex = 2;
			this._computer2CheckBox.Text = "Computer 2";
			this._computer2CheckBox.UseVisualStyleBackColor = true;
			this._computer2CheckBox.CheckedChanged += new System.EventHandler(this.OnComputerCheckBox_CheckedChanged);
			// 
			// _deactivateButton
			// 
			this._deactivateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._deactivateButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._deactivateButton.Location = new System.Drawing.Point( 114, 161);
			this._deactivateButton.Name = "_deactivateButton";
			this._deactivateButton.Size = new System.Drawing.Size( 75, 23);
			this._deactivateButton.TabIndex = 5;
			this._deactivateButton.Text = "Deactivate";
			this._deactivateButton.UseVisualStyleBackColor = true;
			this._deactivateButton.Click += new System.EventHandler(this.OnDeactivateButton_Click);
			// 
			// _cancelButton
			// 
			this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Location = new System.Drawing.Point( 195, 161);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size( 75, 23);
			this._cancelButton.TabIndex = 6;
			this._cancelButton.Text = "Cancel";
			this._cancelButton.UseVisualStyleBackColor = true;
			// 
			// _translateLinkLabel
			// 
		  this._translateLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._translateLinkLabel.AutoSize = true;
			this._translateLinkLabel.Image = global::SitNGoWizard.Properties.Resources.translate;
		  this._translateLinkLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._translateLinkLabel.Location = new System.Drawing.Point( 9, 166);
			this._translateLinkLabel.Name = "_translateLinkLabel";
			this._translateLinkLabel.Size = new System.Drawing.Size( 69, 13);
			this._translateLinkLabel.TabIndex = 4;
			this._translateLinkLabel.TabStop = true;
			this._translateLinkLabel.Text = "      Translate";
		  this._translateLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._translateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnTranslateLinkLabel_LinkClicked);
			// 
			// _computer3CheckBox
			// 
		  this._computer3CheckBox.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._computer3CheckBox.AutoSize = true;
			this._computer3CheckBox.Location = new System.Drawing.Point( 12, 131);
			this._computer3CheckBox.Name = "_computer3CheckBox";
			this._computer3CheckBox.Size = new System.Drawing.Size( 80, 17);
			this._computer3CheckBox.TabIndex = 3;
			this._computer3CheckBox.Text = "Computer 3";
			this._computer3CheckBox.UseVisualStyleBackColor = true;
			this._computer3CheckBox.CheckedChanged += new System.EventHandler(this.OnComputerCheckBox_CheckedChanged);
			// 
			// DeactivateLicenseForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 282, 196);
		  this.ControlBox = false;
		  this.Controls.Add( this._computer3CheckBox);
		  this.Controls.Add( this._translateLinkLabel);
		  this.Controls.Add( this._cancelButton);
		  this.Controls.Add( this._deactivateButton);
		  this.Controls.Add( this._computer2CheckBox);
		  this.Controls.Add( this._computer1CheckBox);
		  this.Controls.Add( this._messageTextBox);
		  this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		  this.Name = "DeactivateLicenseForm";
		  this.Text = "DeactivateLicenseForm";
		  this.ResumeLayout( false);
		  this.PerformLayout();

		}
		#endregion

		#region Fields

		/// <summary>
		/// Maps each license ID to the computer name shown beside it. OnEndLocalize reads it
		/// through the keys held in _licenseIDs.
		/// </summary>
		private Dictionary<string, string> _usedLicenseIDs;
		/// <summary>
		/// Holds the keys of _usedLicenseIDs in enumeration order. Positions 0 to 2 back the three
		/// checkboxes, so the map must hold at least three entries or the indexing in OnEndLocalize
		/// throws.
		/// </summary>
		private List<string> _licenseIDs;
		private bool _licenseDeactivated;

		#endregion // Fields

		#region Accessors

		public bool LicenseDeactivated
		{
			get
			{
				return _licenseDeactivated;
			}
		}

		#endregion // Accessors

        /// <summary>
        /// Constructor
        /// </summary>
		public DeactivateLicenseForm(Form parent, Dictionary<string, string> usedLicenseIDs) : base(parent, "DeactivateLicenseForm")
		{
			_usedLicenseIDs = usedLicenseIDs;
			_licenseDeactivated = false;
			InitializeComponent();

			_licenseIDs = new List<string>();
			foreach ( string id in usedLicenseIDs.Keys )
			{
				_licenseIDs.Add(id);
			}

			_translateLinkLabel.Visible = LocalizationManager.Instance.AllowTranslation(GetType().Name);

			// Stays disabled until a checkbox is ticked. After that,
			// OnComputerCheckBox_CheckedChanged keeps it in step with the three boxes.
			_deactivateButton.Enabled = false;
		}

		#region User Interface

		private void OnComputerCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_deactivateButton.Enabled = _computer1CheckBox.Checked || _computer2CheckBox.Checked || _computer3CheckBox.Checked;
		}

		private void OnTranslateLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			LocalizedStringEditor.Show(this, GetType().Name);
		}

		private void OnDeactivateButton_Click(object sender, System.EventArgs e)
		{
			string licenseID = string.Empty;
			// Checked boxes are tested in the order 1, 2, 3. If boxes 1 and 3 are both ticked, the
			// ID at index 0 is taken.
			if ( _computer1CheckBox.Checked )
			{
				licenseID = _licenseIDs[0];
			}
			else if ( _computer2CheckBox.Checked )
			{
				licenseID = _licenseIDs[1] ;
			}
			else if ( _computer3CheckBox.Checked  )
			{
				licenseID  = _licenseIDs[2];
			}
		}

		#endregion // User Interface

		#region Localized Properties

		[LocalizedString(DefaultValue="Deactivate License")]
		public string Title
		{
			get
			{
				return Text;
			}
			set
			{
				Text = value;
			}
		}

		[LocalizedString(DefaultValue="You are allowed to use the Wizard on up to 3 computers.\nYou have already activated the license on the 3 computers listed below.\nIf you activate this license, select a computer and click Deactivate.")]
		public string FirstNameLabel
		{
			get
			{
				return _messageTextBox.Text;
			}
			set
			{
				_messageTextBox.Text = value;
			}
		}

		[LocalizedString(DefaultValue="Translate", LinkTo="CommonStrings.TranslateLabel")]
		public string TranslateLabel
		{
			get
			{
        return _translateLinkLabel.Text.Substring( CommonStrings.Instance.TranslatePrefix.Length);
			}
			set
			{
				// The link area starts after the prefix and covers only the value. With a
				// 6-character prefix and a 9-character value, characters 6 to 14 are clickable,
				// and the getter strips the same prefix length back off.
				_translateLinkLabel.LinkArea = new System.Windows.Forms.LinkArea( CommonStrings.Instance.TranslatePrefix.Length, value.Length);
        _translateLinkLabel.Text = CommonStrings.Instance.TranslatePrefix + value;
			}
		}

		[LocalizedString(DefaultValue="License ID")]
		public string LicenseIDLabel { get; set; }

		[LocalizedString(DefaultValue="Deactivate")]
		public string DeactivateLabel 
		{ 
			get
			{
				return _deactivateButton.Text;
			}
			set
			{
				_deactivateButton.Text = value;
			}
		}

		[LocalizedString(DefaultValue="Cancel", LinkTo="CommonStrings.CancelLabel")]
		public string CancelLabel
		{
			get
			{
				return _cancelButton.Text;
			}
			set
			{
				_cancelButton.Text = value;
			}
		}

		#endregion // Localized Properties

		public override void OnEndLocalize()
		{
			base.OnEndLocalize();

			// Each caption reads as name (label id). A map entry "ID7" -> "Office PC" with
			// LicenseIDLabel "License ID" gives "Office PC (License ID ID7)".
			_computer1CheckBox.Text = string.Format("{0} ({1} {2})", _usedLicenseIDs[_licenseIDs[0]], LicenseIDLabel, _licenseIDs[0]);
			_computer2CheckBox.Text = string.Format("{0} ({1} {2})", _usedLicenseIDs[_licenseIDs[1]], LicenseIDLabel, _licenseIDs[1]);
			_computer3CheckBox.Text = string.Format("{0} ({1} {2})", _usedLicenseIDs[_licenseIDs[2]], LicenseIDLabel, _licenseIDs[2]);
		}
	}
}
