/*
 * Shows a Yes/No dialog asking permission to contact the license server. The Reason passed to the
 * constructor is stored and later used by OnFormLoad to choose which message and prompt strings go
 * into the two read-only text boxes. The Yes and No buttons close the dialog with DialogResult.Yes
 * or DialogResult.No, and DontAskAgain exposes the checkbox state. The string properties carry
 * LocalizedString attributes whose defaults match the constructor's values, and any of them can be
 * reassigned between construction and load.
 */
using System;
using System.Windows.Forms;
using SitNGoWizard.Localization;
using SitNGoWizard.UI;

namespace SitNGoWizard
{
  public partial class ConnectToServerConfirmationDialog : BaseForm
  {
    /// <summary>
    /// Reads the checkbox live, so it reflects whatever the user left it at; nothing in this class
    /// stores the value.
    /// </summary>
    public bool DontAskAgain
    {
      get
      {
        return checkBoxDontAskAgain.Checked;
      }
    }

    /// <summary>
    /// The Try/Must pairs differ only in their message text. Both obtain reasons share
    /// ObtainLicensePrompt, and both verify reasons share VerifyLicensePrompt.
    /// </summary>
    public enum Reason
    {
      TryToObtainLicense,
      MustObtainLicense,
      TryToVerifyLicense,
      MustVerifyLicense
    };

    /// <summary>
    /// The message properties are plain auto-properties, so they can be set before
    /// InitializeComponent. The label properties such as YesLabel write straight to controls and
    /// only work after InitializeComponent has created them.
    /// </summary>
    public ConnectToServerConfirmationDialog (Form parent, Reason reason)
      : base (parent, "ConnectToServerConfirmationDialog")
    {
      _reason = reason;

      TryToObtainLicenseMessage = "The SitNGo Wizard needs to connect to the license server to obtain a trial license. No information about you or your computer is transferred to or saved on the server. You must be connected to the internet.";
      MustObtainLicenseMessage = "The SitNGo Wizard needs to connect to the license server to obtain a trial license. No information about you or your computer is transferred to or saved on the server. You must be connected to the internet." +
                                  "The SitNGo Wizard cannot continue without a license.";
      TryToVerifyLicenseMessage = "The SitNGo Wizard needs to connect to the license server to verify your license. No information about you or your computer is transferred to or saved on the server. You must be connected to the internet.";
      MustVerifyLicenseMessage = "The SitNGo Wizard needs to connect to the license server to verify your license. No information about you or your computer is transferred to or saved on the server. You must be connected to the internet." +
                                  "The SitNGo Wizard cannot continue without a verified license.";
      ObtainLicensePrompt = "Do you want to obtain a license?";
      VerifyLicensePrompt = "Do you want to verify your license?";

      InitializeComponent ();
    }

    protected override void OnFormLoad (object sender, EventArgs e)
    {
      base.OnFormLoad (sender, e);

      // An empty obtain message falls back to the hard-coded text, but an empty verify message
      // leaves the message box as it was. An empty prompt keeps the designer's "allow … connect to
      // the server?" text in every case.
      switch (_reason)
      {
      case Reason.TryToObtainLicense:
        if (string.IsNullOrEmpty (TryToObtainLicenseMessage))
        {
          textBoxMessage.Text = "The SitNGo Wizard needs to connect to the license server to obtain a trial license. No information about you or your computer is transferred to or saved on the server. You must be connected to the internet.";
        }
        else
        {
          textBoxMessage.Text = TryToObtainLicenseMessage;
        }
        if (!String.IsNullOrEmpty (ObtainLicensePrompt))
        {
          textBoxPrompt.Text = ObtainLicensePrompt;
        }
        break;
      case Reason.MustObtainLicense:
        if (string.IsNullOrEmpty (MustObtainLicenseMessage))
        {
          textBoxMessage.Text = "The SitNGo Wizard needs to connect to the license server to obtain a trial license. No information about you or your computer is transferred to or saved on the server. You must be connected to the internet." +
                                "The SitNGo Wizard cannot continue without a license.";
        }
        else
        {
          textBoxMessage.Text = MustObtainLicenseMessage;
        }
        if (!String.IsNullOrEmpty (ObtainLicensePrompt))
        {
          textBoxPrompt.Text = ObtainLicensePrompt;
        }
        break;
      case Reason.TryToVerifyLicense:
        if (!String.IsNullOrEmpty (TryToVerifyLicenseMessage))
        {
          textBoxMessage.Text = TryToVerifyLicenseMessage;
        }
        if (!String.IsNullOrEmpty (VerifyLicensePrompt))
        {
          textBoxPrompt.Text = VerifyLicensePrompt;
        }
        break;
      case Reason.MustVerifyLicense:
        if (!String.IsNullOrEmpty (MustVerifyLicenseMessage))
        {
          textBoxMessage.Text = MustVerifyLicenseMessage;
        }
        if (!String.IsNullOrEmpty (VerifyLicensePrompt))
        {
          textBoxPrompt.Text = VerifyLicensePrompt;
        }
        break;
      }

      // Puts keyboard focus on Yes when the form opens, matching AcceptButton, so pressing Enter
      // answers Yes.
      buttonYes.Focus ();
    }

    /// <summary>
    /// Maps straight onto the form caption, which InitializeComponent sets to the same "License
    /// Management" default.
    /// </summary>
    [LocalizedStringAttribute (DefaultValue = "License Management")]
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

    /// <summary>
    /// Read only when the form loads, so a value assigned after construction replaces the one set
    /// in the constructor.
    /// </summary>
    [LocalizedStringAttribute (DefaultValue = "The SitNGo Wizard needs to connect to the license server to obtain a trial license. No information about you or your computer is transferred to or saved on the server. You must be connected to the internet.")]
    public string TryToObtainLicenseMessage
    {
      get;
      set;
    }

    [LocalizedStringAttribute (DefaultValue = "The SitNGo Wizard needs to connect to the license server to obtain a trial license. No information about you or your computer is transferred to or saved on the server. You must be connected to the internet." +
                                              "The SitNGo Wizard cannot continue without a license."
    )]
    public string MustObtainLicenseMessage
    {
      get;
      set;
    }

    [LocalizedStringAttribute (DefaultValue = "The SitNGo Wizard needs to connect to the license server to verify your license. No information about you or your computer is transferred to or saved on the server. You must be connected to the internet.")]
    public string TryToVerifyLicenseMessage
    {
      get;
      set;
    }

    [LocalizedStringAttribute (DefaultValue = "The SitNGo Wizard needs to connect to the license server to verify your license. No information about you or your computer is transferred to or saved on the server. You must be connected to the internet." +
                                              "The SitNGo Wizard cannot continue without a verified license."
    )]
    public string MustVerifyLicenseMessage
    {
      get;
      set;
    }

    [LocalizedStringAttribute (DefaultValue = "Do you want to obtain a license?")]
    public string ObtainLicensePrompt
    {
      get;
      set;
    }

    [LocalizedStringAttribute (DefaultValue = "Do you want to verify your license?")]
    public string VerifyLicensePrompt
    {
      get;
      set;
    }

    /// <summary>
    /// LinkTo names a shared common string; the getter and setter act on the button text directly.
    /// </summary>
    [LocalizedStringAttribute (DefaultValue = "Yes", LinkTo = "CommonStrings.YesLabel")]
    public string YesLabel
    {
      get
      {
        return buttonYes.Text;
      }
      set
      {
        buttonYes.Text = value;
      }
    }

    [LocalizedStringAttribute (DefaultValue = "No", LinkTo = "CommonStrings.NoLabel")]
    public string NoLabel
    {
      get
      {
        return buttonNo.Text;
      }
      set
      {
        buttonNo.Text = value;
      }
    }

    [LocalizedStringAttribute (DefaultValue = "&Don't ask me this again")]
    public string DontAskAgainLabel
    {
      get
      {
        return checkBoxDontAskAgain.Text;
      }
      set
      {
        checkBoxDontAskAgain.Text = value;
      }
    }

    /// <summary>
    /// Opens the string editor keyed by this form's type name, the same key passed to the base
    /// constructor.
    /// </summary>
    private void OnTranslateLinkLabel_LinkClicked (object sender, LinkLabelLinkClickedEventArgs e)
    {
      LocalizedStringEditor.Show (this, GetType ().Name);
    }

    /// <summary>
    /// Fixed at construction and read only when the form loads.
    /// </summary>
    private Reason _reason;
  }
}
