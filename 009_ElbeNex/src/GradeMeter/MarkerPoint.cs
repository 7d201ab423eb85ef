using System.Drawing;

namespace GradeMeter
{
    /// <summary>A drawn range marker: its values, centre and radius, kept for hover hit-testing.</summary>
    internal class MarkerPoint
    {
        internal double exploitability;
        internal double others_exploitability;
        internal double standardDeviation;
        internal Point mousePoint;
        internal float rectangleSize;

        internal MarkerPoint(double you, double my, double sd, Point centre, float radius)
        {
            exploitability = you;
            others_exploitability = my;
            standardDeviation = sd;
            mousePoint = centre;
            rectangleSize = radius;
        }

        public override bool Equals(object obj)
        {
            MarkerPoint other = obj as MarkerPoint;
            return other != null && other.mousePoint == mousePoint && other.rectangleSize == rectangleSize
                && other.exploitability == exploitability && other.others_exploitability == others_exploitability;
        }

        public override int GetHashCode() { return mousePoint.GetHashCode(); }
    }
}
