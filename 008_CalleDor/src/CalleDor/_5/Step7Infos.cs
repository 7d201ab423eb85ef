/*
 * Record holding an integer FilterNo and four doubles: TotalAmount, FilterName, AggAmount and
 * WWSF.
 */
namespace CalleDor._5
{
    class Step7Infos
    {
        internal int FilterNo;
        internal double TotalAmount;
        internal double FilterName;
        internal double AggAmount;
        internal double WWSF;
    }
}
