/*
 * Shows the quiz settings in a categorized PropertyGrid bound to a QuizOptions object built from
 * the poker site manager and the application options. Each edit in the grid is passed to
 * QuizOptions.PropertyChanged and then checked with Validate, and any non-empty message appears as
 * a warning. OK saves the options through QuizOptions.Save before the dialog closes, while Cancel
 * closes without saving. The dialog size is restored from application settings on load, and its
 * location and size are written back on every close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using log4net;

using SitNGoWizard.Localization;
using SitNGoWizard.UI;


namespace SitNGoWizard
{	
	public class QuizOptionsDialog : BaseForm
	{
		/// <summary>
		/// This object is created in the constructor and shared with the PropertyGrid, so the grid
		/// edits it directly.
		/// </summary>
		private QuizOptions             m_options;

		/// <summary>
		/// Both fields start at -1 and are replaced from the saved settings in the constructor.
		/// </summary>
		private int                     m_minPlayerCount = -1;
		private int                     m_maxPlayerCount = -1;

   
		#region Property accessors

		/// <summary>
		/// Exposes the edited QuizOptions object as an Options.
		/// </summary>
		public Options QuizOptions
		{
		    get { return m_options; }
		}
	
		#endregion
	
	    private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PropertyGrid propertyGrid;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private LinkLabel _translateLinkLabel;

		public QuizOptionsDialog(Form parent, IPokerSiteManager pokerSiteManager, Options appOptions)
			: base(parent, "QuizOptionsDialog")
		{
            m_minPlayerCount    = global::SitNGoWizard.Properties.Settings.Default.QuizMinimumPlayers;
            m_maxPlayerCount    = global::SitNGoWizard.Properties.Settings.Default.QuizMaximumPlayers;

			InitializeComponent();

            // This must come after InitializeComponent, because propertyGrid does not exist until
            // that call creates it.
            m_options = new QuizOptions(pokerSiteManager, appOptions);
            this.propertyGrid.SelectedObject = m_options;
			// Categorized sorting groups the rows by each property's Category attribute.
			this.propertyGrid.PropertySort = PropertySort.Categorized;
			
			_translateLinkLabel.Visible = LocalizationManager.Instance.AllowTranslation(GetType().Name);
		}

		private void QuizOptionsDialog_Load_1(object sender, System.EventArgs e)
		{
			Point position = global::SitNGoWizard.Properties.Settings.Default.QuizOptionsDialogLocation;
			Size size = global::SitNGoWizard.Properties.Settings.Default.QuizOptionsDialogSize;

			// The saved location is only checked here, never applied, so the form still opens
			// centered on its parent. The saved size is used only when it is at least 100 by 50
			// and the location is non-negative. For example, a stored 80 by 300 fails the width
			// test, and the designer size stays.
			if (0 <= position.X && 0 <= position.Y
				&& 100 <= size.Width && 50 <= size.Height)
			{
				Size = size;
			}
		}

		private void QuizOptionsDialog_FormClosing_1(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// This runs for both OK and Cancel, so the geometry is saved even when the option
			// edits are dropped.
			global::SitNGoWizard.Properties.Settings.Default.QuizOptionsDialogLocation = new Point(Left, Top);
			global::SitNGoWizard.Properties.Settings.Default.QuizOptionsDialogSize = new Size(Width, Height);
			global::SitNGoWizard.Properties.Settings.Default.Save();
		}

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // buttonOK has DialogResult.OK, so the form closes right after this handler returns,
            // with the options already saved.
            this.m_options.Save();
        }

		private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// PropertyChanged runs before Validate, so validation sees any values updated by the
			// change. The edited value is not reverted when the message is shown.
			m_options.PropertyChanged(e);

			string message = m_options.Validate();
			if (String.Empty != message)
			{
				MessageBox.Show(message, "Invalid Quiz Settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		#region Localization

		[LocalizedString(DefaultValue="Quiz Options")]
		public string Title
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		[LocalizedString(DefaultValue="Translate", LinkTo="CommonStrings.TranslateLabel")]
		public string TranslateLabel
		{
			// The getter strips the shared prefix, returning only the part the setter appended.
			get { return _translateLinkLabel.Text.Substring(CommonStrings.Instance.TranslatePrefix.Length); }
			set
			{
				// The link area starts just after the prefix and spans the value, so only the
				// translated word is clickable. For example, with a 2-character prefix and
				// "Translate", the area is (2, 9).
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

		#endregion

		private void OnTranslateLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			LocalizedStringEditor.Show(this, GetType().Name);
		}

		private void OnHelpButtonClicked(object sender, CancelEventArgs e)
		{
			Help.ShowHelp(this, "SitNGoWizard.chm", HelpNavigator.TopicId, "1500");
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			// components is never assigned by InitializeComponent, so the null check skips it, and
			// only the base class disposes the controls.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this._translateLinkLabel = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// propertyGrid
			// 
			this.propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.propertyGrid.Location = new System.Drawing.Point(0, 0);
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.Size = new System.Drawing.Size(366, 328);
			this.propertyGrid.TabIndex = 0;
			this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(280, 334);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(200, 334);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// _translateLinkLabel
			// 
			this._translateLinkLabel.AutoSize = true;
			this._translateLinkLabel.Image = global::SitNGoWizard.Properties.Resources.translate;
			this._translateLinkLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._translateLinkLabel.Location = new System.Drawing.Point(12, 339);
			this._translateLinkLabel.Name = "_translateLinkLabel";
			this._translateLinkLabel.Size = new System.Drawing.Size(51, 13);
			this._translateLinkLabel.TabIndex = 11;
			this._translateLinkLabel.TabStop = true;
			this._translateLinkLabel.Text = "Translate";
			this._translateLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._translateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnTranslateLinkLabel_LinkClicked);
			// 
			// QuizOptionsDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(366, 369);
			this.Controls.Add(this._translateLinkLabel);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.propertyGrid);
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QuizOptionsDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Quiz Options";
			this.Load += new System.EventHandler(this.QuizOptionsDialog_Load_1);
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.OnHelpButtonClicked);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.QuizOptionsDialog_FormClosing_1);
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		#endregion
	}
}
