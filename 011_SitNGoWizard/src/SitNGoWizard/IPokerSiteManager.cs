/*
 * Defines a base manager for poker sites, tournament structures and hand-history parsing, whose
 * members are all virtual defaults. Every getter and query here returns null, false or an empty
 * string, and every void method does nothing, so callers get real data only from a derived class
 * that overrides them. The one working piece is the PokerSiteProcessStateChanged event, which
 * derived code raises through the protected Fire method.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using SitNGoWizard.General;
using SitNGoWizard.Poker;

namespace SitNGoWizard
{
    public class IPokerSiteManager
    {
        #region PokerSiteEvents
        public event EventHandler PokerSiteProcessStateChanged;
        /// <summary>
        /// Raises the event with this manager as sender and a fresh, empty EventArgs; the null
        /// check skips the call when no handler has subscribed, since invoking a null delegate
        /// would throw.
        /// </summary>
        protected void FirePokerSiteProcessStateChanged()
        {
            if (PokerSiteProcessStateChanged != null)
            {
                PokerSiteProcessStateChanged(this, new EventArgs());
            }
        }
        #endregion
        /// <summary>
        /// Site identifier strings; GetPokerSite and the structure methods take a siteID string,
        /// and these constants give the spellings to pass.
        /// </summary>
        public const string Absolute = "Absolute";
        public const string Betfair = "Betfair";
        public const string Bodog = "Bodog";
        public const string Cake = "Cake";
        public const string Merge = "Merge";
        public const string Cryptologic = "Cryptologic";
        public const string ConvertedHand = "ConvertedHand";
        public const string Entraction = "Entraction";
        public const string Everest = "Everest";
        public const string FullTilt = "FullTilt";
        public const string GiocoDigitale = "GiocoDigitale";
        public const string HEM = "HEM";
        public const string IPNPoker = "IPNPoker";
        public const string Microgaming = "Microgaming";
        public const string OnGameNetwork = "OnGameNetwork";
        public const string Pacific = "Pacific";
        public const string Party = "Party";
        public const string PartyOld = "PartyOld";
        public const string PKR = "PKR";
        public const string PokerStars = "PokerStars";
        /// <summary>
        /// The value is "IPoker", not the constant's name, so code matching on the stored string
        /// must use "IPoker".
        /// </summary>
        public const string Titan = "IPoker";
        public const string UltimateBet = "UltimateBet";
        public const string Winamax = "Winamax";
        public const string WPEX = "WPEX";

        #region RunningPokerSiteProcesses
        /// <summary>
        /// Returns null in the base, not an empty list, so callers that iterate the result must
        /// check for null first.
        /// </summary>
        public virtual List<string> RunningPokerSiteProcesses
        {
            get
            {
                return null;
            }
        }
        #endregion

        #region PokerSites
        /// <summary>
        /// Returns null for every siteID, known or not.
        /// </summary>
        virtual public IPokerSite GetPokerSite(string siteID)
        {
            return null;
        }
        virtual public IPokerSite[] PokerSites
        {
            get
            {
                return null;
            }
        }
        virtual public string[] PokerSiteIDs
        {
            get
            {
                return null;
            }
        }
        virtual public List<IParser> Parsers
        {
            get { return null; }
        }
        /// <summary>
        /// Returns null whatever options are passed.
        /// </summary>
        virtual public List<string> GetFilteredPokerSiteIDs(Options options)
        {
            return null;
        }
        #endregion
        #region TournamentStructures
        virtual public void SetDefaultTournamentStructureID(string siteID, string structureID) { }
        virtual public void AddTournamentStructure(TournamentStructure structure) { }
        /// <summary>
        /// Reports false in the base, so no structure is ever reported as deleted.
        /// </summary>
        virtual public bool DeleteTournamentStructure(string siteID, string structureID)
        {
            return false;
        }
        /// <summary>
        /// Returns null regardless of siteID and options.
        /// </summary>
        virtual public TournamentStructure GetDefaultTournamentStructure(string siteID, Options options)
        {
            return null;
        }
        virtual public Dictionary<string, List<TournamentStructure>> TournamentStructures
        {
            get { return null; }
        }
        virtual public List<TournamentStructure> GetTournamentStructures(string siteID)
        {
            return null;
        }
        virtual public TournamentStructure GetTournamentStructure(string siteID, string structureID)
        {
            return null;
        }
        virtual public TournamentStructure[] UserDefinedTournamentStructures
        {
            get { return null; }
        }
        virtual public void ClearUserDefinedTournamentStructures() { }
        /// <summary>
        /// Both load and save report false, meaning nothing was read or written.
        /// </summary>
        virtual public bool LoadUserDefinedTournamentStructures()
        {
            return false;
        }
        virtual public bool SaveUserDefinedTournamentStructures() { return false; }
        /// <summary>
        /// Returns null rather than an open reader, so callers must not read from or dispose the
        /// result unchecked.
        /// </summary>
        virtual public StreamReader OpenFile(string file)
        {
            return null;
        }
        virtual public Hashtable ParseTournamentDescriptionsFromFile(string file)
        {
            return null;
        }
        #endregion

        #region Parsing
        /// <summary>
        /// The throwException flag has no effect here; the base returns null instead of throwing.
        /// </summary>
        virtual public ArrayList ParseHandHistoryFile(string tournamentID, Options options, string file, Boolean throwException)
        {
            return null;
        }
        /// <summary>
        /// This overload and the next one both return null; they differ only in whether a
        /// tournament ID and file name are supplied.
        /// </summary>
        virtual public Dictionary<string, Tournament> ParseHandHistoryText(Options options, string text, Boolean throwException)
        {
            return null;
        }
        virtual public ArrayList ParseHandHistoryText(string tournamentID, Options options, string file, string text, Boolean throwException)
        {
            return null;
        }

        /// <summary>
        /// Unlike the other members this returns an empty string, not null, for any input.
        /// </summary>
        virtual public string HEMPokerSiteIDToSNGWIZPokerSiteID(string hemSiteName)
        {
            return "";
        }


        #endregion
    }
}
