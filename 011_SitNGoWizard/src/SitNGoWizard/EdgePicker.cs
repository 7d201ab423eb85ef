/*
 * Lets the user pick an edge value with a track bar and a text box kept in sync, and returns the
 * result through Edge. The game's EdgeIsAmount flag chooses one of two modes. In amount mode the
 * edge is a whole amount limited to plus or minus the hero's stack. In the other mode it is a
 * fraction limited to ±0.02, shown as a percentage and stored on the track bar in ten-thousandths.
 * A shared _inTrackBarChanged flag stops updates made in code from echoing back through
 * ValueChanged.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using SitNGoWizard.Localization;
using SitNGoWizard.UI;

namespace SitNGoWizard
{
  public partial class EdgePicker : BaseForm
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="parent"></param>
    public EdgePicker (Form parent, double edge, Game game) : base (parent)
    {
      // _game must be assigned before the clamp because MinEdge and MaxEdge read its flags and
      // hero stack.
      _edge = edge;
      _game = game;

      if (MinEdge > _edge)
      {
        _edge = MinEdge;
      }
      else if (MaxEdge < _edge)
      {
        _edge = MaxEdge;
      }

      InitializeComponent ();

      this.textBoxEdge.Text = EdgeToTextValue (_edge);

      // Changing Minimum, Maximum or Value from code can raise ValueChanged, which would otherwise
      // rewrite _edge from a truncated track bar value.
      _inTrackBarChanged = true;

      this.trackBarEdge.Minimum = EdgeToTrackerValue (MinEdge);
      this.trackBarEdge.Maximum = EdgeToTrackerValue (MaxEdge);
      if ((_game.Flags & Game.GameFlags.EdgeIsAmount) == Game.GameFlags.EdgeIsAmount)
      {
        // The cast happens before the division, so a stack of 1500 gives steps of 15, 75 and 150.
        // A stack of 50 gives 0, which is raised to 1.
        this.trackBarEdge.SmallChange = (int)MaxEdge / 100;
        if (1 > this.trackBarEdge.SmallChange)
        {
          this.trackBarEdge.SmallChange = 1;
        }
        this.trackBarEdge.LargeChange = 5 * this.trackBarEdge.SmallChange;
        this.trackBarEdge.TickFrequency = 2 * this.trackBarEdge.LargeChange;
      }
      else
      {
        this.trackBarEdge.SmallChange = 1;
        this.trackBarEdge.LargeChange = 5;
        this.trackBarEdge.TickFrequency = 10;
      }
      this.trackBarEdge.Value = EdgeToTrackerValue (_edge);

      _inTrackBarChanged = false;

      // The translate link appears only when the localization manager allows it for this form's
      // type name.
      _translateLinkLabel.Visible = LocalizationManager.Instance.AllowTranslation (GetType ().Name);
    }

    /// <summary>
    /// Edge accessor
    /// </summary>
    public double Edge
    {
      get { return _edge; }
    }

    /// <summary>
    /// Minimum Edge accessor
    /// </summary>
    private double MinEdge
    {
      // The range is symmetric around zero.
      get { return -MaxEdge; }
    }

    /// <summary>
    /// Maximum Edge accessor
    /// </summary>
    private double MaxEdge
    {
      get
      {
        // 0.02 is a fraction, shown in the text box as 2.00 and stored on the track bar as 200.
        double edge = 0.02;
        if ((_game.Flags & Game.GameFlags.EdgeIsAmount) == Game.GameFlags.EdgeIsAmount)
        {
          edge = _game.Hero.Stack;
        }

        return edge;
      }
    }

    /// <summary>
    /// Edge changed event handler
    /// Update textbox edge value when trackbar changes
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void trackBarEdge_ValueChanged (object sender, EventArgs e)
    {
      // Skips updates made in code by the constructor or by textBoxEdge_Validated.
      if (_inTrackBarChanged)
      {
        return;
      }

      _inTrackBarChanged = true;

      _edge = TrackerValueToEdge(this.trackBarEdge.Value);
      this.textBoxEdge.Text = EdgeToTextValue (_edge);

      _inTrackBarChanged = false;
    }

    /// <summary>
    /// Validate textbox edge value
    /// Limit to range
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void textBoxEdge_Validating (object sender, System.ComponentModel.CancelEventArgs e)
    {
      try
      {
        // Out-of-range or unparseable text cancels validation, which keeps focus in the text box
        // until the user corrects it.
        double edge = TextValueToEdge (this.textBoxEdge.Text);
        if (MinEdge > edge || MaxEdge < edge)
        {
          e.Cancel = true;
        }
      }
      catch (Exception)
      {
        e.Cancel = true;
      }
    }

    /// <summary>
    /// Edge changed event handler
    /// Update trackbar edge value when textbox changes
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void textBoxEdge_Validated (object sender, EventArgs e)
    {
      try
      {
        // Clamps again before moving the track bar, since TrackBar.Value throws outside
        // Minimum..Maximum.
        double edge = TextValueToEdge (this.textBoxEdge.Text);

        if (MinEdge > edge)
        {
          edge = MinEdge;
        }
        else if (MaxEdge < edge)
        {
          edge = MaxEdge;
        }

        _inTrackBarChanged = true;
        this.trackBarEdge.Value = EdgeToTrackerValue (edge);
        _inTrackBarChanged = false;

        _edge = edge;
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Convert edge to tracker value
    /// </summary>
    /// <param name="edge"></param>
    /// <returns></returns>
    private int EdgeToTrackerValue (double edge)
    {
      // Fraction mode scales by 10000 and truncates toward zero: 0.015 gives 150, and 0.00015
      // gives 1.
      if ((_game.Flags & Game.GameFlags.EdgeIsAmount) == Game.GameFlags.EdgeIsAmount)
      {
        return (int)edge;
      }
      else
      {
        return (int)(10000 * edge);
      }
    }

    /// <summary>
    /// Convert tracker value to value
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private double TrackerValueToEdge (int value)
    {
      if ((_game.Flags & Game.GameFlags.EdgeIsAmount) == Game.GameFlags.EdgeIsAmount)
      {
        return value;
      }
      else
      {
        // This is the inverse of EdgeToTrackerValue, so 150 gives back 0.015.
        return 0.0001 * value;
      }
    }

    private string EdgeToTextValue (double edge)
    {
      if ((_game.Flags & Game.GameFlags.EdgeIsAmount) == Game.GameFlags.EdgeIsAmount)
      {
        // Fraction mode shows a percentage with two decimals: 0.015 becomes "1.50" in the current
        // culture.
        return String.Format (NumberFormatInfo.CurrentInfo, "{0:F0}", edge);
      }
      else
      {
        return String.Format (NumberFormatInfo.CurrentInfo, "{0:F2}", 100 * edge);
      }
    }

    private double TextValueToEdge (string value)
    {
      double edge = 0;
      // Unparseable text throws, so callers keep the previous edge.
      if (!Double.TryParse(this.textBoxEdge.Text, out edge))
      {
        throw new FormatException ();
      }
      if ((_game.Flags & Game.GameFlags.EdgeIsAmount) == Game.GameFlags.EdgeIsAmount)
      {
        return edge;
      }
      else
      {
        // The text holds a percentage, so "1.5" becomes 0.015.
        return .01 * edge;
      }
    }

    [LocalizedStringAttribute (DefaultValue = "Edge")]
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

    [LocalizedStringAttribute (DefaultValue = "Translate", LinkTo = "CommonStrings.TranslateLabel")]
    public string TranslateLabel
    {
      get
      {
        // The stored text begins with the shared prefix, which holds spacing for the image, so the
        // getter strips that many characters.
        return _translateLinkLabel.Text.Substring (CommonStrings.Instance.TranslatePrefix.Length);
      }
      set
      {
        // The link area starts after the prefix, so only the label word is clickable.
        _translateLinkLabel.LinkArea = new LinkArea (CommonStrings.Instance.TranslatePrefix.Length, value.Length);
        _translateLinkLabel.Text = CommonStrings.Instance.TranslatePrefix + value;
      }
    }

    [LocalizedStringAttribute (DefaultValue = "OK", LinkTo = "CommonStrings.OKLabel")]
    public string OKLabel
    {
      get
      {
        return buttonOK.Text;
      }
      set
      {
        buttonOK.Text = value;
      }
    }

    [LocalizedStringAttribute (DefaultValue = "Cancel", LinkTo = "CommonStrings.CancelLabel")]
    public string CancelLabel
    {
      get
      {
        return buttonCancel.Text;
      }
      set
      {
        buttonCancel.Text = value;
      }
    }

    private void _translateLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      LocalizedStringEditor.Show (this, GetType ().Name);
    }

    private double _edge;
    private Game _game;
    /// <summary>
    /// Static, so the guard is shared by every EdgePicker instance.
    /// </summary>
    private static bool _inTrackBarChanged;
  }
}
