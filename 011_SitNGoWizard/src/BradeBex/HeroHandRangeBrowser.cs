/*
 * Shows a fixed hand-range mask on a read-only hand picker grid and lets the user copy a text
 * description of that range to the clipboard. The constructor builds the controls, stores the
 * description, hides the copy button when the description is null or empty, and then selects the
 * mask's hands. The copy handler later reads the stored string. Title, TranslateLabel and
 * CloseLabel carry LocalizedString attributes and forward to the form text and control labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SitNGoWizard.General;
using SitNGoWizard.Poker;
using SitNGoWizard.UI;
using SitNGoWizard.Localization;

namespace SitNGoWizard
{
    /// <summary>
    /// This class shows a read-only hand range of the hero on a hand grid and
    /// allows its description to be copied to the clipboard.
    /// </summary>
    public class HeroHandRangeBrowser : BaseForm
    {
        /// <summary>
        /// Set once in the constructor. The copy button is hidden when this is null or empty, so
        /// its click handler only runs when there is text.
        /// </summary>
        private String handRangeDescription;

        private System.ComponentModel.IContainer components;
        private HandPickerControl handPickerControl;
        private Button buttonClose;
		private LinkLabel _translateLinkLabel;
        private Button copyButton;

        /// <summary>
        /// Selects the hands of the given mask in the hand picker.
        /// </summary>
        public void SetHeroHandRangeMask(bool[,] handRangeMask)
        {
            // Update repaints the invalidated areas right away, so the new selection shows without
            // waiting for the message loop.
            handPickerControl.SelectHands(handRangeMask);
            this.Update();
        }

        /// <summary>
        /// Creates the browser for the given hand range.
        /// </summary>
        /// <param name="parent">The parent window we should be attached to</param>
        /// <param name="handRangeMask">The hands to show as selected</param>
        /// <param name="handRangeDescription">The text to copy, or empty to hide the copy button</param>
        /// <param name="center">Where the window should show up at initialization</param>
        /// <param name="parentRect">The rectangle of the parent form</param>
        public HeroHandRangeBrowser(Form parent, bool[,] handRangeMask, string handRangeDescription, Point center, Rectangle parentRect) : base(parent, "HeroHandRangeBrowser")
        {
			// Must run first, because the following steps use copyButton, handPickerControl and
			// the link label, which it creates.
			InitializeComponent();

            this.handRangeDescription = handRangeDescription;
            if (String.IsNullOrEmpty(handRangeDescription))
            {
                copyButton.Visible = false;
            }

			// The translate link is shown only when the localization manager allows translation
			// for this form's type name.
			SetHeroHandRangeMask(handRangeMask);
			
			// Hide the translate if there are no symbols, or there is only one symbol and it is englsih
			_translateLinkLabel.Visible = LocalizationManager.Instance.AllowTranslation(GetType().Name);
		}

		/// <summary>
		/// Close the window without saving (or since there is nothing to save, ... )
	  	/// </summary>
		private void buttonClose_Click(object sender, EventArgs e)
		{
			// buttonClose is also the form's CancelButton, so pressing Escape reaches this same
			// close path.
			Close();
		}

		[LocalizedString(DefaultValue = "Hero Hand Range")]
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

		[LocalizedString(DefaultValue = "Translate", LinkTo = "CommonStrings.TranslateLabel")]
		public string TranslateLabel
		{
			get
			{
				return _translateLinkLabel.Text;
			}
			set
			{
				_translateLinkLabel.Text = value;
			}
		}

		[LocalizedString(DefaultValue = "Close", LinkTo = "CommonStrings.CloseLabel")]
		public string CloseLabel
		{
			get
			{
				return buttonClose.Text;
			}
			set
			{
				buttonClose.Text = value;
			}
		}

		private void OnTranslateLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
            LocalizedStringEditor.Show(this, this.GetType().Name);
		}

        private void copyButton_Click(object sender, EventArgs e)
        {
            // Passing true keeps the text on the clipboard after the application exits.
            Clipboard.SetDataObject(handRangeDescription.ToString(), true);
        }

        #region Windows Form Designer generated code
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonClose = new System.Windows.Forms.Button();
            this._translateLinkLabel = new System.Windows.Forms.LinkLabel();
            this.copyButton = new System.Windows.Forms.Button();
            this.handPickerControl = new SitNGoWizard.HandPickerControl();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(305, 231);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // _translateLinkLabel
            // 
            this._translateLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._translateLinkLabel.AutoSize = true;
            this._translateLinkLabel.Location = new System.Drawing.Point(9, 236);
            this._translateLinkLabel.Name = "_translateLinkLabel";
            this._translateLinkLabel.Size = new System.Drawing.Size(51, 13);
            this._translateLinkLabel.TabIndex = 2;
            this._translateLinkLabel.TabStop = true;
            this._translateLinkLabel.Text = "Translate";
            this._translateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnTranslateLinkLabel_LinkClicked);
            // 
            // copyButton
            // 
            this.copyButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.copyButton.Location = new System.Drawing.Point(224, 231);
            this.copyButton.Name = "copyButton";
            this.copyButton.Size = new System.Drawing.Size(75, 23);
            this.copyButton.TabIndex = 3;
            this.copyButton.Text = "Copy";
            this.copyButton.UseVisualStyleBackColor = true;
            this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
            // 
            // handPickerControl
            // 
            this.handPickerControl.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.handPickerControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.handPickerControl.ExcludeHandRange = 1;
            this.handPickerControl.ExcludeHandRangeEnabled = true;
            this.handPickerControl.IncludeHandRange = 0;
            this.handPickerControl.IncludeHandRangeEnabled = true;
            this.handPickerControl.Location = new System.Drawing.Point(12, 12);
            this.handPickerControl.MaximumExcludeHandRange = 0;
            this.handPickerControl.MaximumIncludeHandRange = 1;
            this.handPickerControl.MinimumExcludeHandRange = 0;
            this.handPickerControl.MinimumIncludeHandRange = 1.3333333333333333D;
            this.handPickerControl.Name = "handPickerControl";
            this.handPickerControl.ReadOnly = true;
            this.handPickerControl.SelectedHand = "";
            this.handPickerControl.Size = new System.Drawing.Size(368, 213);
            this.handPickerControl.TabIndex = 0;
            // 
            // HeroHandRangeBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(392, 266);
            this.Controls.Add(this.copyButton);
            this.Controls.Add(this._translateLinkLabel);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.handPickerControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "HeroHandRangeBrowser";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Hero Hand Range";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
