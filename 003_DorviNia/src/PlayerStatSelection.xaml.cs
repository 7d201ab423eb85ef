/*
 * Reads the lower and upper VPIP, PFR and AF bounds and the minimum hand count from text boxes on
 * this control. Whenever a box's text fails to parse, the getter returns a default instead. Each
 * getter parses on every read, so callers always get the current text and nothing is cached. A
 * preview-input handler marks typed text as handled when Common.AreAllValidNumericChars rejects
 * it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace DorviNia 
{
	public partial class PlayerStatSelection : UserControl
	{
        public PlayerStatSelection()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Current filter for VPIP stat
        /// </summary>
        public double MinVPIP
        {
            get
            {
                Double vpipVal = 0;
                // TryParse uses the current culture, so the decimal separator follows the user's
                // regional settings. On failure the getter returns 0, which leaves the lower end
                // open.
                if (Double.TryParse(MinVPIPTextBox.Text, out vpipVal))
                    return vpipVal;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Current filter for VPIP stat
        /// </summary>
        public double MaxVPIP
        {
            get
            {
                Double vpipVal = 0;
                if (Double.TryParse(MaxVPIPTextBox.Text, out vpipVal))
                    return vpipVal;
                else
                    return 100;
            }
        }

        /// <summary>
        /// Current filter for PFR stat
        /// </summary>
        public double MinPFR
        {
			get
			{
				Double pfrVal = 0;
                if (Double.TryParse(MinPFRTextBox.Text, out pfrVal))
                    return pfrVal;
                else
                    return 0;
            }
		}

        /// <summary>
        /// Upper PFR bound. A blank box or "abc" gives 100, while "35.5" gives 35.5.
        /// </summary>
        public double MaxPFR
        {
            get
            {
                Double pfrVal = 0;
                if (Double.TryParse(MaxPFRTextBox.Text, out pfrVal))
                    return pfrVal;
                else
                    return 100;
            }
        }

        /// <summary>
        /// Current filter for AF stat
        /// </summary>
        public double MinAF
        {
			get
			{
                Double vpipVal = 0;
                if (Double.TryParse(MinAFTextBox.Text, out vpipVal))
                    return vpipVal;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Upper AF bound; an empty or unparsable box yields 100, leaving the range open.
        /// </summary>
        public double MaxAF
        {
            get
            {
                Double vpipVal = 0;
                if (Double.TryParse(MaxAFTextBox.Text, out vpipVal))
                    return vpipVal;
                else
                    return 100;
            }
        }
        /// <summary>
        /// The hand count is parsed as a whole number. So "20.5" fails to parse and falls back to
        /// 20, not 0 as the lower stat bounds do.
        /// </summary>
        public int MinHands
        {
            get
            {
                Int32 minHands = 0;
                if (Int32.TryParse(MinHandsTextBox.Text, out minHands))
                    return minHands;
                else
                    return 20;
            }
        }

        private void PreviewTextInput_NumericFilter(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true stops WPF from inserting the typed text, so rejected
            // characters never show up in the box.
            e.Handled = !Common.AreAllValidNumericChars(e.Text);
            base.OnPreviewTextInput(e);
        }
	}
}
