/*
 * Record holding an integer FilterNo and two double values, TotalAmount and FilterName.
 */
namespace CalleDor._5
{
    class Step6Infos
    {
        internal int FilterNo;
        internal double TotalAmount;
        internal double FilterName;
    }
}
