using System.Collections.Generic;

namespace IxreTro
{
    public partial class PartyPokerImporter
    {
        /// <summary>The old-format parser's XML read back into version 2 lines.</summary>
        public static string ProcessHandVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
            return IxreTro.Hand.ToVersion2(ProcessHand(Hand, Filename), out handLines, out handDetailSection);
        }

        /// <summary>Fast Forward tables (by name or by the marker in the text) are Party's fast-fold games.</summary>
        private static void IdentifyFastForwardHand(ref HandDetails TheHandDetail, ref string Hand)
        {
            if (!PartyFastForwardTable.Instance.IsFastForwardTable(TheHandDetail.TableName ?? "", Hand ?? "")) return;
            if (TheHandDetail.ThePokerGameType == PokerGameType.NLHoldem) TheHandDetail.ThePokerGameType = PokerGameType.RushNLHoldem;
            else if (TheHandDetail.ThePokerGameType == PokerGameType.PLHoldem) TheHandDetail.ThePokerGameType = PokerGameType.RushPLHoldem;
            else if (TheHandDetail.ThePokerGameType == PokerGameType.LIMHoldem) TheHandDetail.ThePokerGameType = PokerGameType.RushLIMHoldem;
        }

        private static string SanitizeForXml(string original)
        {
            return original.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;");
        }
    }
}
