/*
 * Looks up the stored pre-flop value of hero's hole cards against villain's in EV_Array, and
 * returns 0 when hero is null or the lookup throws.
 */
using System.Windows.Forms;
namespace IxreTro
{
    public static partial class HandEquity
    {
        public static double PreFlopEV(string hero, string villain)
        {
            try
            {
                if (hero != null)
                {
                    var c = CommonFunctions.GetHoleCardValueInt(hero);
                    var f = CommonFunctions.GetHoleCardValueInt(villain);
                    // Card values start at 1, so each is shifted down to a zero-based index.
                    return EV_Array[c-1, f-1];
                }
            }
            catch
            {


            }

            return 0;
        }
    }
}
