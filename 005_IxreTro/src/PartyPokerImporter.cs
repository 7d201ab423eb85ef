/*
 * Supplies fixed Party Poker site details and pulls a hand's game number, reading the id attribute
 * after the XML gametype tag when present and otherwise the text following "for Game ".
 */
using System;
using System.Linq;
using System.Windows.Forms;


namespace IxreTro
{
    public partial class PartyPokerImporter
    {
        public static string SiteName { get { return "Party Poker"; } }
        public static int SiteID { get { return 0; } }
        public static string SiteShortName { get { return "PP"; } }
        public static string HandSplitText { get { return "***** Hand History||<gametype type=\"";} }
        /// <summary>
        /// Returns "\n" whatever hand is passed.
        /// </summary>
        static string GetLineBreak(string TheHand) { return "\n"; }

        public static string GetGameNumber(string Hand, string Filename)
        {
            if (Hand.Contains("<gametype type=\""))
            {
                int Start, End;
                // The search starts at the gametype tag, and the +4 steps past id=" so that for
                // id="123" the substring ends at the next quote and yields 123.
                Start = Hand.IndexOf("id=\"", Hand.IndexOf("<gametype type=\"")) + 4;
                End = Hand.IndexOf("\"", Start);
                return Hand.Substring(Start, End - Start);
            }
            else
                return CommonFunctions.GetBetween(Hand, "for Game ", "*", false);
        }
    }
}
