/*
 * Builds a filter clause on stackpotratio from the control's min and max text boxes, joining up to
 * two bounds with "and".
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace DorviNia
{
    public partial class StackToPotRatio : UserControl
    {
        public StackToPotRatio()
        {
            InitializeComponent();
        }

        public string GetFilterString()
        {
            double min = 0.0;
            double max = 100.0;
            // If STPRMin fails to parse, both defaults stay; if only STPRMax fails, the parsed min
            // is kept with max 100.
            try
            {
                min = Convert.ToDouble(STPRMin.Text);
                max = Convert.ToDouble(STPRMax.Text);
            }
            catch
            {
            }

            string retVal = "";

            if (min > 0)
            {
                // Invariant culture keeps a '.' decimal point whatever the user's locale.
                retVal = "stackpotratio >= " + min.ToString(CultureInfo.InvariantCulture);
            }

            // Zero or negative bounds, and a max of exactly 10000, add nothing; defaults give
            // "stackpotratio <= 100".
            if (max > 0 && max != 10000)
            {
                if (retVal != "")
                    retVal += " and ";

                retVal += "stackpotratio <= " + max.ToString(CultureInfo.InvariantCulture);
            }

            return retVal;
        }
    }
}
