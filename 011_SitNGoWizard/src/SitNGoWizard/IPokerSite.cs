/*
 * Supplies the default behaviour for a poker site, and a site-specific subclass overrides only the
 * members its site supports. Every virtual member here returns an empty string, null or false, or
 * does nothing, so callers must handle empty folder paths, null arrays and a null parser from
 * sites that keep these defaults. The nested SiteID class gives this type its own copy of each
 * site id constant. ToString reports the ID property.
 */
using System;


namespace SitNGoWizard
{
	/// <summary>
	/// Base class for implementations of a site-specific poker hand history parser.
	/// </summary>
	public class IPokerSite
	{
        /// <summary>The site ids, as IPokerSiteManager names them.</summary>
        public static class SiteID
        {
            /// <summary>
            /// Each constant equals the IPokerSiteManager constant of the same name, so comparing
            /// an ID against either one gives the same result.
            /// </summary>
            public const string PokerStars = IPokerSiteManager.PokerStars;
            public const string Winamax = IPokerSiteManager.Winamax;
            public const string Absolute = IPokerSiteManager.Absolute;
            public const string WPEX = IPokerSiteManager.WPEX;
            public const string Titan = IPokerSiteManager.Titan;
            public const string Pacific = IPokerSiteManager.Pacific;
            public const string PKR = IPokerSiteManager.PKR;
            public const string OnGameNetwork = IPokerSiteManager.OnGameNetwork;
            public const string Microgaming = IPokerSiteManager.Microgaming;
            public const string Merge = IPokerSiteManager.Merge;
            public const string IPNPoker = IPokerSiteManager.IPNPoker;
            public const string GiocoDigitale = IPokerSiteManager.GiocoDigitale;
            public const string Everest = IPokerSiteManager.Everest;
            public const string Entraction = IPokerSiteManager.Entraction;
            public const string Cryptologic = IPokerSiteManager.Cryptologic;
            public const string Cake = IPokerSiteManager.Cake;
            public const string Bodog = IPokerSiteManager.Bodog;
            public const string UltimateBet = IPokerSiteManager.UltimateBet;
            public const string Party = IPokerSiteManager.Party;
            public const string FullTilt = IPokerSiteManager.FullTilt;
            public const string Betfair = IPokerSiteManager.Betfair;
            public const string ConvertedHand = IPokerSiteManager.ConvertedHand;
            public const string PartyOld = IPokerSiteManager.PartyOld;
        }

        /// <summary>
        /// Empty in this base type, so a site that does not override it shows as an empty string
        /// through ToString.
        /// </summary>
        public virtual string ID
        {
            get { return string.Empty; }
        }

        public virtual string ProcessName
        {
            get { return string.Empty; }
        }

        public virtual string AppFolder
        {
            get { return string.Empty; }
        }

        public virtual string DataFolder
        {
            get { return string.Empty; }
        }

        public virtual string AppIcon
        {
            get { return string.Empty; }
        }

        public virtual string PlayerNotesFile
        {
            get { return string.Empty; }
        }

        public virtual string GetHandHistoryFolder()
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns null rather than an empty array, so callers must test for null before iterating
        /// the result.
        /// </summary>
        public virtual string[] GetHandHistoryUserIDs()
        {
            return null;
        }

        /// <summary>
        /// Null here, like the other array-returning members, whatever userID is passed.
        /// </summary>
        public virtual string[] GetHandHistoryFolders(string userID)
        {
            return null;
        }

        public virtual string[] GetHandHistoryFolderIDs(String userID)
        {
            return null;
        }

        /// <summary>
        /// Both overloads report false, so a site that keeps this default appears to have no hand
        /// histories for any user.
        /// </summary>
        public virtual Boolean HasHandHistories(String userID)
        {
            return false;
        }

        public virtual Boolean HasHandHistories()
        {
            return false;
        }

		/// <summary>
		/// Returns site/userID-specific parser
		/// </summary>
		public virtual IParser Parser
		{
            // Null unless overridden, so any parsing must first check that this site supplies a
            // parser.
            get { return null; }
		}

        /// <summary>
        /// False here, and SetPlayerNotes below ignores its input, so a caller can check this
        /// before writing notes.
        /// </summary>
        public virtual Boolean CanEditPlayerNotes
        {
            get { return false; }
        }

        public virtual string GetPlayerNotes(string playerName)
        {
            return string.Empty;
        }

        /// <summary>
        /// Does nothing in this base type, so notes passed to a site that keeps the default are not
        /// stored.
        /// </summary>
        public virtual void SetPlayerNotes(string playerName, string notes)
        {
        }

        /// <summary>
		/// Returns the site ID.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return ID;
		}
	}
}
