/*
 * Presents one key's computed results as a single spline-area chart series. X is the opponent hand
 * range and y is the hero hand range, both turned from fractions into percent. XCount is the full
 * grid size, but only points already computed count as non-empty, so a partly finished sweep plots
 * just its first points. The lists are shared by reference with the data model, so points it adds
 * later become visible here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SitNGoWizard
{
    public class HeroHandRangeSeriesDataModel : ISeriesDataModel
    {
        private string _name = string.Empty;

        private List<double> _handRanges = null;
        private List<double> _heroHandRanges = null;
        private List<string> _heroHandRangeDescriptions = null;

        public HeroHandRangeSeriesDataModel(string name, 
            List<double> handRanges, List<double> heroHandRanges, List<string> heroHandRangeDescriptions)
        {
            _name = name;
            _handRanges = handRanges;
            _heroHandRanges = heroHandRanges;
            _heroHandRangeDescriptions = heroHandRangeDescriptions;
        }

        #region ISeriesDataModel Members

        public string Name
        {
            get { return _name; }
        }

        public int XCount
        {
            // Full grid length, which may be larger than the number of computed points while
            // ComputeData is still running.
            get { return _handRanges.Count; }
        }

        public SeriesType SeriesType
        {
            get { return SeriesType.SplineArea; }
        }

        public Color SeriesColor
        {
            get { return Color.Empty; }
        }

        public bool ShowDataPoints
        {
            get { return false; }
        }

        #endregion

        #region IXYDataModel Members

        public bool IsEmpty(int xIndex)
        {
            // Points at or past the number computed so far are reported empty.
            return xIndex >= _heroHandRanges.Count;
        }

        public double GetX(int xIndex)
        {
            return 100.0 * _handRanges[xIndex];
        }

        public double GetY(int xIndex, int yIndex)
        {
            // yIndex is ignored because the series has one y value per x.
            return 100.0 * _heroHandRanges[xIndex];
        }

        #endregion

        #region IToolTipProvider Members

        public string GetToolTip(int xIndex, int yIndex)
        {
            string toolTip = string.Empty;
            // Out-of-range indices yield an empty string. This includes -1, which the
            // nearest-point overload passes when nothing has been computed.
            if (0 <= xIndex && xIndex < _heroHandRanges.Count)
            {
                toolTip = string.Format("{0}\nOpp Hand Range: {1:0}%\nHero Hand Range: {2}",
                    this.Name, GetX(xIndex), _heroHandRangeDescriptions[xIndex]);
            }
            return toolTip;
        }

        public string GetToolTip(double xValue, double[] yValues)
        {
            // Picks the computed point whose opponent hand range in percent lies nearest to
            // xValue; the min and max ends are not on the 0.05 grid.
            int xIndex = -1;
            double bestDistance = double.MaxValue;
            for (int i = 0; i < _heroHandRanges.Count && i < _handRanges.Count; i++)
            {
                double distance = Math.Abs(GetX(i) - xValue);
                // The strict comparison keeps the earlier point on a tie. For example, x values
                // 0.45, 5 and 10 with xValue 3 give distances 2.55, 2 and 7, so index 1 is chosen.
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    xIndex = i;
                }
            }
            return GetToolTip(xIndex, 0);
        }
        #endregion

    }  // End of HeroHandRangeSeriesDataModel
}
