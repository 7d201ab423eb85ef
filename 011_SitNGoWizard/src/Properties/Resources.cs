using System.Resources;

namespace SitNGoWizard.Properties
{
    /// <summary>
    /// The program's resources: the TextParser definitions of the poker sites. A site whose definition
    /// is not shipped reads null here, and PokerSiteManager leaves that site out.
    /// </summary>
    internal partial class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new ResourceManager("SitNGoWizard.Properties.Resources", typeof(Resources).Assembly)); }
        }

        private static string Get(string name) { return ResourceManager.GetString(name); }

        internal static string PokerStarsParser { get { return Get("PokerStarsParser"); } }
        internal static string FullTiltPokerParser { get { return Get("FullTiltPokerParser"); } }
        internal static string PartyPokerParser { get { return Get("PartyPokerParser"); } }
        internal static string AbsolutePokerParser { get { return Get("AbsolutePokerParser"); } }
        internal static string BetfairParser { get { return Get("BetfairParser"); } }
        internal static string BodogParser { get { return Get("BodogParser"); } }
        internal static string CakeParser { get { return Get("CakeParser"); } }
        internal static string CryptoLogic { get { return Get("CryptoLogic"); } }
        internal static string Entraction { get { return Get("Entraction"); } }
        internal static string EverestPokerParser { get { return Get("EverestPokerParser"); } }
        internal static string GiocoDigitaleParser { get { return Get("GiocoDigitaleParser"); } }
        internal static string MicroGaming { get { return Get("MicroGaming"); } }
        internal static string OnGameNetworkParser { get { return Get("OnGameNetworkParser"); } }
        internal static string PacificPokerParser { get { return Get("PacificPokerParser"); } }
        internal static string PKR { get { return Get("PKR"); } }
        internal static string Winamax { get { return Get("Winamax"); } }
        internal static string WorldPokerExchangeParser { get { return Get("WorldPokerExchangeParser"); } }
        internal static string UltimateBetParser { get { return Get("UltimateBetParser"); } }
        internal static string ConvertedHandParser { get { return Get("ConvertedHandParser"); } }
        internal static string HEMParser { get { return Get("HEMParser"); } }
    }
}
