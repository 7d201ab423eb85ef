/*
 * Record of a MinRange and MaxRange pair, a winrate and a circle radius.
 */
namespace CalleDor._5.Step_2
{
    class IdealRangeMarker
    {
        public double MinRange;
        public double MaxRange;
        public double Winrate;
        public double CircleRadius;
    }
}
