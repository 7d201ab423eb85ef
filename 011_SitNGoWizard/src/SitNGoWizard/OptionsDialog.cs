/*
 * Shows an AppOptions object in a PropertyGrid so the user can edit it, with OK and Cancel buttons
 * that close the dialog with those results. The grid is bound to the same instance the caller
 * passed in, and GetAppOptions hands back that instance. The localized-string properties expose
 * the title, link text and button captions so the localization layer can replace them. A translate
 * link opens the string editor for this dialog's type name.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using SitNGoWizard.UI;
using SitNGoWizard.Localization;

namespace SitNGoWizard
{
	public class OptionsDialog : BaseForm
	{
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.PropertyGrid propertyGridOptions;
		private AppOptions m_appOptions;
		private System.Windows.Forms.LinkLabel _translateLinkLabel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run before InitializeOptions and the visibility line, because
		/// the grid and link label are only created there.
		/// </summary>
		public OptionsDialog(Form parent, AppOptions appOptions) :            base(parent, "OptionsDialog")
		{
			m_appOptions = appOptions;

			InitializeComponent();

			InitializeOptions();

			// The link is shown only when the localization manager allows translation for this
			// type name.
			_translateLinkLabel.Visible = LocalizationManager.Instance.AllowTranslation(this.GetType().Name);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Returns the instance given to the constructor, which the grid edits in place rather than
		/// as a copy.
		/// </summary>
		public AppOptions GetAppOptions()
		{
			return m_appOptions;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.propertyGridOptions = new System.Windows.Forms.PropertyGrid();
			this._translateLinkLabel = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(215, 353);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(295, 353);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// propertyGridOptions
			// 
			this.propertyGridOptions.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.propertyGridOptions.Location = new System.Drawing.Point(0, 0);
			this.propertyGridOptions.Name = "propertyGridOptions";
			this.propertyGridOptions.Size = new System.Drawing.Size(379, 345);
			this.propertyGridOptions.TabIndex = 0;
			// 
			// _translateLinkLabel
			// 
			this._translateLinkLabel.AutoSize = true;
			this._translateLinkLabel.Image = global::SitNGoWizard.Properties.Resources.translate;
			this._translateLinkLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._translateLinkLabel.Location = new System.Drawing.Point(12, 362);
			this._translateLinkLabel.Name = "_translateLinkLabel";
			this._translateLinkLabel.Size = new System.Drawing.Size(51, 13);
			this._translateLinkLabel.TabIndex = 10;
			this._translateLinkLabel.TabStop = true;
			this._translateLinkLabel.Text = "Translate";
			this._translateLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._translateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnTranslateLinkLabel_LinkClicked);
			// 
			// OptionsDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(379, 384);
			this.ControlBox = false;
			this.Controls.Add(this._translateLinkLabel);
			this.Controls.Add(this.propertyGridOptions);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionsDialog";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void InitializeOptions()
		{
			propertyGridOptions.SelectedObject = m_appOptions;
		}

		[LocalizedStringAttribute(DefaultValue="Options")]
		public string Title
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		[LocalizedString(DefaultValue="Translate", LinkTo="CommonStrings.TranslateLabel")]
		public string TranslateLabel
		{
			// Strips the shared prefix off the text. For example, with a 2-character prefix and
			// "Translate", Text has 11 characters and the getter returns the 9 after index 2.
			get { return _translateLinkLabel.Text.Substring(CommonStrings.Instance.TranslatePrefix.Length); }
			set
			{
				// Starts the link area after the prefix, so only the label part is clickable.
				_translateLinkLabel.LinkArea = new LinkArea(CommonStrings.Instance.TranslatePrefix.Length, value.Length);
				_translateLinkLabel.Text = CommonStrings.Instance.TranslatePrefix + value;
			}
		}

		[LocalizedString(DefaultValue="OK", LinkTo="CommonStrings.OKLabel")]
		public string OKLabel
		{
			get { return buttonOK.Text; }
			set { buttonOK.Text = value; }
		}

		[LocalizedString(DefaultValue="Cancel", LinkTo="CommonStrings.CancelLabel")]
		public string CancelLabel
		{
			get { return buttonCancel.Text; }
			set { buttonCancel.Text = value; }
		}

		private void OnTranslateLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Uses the same type-name key that decided whether the link is visible.
			LocalizedStringEditor.Show(this, GetType().Name);
		}
	}
}
