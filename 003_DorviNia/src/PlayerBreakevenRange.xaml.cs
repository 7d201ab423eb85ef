/*
 * Shows a breakeven range text box and exposes its text as a number.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace DorviNia
{
	public partial class PlayerBreakevenRange : UserControl
	{
		///////////////////////////////////////////////////////
		public PlayerBreakevenRange()
		{
			InitializeComponent();
		}

        public double BreakevenRange
        {
            get
            {
                double breakevenRange = 0.0;

                try {
                    // This uses the current culture. Empty or non-numeric text throws, and the
                    // exception is swallowed, so 0.0 stands for both zero and invalid input.
                    breakevenRange = Convert.ToDouble(BreakevenRangeText.Text);
                }
                catch(Exception ) {
                }

                return breakevenRange;
            }
        }

    }
}
