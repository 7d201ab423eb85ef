/*
 * Builds one site handler per supported poker site, each paired with a parser, and keeps them in a
 * fixed order that later decides which parser is tried first. Tournament structures live in static
 * dictionaries keyed by site ID, so every manager instance shares them; user-defined ones are
 * loaded from an XML file when the constructor ends and can be saved back. Hand history and
 * tournament description text is handed to the parsers in turn until one yields results. Running
 * site processes are tracked by a Windows Forms timer whose ticks and readers share one mutex, and
 * a change fires a state-changed event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using log4net;
using System.Threading;
using System.Management;

namespace SitNGoWizard {
    /// <summary>
    /// Concrete manager behind IPokerSiteManager. The structure-related members read
    /// s_tournamentStructures directly in several places, so they rely on the TournamentStructures
    /// getter (or AddTournamentStructure, which goes through it) having created the dictionary
    /// first.
    /// </summary>
    public class PokerSiteManager : IPokerSiteManager {
        private static readonly ILog log = LogManager.GetLogger(typeof(PokerSiteManager));
        #region IPokerSiteManager Members
        /// <summary>
        /// The same file name is looked for under two base folders; see the two path properties
        /// further down.
        /// </summary>
        private const string USER_DEFINED_STRUCTURE_FILE_NAME = "UserDefinedTournamentStructures.xml";
        /// <summary>
        /// Site ID to its list of structures, shared by all instances and null until the
        /// TournamentStructures getter first runs. List order matters: GetTournamentStructure falls
        /// back to index 0 when no ID matches.
        /// </summary>
        private static Dictionary<string, List<TournamentStructure>> s_tournamentStructures;
        /// <summary>
        /// Fallback default structure ID per site, filled by SetDefaultTournamentStructureID. It is
        /// used only when the options give no usable ID for that site.
        /// </summary>
        private static Dictionary<string, string> s_defaultTournamentStructureIDs = new Dictionary<string, string>();
        /// <summary>
        /// Sites in construction order. GetPokerSite returns the first substring match from this
        /// order, and Parsers lists parsers in it, so it also sets the starting parser order.
        /// </summary>
        IPokerSite[] m_pokerSites = null;
        /// <summary>
        /// Each site is built inside its own try, so a parser that fails to build from its resource
        /// drops only that site. The failure is logged as a warning and the others still load.
        /// </summary>
        public PokerSiteManager(Options options) {
            List<IPokerSite> pokerSites = new List<IPokerSite>();

            try {
                // Some sites get a TextParser built from an embedded resource string, and others
                // get a dedicated parser class. Every parser receives this manager and the
                // options.
                pokerSites.Add(new PokerStarsSite(new TextParser(Properties.Resources.PokerStarsParser, this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.PokerStars, e.Message);
            }

            try {
                pokerSites.Add(new FullTiltPokerSite(new TextParser(Properties.Resources.FullTiltPokerParser, this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.PokerStars, e.Message);
            }

            try {
                pokerSites.Add(new PartyPokerSite(new TextParser(Properties.Resources.PartyPokerParser, this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.PokerStars, e.Message);
            }

            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.Absolute, new TextParser(Properties.Resources.AbsolutePokerParser, this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.PokerStars, e.Message);
            }
            
            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.Betfair, new TextParser(Properties.Resources.BetfairParser, this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.PokerStars, e.Message);
            }
            
            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.Bodog, new TextParser(Properties.Resources.BodogParser, this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.Bodog, e.Message);
            }
            
            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.Cake, new TextParser(Properties.Resources.CakeParser, this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.PokerStars, e.Message);
            }

            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.Merge, new MergePokerParser(this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.PokerStars, e.Message);
            }

            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.Cryptologic, new TextParser(Properties.Resources.CryptoLogic, this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.PokerStars, e.Message);
            }
            
            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.Entraction, new TextParser(Properties.Resources.Entraction, this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.PokerStars, e.Message);
            }
            
            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.Everest, new TextParser(Properties.Resources.EverestPokerParser, this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.PokerStars, e.Message);
            }

            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.GiocoDigitale, new TextParser(Properties.Resources.GiocoDigitaleParser, this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.GiocoDigitale, e.Message);
            }
            
            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.IPNPoker, new TitanPokerParser(this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.PokerStars, e.Message);
            }

            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.Microgaming, new TextParser(Properties.Resources.MicroGaming, this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.PokerStars, e.Message);
            }

            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.OnGameNetwork, new TextParser(Properties.Resources.OnGameNetworkParser, this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.PokerStars, e.Message);
            }

            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.Pacific, new TextParser(Properties.Resources.PacificPokerParser, this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.PokerStars, e.Message);
            }

            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.PKR, new TextParser(Properties.Resources.PKR, this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.PokerStars, e.Message);
            }

            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.Titan, new TitanPokerParser(this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.PokerStars, e.Message);
            }
            
            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.UltimateBet, new UltimateBetTextParser(this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.PokerStars, e.Message);
            }

            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.Winamax, new TextParser(Properties.Resources.Winamax, this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.Winamax, e.Message);
            }

            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.WPEX, new TextParser(Properties.Resources.WorldPokerExchangeParser, this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.WPEX, e.Message);
            }

            try {
                // This entry uses a literal ID string rather than a SiteID constant.
                // IsPokerSiteVisible has no case for it, so it always counts as visible.
                pokerSites.Add(new PokerSite("SitNGoWizard", new SitNGoWizardParser(this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.PokerStars, e.Message);
            }

            try {
                pokerSites.Add(new PokerSite(IPokerSite.SiteID.ConvertedHand, new ConvertedHandTextParser(this, options), options));
            } catch (Exception e) {
                log.WarnFormat("{0}: {1}", IPokerSite.SiteID.ConvertedHand, e.Message);
            }

            // The array is fixed from here on. User-defined structures are then merged into the
            // shared dictionary, replacing any with the same site and ID.
            m_pokerSites = pokerSites.ToArray();
            LoadUserDefinedTournamentStructures();
        }

        /// <summary>
        /// Case-insensitive substring match: returns the first site whose ID occurs anywhere in the
        /// given text. For example, a siteID of "xyz network" matches a site whose ID is "XYZ".
        /// Returns null when nothing matches; siteID itself must not be null.
        /// </summary>
        public override IPokerSite GetPokerSite(string siteID) {
            string s = siteID.ToLower();
            foreach (IPokerSite pokerSite in m_pokerSites)
                if (s.Contains(pokerSite.ID.ToLower()))
                    return pokerSite;

            return null;
        }

        /// <summary>
        /// Hands out the internal array itself, not a copy.
        /// </summary>
        public override IPokerSite[] PokerSites {
            get { return m_pokerSites; }
        }


        /// <summary>
        /// IDs come from the structure dictionary's keys, not from m_pokerSites, so only sites that
        /// have a structure list are included. Array.Sort on strings uses the current culture's
        /// comparison.
        /// </summary>
        public override string[] PokerSiteIDs {
            get {
                string[] siteIDs = new string[s_tournamentStructures.Keys.Count];
                IEnumerator keys = s_tournamentStructures.Keys.GetEnumerator();
                int count = 0;
                while (keys.MoveNext()) {
                    siteIDs[count] = (string)keys.Current;
                    count++;
                }
                Array.Sort(siteIDs);
                return siteIDs;
            }
        }

        /// <summary>
        /// Maps an external site name to an internal SiteID by case-insensitive substring tests,
        /// checked top to bottom with the first hit winning. For example, "My Stars Room"
        /// lowercases to contain "stars" and returns the constant in that branch unless an earlier
        /// test (such as "party") also matches.
        /// </summary>
        public override string HEMPokerSiteIDToSNGWIZPokerSiteID(string hemSiteName) {
            hemSiteName = hemSiteName.ToLower();
            if (hemSiteName.Contains("party")) {
                return IPokerSite.SiteID.Party;
            } else if (hemSiteName.Contains("tilt")) {
                return IPokerSite.SiteID.FullTilt;
            } else if (hemSiteName.Contains("stars")) {
                return IPokerSite.SiteID.PokerStars;
            } else if (hemSiteName.Contains("prima")) {
                return IPokerSite.SiteID.Microgaming;
            } else if (hemSiteName.Contains("ipoker")) {
                return IPokerSite.SiteID.Titan;
            } else if (hemSiteName.Contains("absolute")) {
                return IPokerSite.SiteID.Absolute;
            } else if (hemSiteName.Contains("crypto")) {
                return IPokerSite.SiteID.Cryptologic;
            } else if (hemSiteName.Contains("bodog")) {
                return IPokerSite.SiteID.Bodog;
            } else if (hemSiteName.Contains("ultimate")) {
                return IPokerSite.SiteID.Absolute;
            } else if (hemSiteName.Contains("on game")) {
                return IPokerSite.SiteID.OnGameNetwork;
            } else if (hemSiteName.Contains("everest")) {
                return IPokerSite.SiteID.Everest;
            } else if (hemSiteName.Contains("pacific")) {
                return IPokerSite.SiteID.Pacific;
            } else if (hemSiteName.Contains("betfair")) {
                return IPokerSite.SiteID.Betfair;
            } else if (hemSiteName.Contains("entraction")) {
                return IPokerSite.SiteID.Entraction;
            } else if (hemSiteName.Contains("cake")) {
                return IPokerSite.SiteID.Cake;
            } else if (hemSiteName.Contains("boss")) {
                return IPokerSite.SiteID.IPNPoker;
            } else if (hemSiteName.Contains("merge")) {
                return IPokerSite.SiteID.Merge;
            } else if (hemSiteName.Contains("pkr")) {
                return IPokerSite.SiteID.PKR;
            } else if (hemSiteName.Contains("winamax")) {
                return IPokerSite.SiteID.Winamax;
            }

            // No pattern matched; callers get an empty string rather than null.
            return "";
        }   

        /// <summary>
        /// A new list is built on each access in m_pokerSites order. Callers may reorder it freely
        /// without touching the site array, and it holds one entry per site, including any null
        /// parser.
        /// </summary>
        public override List<IParser> Parsers {
            get {
                List<IParser> parsers = new List<IParser>();
                foreach (IPokerSite pokerSite in m_pokerSites) {
                    parsers.Add(pokerSite.Parser);
                }
                return parsers;
            }
        }

        /// <summary>
        /// Translates a site ID into its show-option key. Each of those option values must unbox to
        /// bool, or the cast throws. IDs with no case return true, so they are never hidden.
        /// </summary>
        private bool IsPokerSiteVisible(string siteID, Options options) {
            switch (siteID) {
                case IPokerSite.SiteID.Absolute:
                    return (bool)options["showPokerSiteAbsolute"];
                case IPokerSite.SiteID.Betfair:
                    return (bool)options["showPokerSiteBetfair"];
                case IPokerSite.SiteID.Bodog:
                    return (bool)options["showPokerSiteBodog"];
                case IPokerSite.SiteID.Cake:
                    return (bool)options["showPokerSiteCake"];
                case IPokerSite.SiteID.Merge:
                    return (bool)options["showPokerSiteMerge"];
                case IPokerSite.SiteID.Cryptologic:
                    return (bool)options["showPokerSiteCryptoLogic"];
                case IPokerSite.SiteID.Entraction:
                    return (bool)options["showPokerSiteEntraction"];
                case IPokerSite.SiteID.Everest:
                    return (bool)options["showPokerSiteEverest"];
                case IPokerSite.SiteID.FullTilt:
                    return (bool)options["showPokerSiteFullTilt"];
                case IPokerSite.SiteID.GiocoDigitale:
                    return (bool)options["showPokerSiteGiocoDigitale"];
                case IPokerSite.SiteID.IPNPoker:
                    return (bool)options["showPokerSiteIPNPoker"];
                case IPokerSite.SiteID.Microgaming:
                    return (bool)options["showPokerSiteMicroGaming"];
                case IPokerSite.SiteID.OnGameNetwork:
                    return (bool)options["showPokerSiteOnGameNetwork"];
                case IPokerSite.SiteID.Pacific:
                    return (bool)options["showPokerSitePacific"];
                case IPokerSite.SiteID.Party:
                    return (bool)options["showPokerSiteParty"];
                case IPokerSite.SiteID.PartyOld:
                    return (bool)options["showPokerSitePartyOld"];
                case IPokerSite.SiteID.PKR:
                    return (bool)options["showPokerSitePKR"];
                case IPokerSite.SiteID.PokerStars:
                    return (bool)options["showPokerSitePokerStars"];
                case IPokerSite.SiteID.Titan:
                    return (bool)options["showPokerSiteTitan"];
                case IPokerSite.SiteID.UltimateBet:
                    return (bool)options["showPokerSiteUltimateBet"];
                case IPokerSite.SiteID.Winamax:
                    return (bool)options["showPokerSiteWinamax"];
                case IPokerSite.SiteID.WPEX:
                    return (bool)options["showPokerSiteWorldPokerExchange"];
                default:
                    return true;
            }
        }

        /// <summary>
        /// Keeps the sorted order of PokerSiteIDs and drops the IDs whose show option is false.
        /// </summary>
        public override List<string> GetFilteredPokerSiteIDs(Options options) {
            List<string> list = new List<string>();
            foreach (string id in PokerSiteIDs) {
                if (IsPokerSiteVisible(id, options))
                    list.Add(id);
            }
            return list;
        }

        /// <summary>
        /// Reads the site's default structure ID from its option key. Sites without a case start
        /// with an empty string. The options value is cast to string, so it must be a string or
        /// null.
        /// </summary>
        private string GetDefaultTournamentStructureID(string siteID, Options options) {
            log.DebugFormat("siteID={0}", siteID);
            string structureID = string.Empty;
            switch (siteID) {
                case IPokerSite.SiteID.Absolute:
                    structureID = (string)options["defaultTournamentStructureAbsolute"];
                    break;
                case IPokerSite.SiteID.Cake:
                    structureID = (string)options["defaultTournamentStructureCake"];
                    break;
                case IPokerSite.SiteID.Merge:
                    structureID = (string)options["defaultTournamentStructureMerge"];
                    break;
                case IPokerSite.SiteID.Cryptologic:
                    structureID = (string)options["defaultTournamentStructureCryptoLogic"];
                    break;
                case IPokerSite.SiteID.Entraction:
                    structureID = (string)options["defaultTournamentStructureEntraction"];
                    break;
                case IPokerSite.SiteID.Everest:
                    structureID = (string)options["defaultTournamentStructureEverest"];
                    break;
                case IPokerSite.SiteID.FullTilt:
                    structureID = (string)options["defaultTournamentStructureFullTilt"];
                    break;
                case IPokerSite.SiteID.GiocoDigitale:
                    structureID = (string)options["defaultTournamentStructureGiocoDigitale"];
                    break;
                case IPokerSite.SiteID.IPNPoker:
                    structureID = (string)options["defaultTournamentStructureIPNPoker"];
                    break;
                case IPokerSite.SiteID.Microgaming:
                    structureID = (string)options["defaultTournamentStructureMicroGaming"];
                    break;
                case IPokerSite.SiteID.OnGameNetwork:
                    structureID = (string)options["defaultTournamentStructureOnGameNetwork"];
                    break;
                case IPokerSite.SiteID.Pacific:
                    structureID = (string)options["defaultTournamentStructurePacific"];
                    break;
                case IPokerSite.SiteID.Party:
                    structureID = (string)options["defaultTournamentStructureParty"];
                    break;
                case IPokerSite.SiteID.PKR:
                    structureID = (string)options["defaultTournamentStructurePKR"];
                    break;
                case IPokerSite.SiteID.PokerStars:
                    structureID = (string)options["defaultTournamentStructurePokerStars"];
                    break;
                case IPokerSite.SiteID.Titan:
                    structureID = (string)options["defaultTournamentStructureTitan"];
                    break;
                case IPokerSite.SiteID.UltimateBet:
                    structureID = (string)options["defaultTournamentStructureUltimateBet"];
                    break;
                case IPokerSite.SiteID.Winamax:
                    structureID = (string)options["defaultTournamentStructureWinamax"];
                    break;
                case IPokerSite.SiteID.WPEX:
                    structureID = (string)options["defaultTournamentStructureWorldPokerExchange"];
                    break;
            }
            log.DebugFormat("structureID={0}", structureID);
            // GetTournamentStructure returns null only when the site has no structures at all,
            // because otherwise it falls back to the first one. So an unknown non-empty ID is kept
            // for sites that do have structures, and GetDefaultTournamentStructure later resolves
            // it to the first entry. The static fallback replaces the ID only when the option is
            // empty or the site has no structures; with no fallback entry, the original value is
            // returned.
            if (string.Empty == structureID ||
                GetTournamentStructure(siteID, structureID) == null) {
                if (s_defaultTournamentStructureIDs.ContainsKey(siteID)) {
                    structureID = s_defaultTournamentStructureIDs[siteID];
                }
            }
            log.DebugFormat("returns {0}", structureID);
            return structureID;
        }

        /// <summary>
        /// Overwrites any earlier fallback for the site; the ID is not checked against existing
        /// structures.
        /// </summary>
        public override void SetDefaultTournamentStructureID(string siteID, string structureID) {
            s_defaultTournamentStructureIDs[siteID] = structureID;
        }

        /// <summary>
        /// Replaces by appending. If a structure with the same site and ID exists, it is removed
        /// and the new one goes to the end of the list. The existence check can also be non-null
        /// through the first-entry fallback, but the delete only removes an exact ID match, so
        /// nothing else is lost.
        /// </summary>
        public override void AddTournamentStructure(TournamentStructure structure) {
            if (GetTournamentStructure(structure.SiteID, structure.ID) != null) {
                DeleteTournamentStructure(structure.SiteID, structure.ID);
            }

            // The first structure for a site creates that site's list and registers it in the
            // shared dictionary.
            List<TournamentStructure> structures = GetTournamentStructures(structure.SiteID);
            if (structures == null) {
                structures = new List<TournamentStructure>();
                s_tournamentStructures[structure.SiteID] = structures;
            }
            structures.Add(structure);
        }

        /// <summary>
        /// Removes only the first structure whose ID matches exactly (ordinal string equality).
        /// Returns false if the site has no entry or no structure matches.
        /// </summary>
        public override bool DeleteTournamentStructure(string siteID, string structureID) {
            if (!s_tournamentStructures.ContainsKey(siteID)) {
                return false;
            }
            List<TournamentStructure> structures = s_tournamentStructures[siteID];
            for (int i = 0; i < structures.Count; i++) {
                TournamentStructure tournamentStructure = structures[i];
                if (tournamentStructure.ID == structureID) {
                    structures.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Resolves the ID through options and the static fallback, then looks it up. The lookup's
        /// first-entry fallback means this returns null only when the site has no structures.
        /// </summary>
        public override TournamentStructure GetDefaultTournamentStructure(string siteID, Options options) {
            return GetTournamentStructure(siteID, GetDefaultTournamentStructureID(siteID, options));
        }

        /// <summary>
        /// Lazily creates the shared dictionary, and is the only place that does so.
        /// </summary>
        public override Dictionary<string, List<TournamentStructure>> TournamentStructures {
            get {
                if (s_tournamentStructures == null) {
                    s_tournamentStructures = new Dictionary<string, List<TournamentStructure>>();
                }
                return s_tournamentStructures;
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when the site has no entry; callers must check for it.
        /// </summary>
        public override List<TournamentStructure> GetTournamentStructures(string siteID) {
            List<TournamentStructure> structures = null;
            TournamentStructures.TryGetValue(siteID, out structures);
            return structures;
        }

        /// <summary>
        /// Exact ID match first. For structures [A, B] and a requested "C", the loop finds nothing
        /// and the fallback returns A. Null comes back only for a site with no list or an empty
        /// list.
        /// </summary>
        public override TournamentStructure GetTournamentStructure(string siteID, string structureID) {
            TournamentStructure structure = null;
            List<TournamentStructure> tournamentStructures = GetTournamentStructures(siteID);
            if (tournamentStructures != null) {
                foreach (TournamentStructure tournamentStructure in tournamentStructures) {
                    if (tournamentStructure.ID == structureID) {
                        structure = tournamentStructure;
                        break;
                    }
                }
                // exact match failed so grab the first structure
                if (structure == null && 0 < tournamentStructures.Count) {
                    structure = tournamentStructures[0];
                }
            }
            return structure;
        }

        /// <summary>
        /// Gathers the user-defined structures of every site into one array. Array.Sort uses
        /// TournamentStructure's own comparison, which it must provide or the sort throws.
        /// </summary>
        public override TournamentStructure[] UserDefinedTournamentStructures {
            get {
                List<TournamentStructure> results = new List<TournamentStructure>();
                IEnumerator keys = s_tournamentStructures.Keys.GetEnumerator();
                while (keys.MoveNext()) {
                    string tournKey = (string)keys.Current;
                    List<TournamentStructure> structures = s_tournamentStructures[tournKey];
                    foreach (TournamentStructure structure in structures) {
                        if (structure.UserDefined) {
                            results.Add(structure);
                        }
                    }
                }
                TournamentStructure[] structuresArray = results.ToArray();
                Array.Sort(structuresArray);
                return structuresArray;
            }
        }

        /// <summary>
        /// Deleting from a list inside a foreach over it would break that enumerator, so each pass
        /// stops after one delete and rescans until a pass finds none. Only the inner lists change,
        /// so the key enumerator stays valid. Deletion goes through structure.SiteID, which must
        /// equal the key the structure is stored under.
        /// </summary>
        public override void ClearUserDefinedTournamentStructures() {
            IEnumerator keys = s_tournamentStructures.Keys.GetEnumerator();
            while (keys.MoveNext()) {
                string siteKey = (string)keys.Current;
                List<TournamentStructure> structures = s_tournamentStructures[siteKey];
                bool found = true;
                while (found) {
                    found = false;
                    foreach (TournamentStructure structure in structures) {
                        if (structure.UserDefined) {
                            DeleteTournamentStructure(structure.SiteID, structure.ID);
                            found = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Location under the application path; Load reads it when the data-folder file is absent.
        /// </summary>
        private string UserDefinedStructuresFilePathOld {
            get { return Util.GetAppPath() + USER_DEFINED_STRUCTURE_FILE_NAME; }
        }

        /// <summary>
        /// Location under the data folder; Save always writes here.
        /// </summary>
        private string UserDefinedStructuresFilePath {
            get { return Util.GetDataFolder() + USER_DEFINED_STRUCTURE_FILE_NAME; }
        }

        /// <summary>
        /// Expects root &gt; sites container as the root's first child &gt; site elements, each
        /// with a structures container as its first child &gt; structure elements. Each structure
        /// is marked user-defined and added with replace semantics. Every child at those levels is
        /// cast to XmlElement, so any other node type ends the load with false, and structures
        /// added before the failure stay in memory.
        /// </summary>
        public override bool LoadUserDefinedTournamentStructures() {
            string filePath = UserDefinedStructuresFilePath;
            // look in the data folder first
            // if not there then look in the application path next
            if (!File.Exists(filePath)) {
                filePath = UserDefinedStructuresFilePathOld;
                if (!File.Exists(filePath)) {
                    return false;
                }
            }
            bool bOK = true;
            try {
                XmlDocument doc = new XmlDocument();
                // With no resolver, the document does not fetch external resources such as DTDs
                // while loading.
                doc.XmlResolver = null;
                doc.Load(filePath);
                XmlElement docElem = (XmlElement)doc.DocumentElement.FirstChild;
                foreach (XmlElement siteElem in docElem) {
                    XmlElement structuresElem = (XmlElement)siteElem.FirstChild;
                    foreach (XmlElement structureElem in structuresElem) {
                        TournamentStructure structure = new TournamentStructure(structureElem);
                        structure.UserDefined = true;
                        log.Debug(structure.ToString());
                        AddTournamentStructure(structure);
                    }
                }
            } catch (Exception) {
                bOK = false;
            }
            return bOK;
        }

        /// <summary>
        /// Writes the layout Load expects: SitNGoWizard root &gt; Sites &gt; Site with an id
        /// attribute &gt; Structures &gt; one element per structure. Only sites in PokerSites are
        /// written, and only their user-defined structures. Because the target is always the
        /// data-folder path, a file read from the application path moves there on the next save.
        /// Any exception is logged and gives false.
        /// </summary>
        public override bool SaveUserDefinedTournamentStructures() {
            bool bOK = true;
            try {
                XmlDocument document = new XmlDocument();
                document.LoadXml(string.Format("<?xml version='1.0' ?><SitNGoWizard/>"));
                XmlElement sitesElement = document.CreateElement(Elem.Sites.ToString());

                foreach (IPokerSite pokerSite in PokerSites) {
                    XmlElement siteElement = document.CreateElement(Elem.Site.ToString());
                    siteElement.SetAttribute(Attr.id.ToString(), pokerSite.ID);
                    List<TournamentStructure> structures = GetTournamentStructures(pokerSite.ID);
                    if (structures != null) {
                        XmlElement structuresElement = document.CreateElement(Elem.Structures.ToString());
                        foreach (TournamentStructure tournamentStructure in structures) {
                            if (tournamentStructure.UserDefined) {
                                structuresElement.AppendChild(tournamentStructure.ToElement(document));
                            }
                        }
                        // Sites with no user-defined structures are left out entirely, so the file
                        // never holds empty Site elements.
                        if (0 < structuresElement.ChildNodes.Count) {
                            siteElement.AppendChild(structuresElement);
                            sitesElement.AppendChild(siteElement);
                        }
                    }
                }
                // add sites to root element
                document.DocumentElement.AppendChild(sitesElement);

                // save document
                document.Save(UserDefinedStructuresFilePath);
            } catch (Exception e) {
                log.Warn(e.Message);
                bOK = false;
            }
            return bOK;
        }

        /// <summary>
        /// Returns a reader on the file, or on a copy when direct opening throws. The copy
        /// overwrites a single fixed file name in the data folder. Returns null if both attempts
        /// fail, and the caller owns disposing the reader.
        /// </summary>
        public override StreamReader OpenFile(string file) {
            StreamReader sr = null;
            try {
                sr = new StreamReader(file);
            } catch (Exception) { // the file can't be opened directly, so make a copy.
                try {
                    string copyFile = string.Format("{0}SitNGoTempHandHistory.txt", Util.GetDataFolder());
                    System.IO.File.Copy(file, copyFile, true);
                    sr = new StreamReader(copyFile);
                } catch (Exception e2) {
                    log.Warn(e2.Message);
                }
           }
            return sr;
        }

        /// <summary>
        /// Reads the whole file and returns null if it cannot be read or is empty. Parsers are
        /// tried in order, and the first that returns a non-empty table wins. If none does, the
        /// result is whatever the last non-throwing parser returned, possibly null or an empty
        /// table.
        /// </summary>
        public override Hashtable ParseTournamentDescriptionsFromFile(string file) {
            string text = string.Empty;
            try {
                text = File.ReadAllText(file);
            } catch (Exception e) {
                log.WarnFormat("Exception in file {0}", file);
                log.Warn(e.Message);
                log.Warn(e.StackTrace);
            }
            if (string.IsNullOrEmpty(text)) {
                return null;
            }
            Hashtable tournamentDescriptions = null;
            FileInfo fileInfo = new FileInfo(file);
            List<IParser> parsers = Parsers;
            foreach (IParser parser in parsers) {
                try {
                    tournamentDescriptions = parser.ParseDescriptions(text);
                    if (null != tournamentDescriptions && 0 < tournamentDescriptions.Count) {
                        // The list changes while it is being enumerated, which is allowed here
                        // only because the break right after means the enumerator is never
                        // advanced again. The reordering affects only this local list from
                        // Parsers.
                        if (parser != parsers[0]) {
                            parsers.Remove(parser);
                            parsers.Insert(0, parser);
                        }
                        break;
                    }
                } catch (Exception e) {
                    log.Warn(e.Message);
                }
            }
            return tournamentDescriptions;
        }

        /// <summary>
        /// Reads the whole file and returns null if it is unreadable or empty. Otherwise it
        /// delegates, passing the file name so validation and log messages can name it.
        /// </summary>
        public override ArrayList ParseHandHistoryFile(string tournamentID, Options options, string file, bool throwException) {
            Exception exception = null;
            string text = string.Empty;
            try {
                text = File.ReadAllText(file);
            } catch (Exception e) {
                log.WarnFormat("Exception in file {0}", file);
                log.WarnFormat("    tournament id={0}", tournamentID);
                log.Warn(e.Message);
                log.Warn(e.StackTrace);
                if (throwException && null == exception) {
                    exception = e;
                }
            }
            if (string.IsNullOrEmpty(text)) {
                return null;
            }
            return ParseHandHistoryText(tournamentID, options, file, text, throwException);
        }

        /// <summary>
        /// Parses with no tournament filter, then groups the games into Tournament objects keyed by
        /// each game's TournamentID. Each tournament takes its SiteID from the last game added, and
        /// each game gets a back-reference to its tournament. The result is empty if no games were
        /// parsed.
        /// </summary>
        public override Dictionary<string, Tournament> ParseHandHistoryText(Options options, string text, bool throwException) {
            Dictionary<string, Tournament> tournaments = new Dictionary<string,Tournament>();
            ArrayList games = ParseHandHistoryText(string.Empty, options, string.Empty, text, throwException);
            Tournament tourney;
            foreach (Game game in games) {
                tourney = null;
                if (!tournaments.ContainsKey(game.TournamentID)) {
                    tourney = new Tournament(this, options);
                    tourney.Name = game.TournamentID;
                    tournaments[tourney.Name] = tourney;
                } else {
                    tourney = tournaments[game.TournamentID];
                }
                tourney.Games.Add(game);
                tourney.SiteID = game.SiteID;
                game.Tournament = tourney;
            }
            return tournaments;
        }

        /// <summary>
        /// Only parsers whose CanParse accepts the text are tried. The loop stops after the first
        /// parser that produces at least one valid game, and games from later parsers are never
        /// merged in.
        /// </summary>
        public override ArrayList ParseHandHistoryText(string tournamentID, Options options, string file, string text, bool throwException) {
            Exception exception = null; // keep track of exceptions for throwing later
            ArrayList gameList = new ArrayList();
            List<IParser> parsers = Parsers;
            foreach (IParser parser in parsers) {
                if (parser.CanParse(options, text)) {
                    // try parse it
                    int maxPlayerCount = 0;
                    try {
                        ArrayList games = parser.ParseGames(tournamentID, options, text);
                        log.DebugFormat("Game count={0}", games.Count);
                        foreach (Game game in games) {
                            // A game is kept when no filter is set, when it carries no ID, or when
                            // its ID equals the filter. Games with no ID take the filter ID, which
                            // may itself be empty.
                            if (string.Empty == tournamentID || string.Empty == game.TournamentID || game.TournamentID == tournamentID) {
                                if (string.Empty == game.TournamentID) {
                                    game.TournamentID = tournamentID;
                                }
                                // MaxPlayerCount is raised to at least the seated players and to
                                // the highest value seen earlier from this parser. For example,
                                // with (max 0, 6 players), (0, 4), (9, 5), the first becomes 6,
                                // the second is raised from 4 to 6, and the third keeps 9 and
                                // raises the running maximum to 9.
                                if (game.MaxPlayerCount < game.Players.Count) {
                                    game.MaxPlayerCount = game.Players.Count;
                                }
                                if (game.MaxPlayerCount < maxPlayerCount) {
                                    game.MaxPlayerCount = maxPlayerCount;
                                } else {
                                    maxPlayerCount = game.MaxPlayerCount;
                                }
                                try {
                                    // Validate throwing drops only this game. The first such
                                    // exception is kept when throwException is set.
                                    game.Validate(file);
                                    gameList.Add(game);
                                    // Promotion happens only after a game was added, and that
                                    // guarantees the break below runs before the parsers
                                    // enumerator moves on after this change.
                                    if (parser != parsers[0]) {
                                        parsers.Remove(parser);
                                        parsers.Insert(0, parser);
                                    }
                                } catch (Exception e) {
                                    log.WarnFormat("Exception in file {0}", file);
                                    log.WarnFormat("    tournament id={0}", tournamentID); 
                                    log.Warn(e.Message);
                                    log.Warn(e.StackTrace);
                                    if (throwException && null == exception) {
                                        exception = e;
                                    }
                                }
                            }
                        }
                    } catch (Exception e) {
                        log.WarnFormat("Exception in file {0}", file);
                        log.WarnFormat("    tournament id={0}", tournamentID);
                        log.Warn(e.Message);
                        log.Warn(e.StackTrace);
                        if (throwException && null == exception) {
                            exception = e;
                        }
                    }
                    // The first parser that yields games ends the search.
                    if (0 < gameList.Count) {
                        break;
                    }
                }
            }
            // An exception is rethrown only when nothing at all was parsed. If any game survived,
            // the exceptions stay logged only.
            if (0 == gameList.Count && null != exception) {
                throw exception;
            }
            return gameList;
        }

        /// <summary>
        /// The first access creates the mutex and also starts a Windows Forms timer ticking every
        /// 10000 ms. So the first read of RunningPokerSiteProcesses, or any other use of this
        /// getter, starts process monitoring. The mutex is unnamed and so local to this process,
        /// and the lazy creation itself is not guarded by any lock.
        /// </summary>
        private Mutex PokerSiteCheckerMutex {
            get {
                if (_pokerSiteCheckerMutex == null) {
                    _pokerSiteCheckerMutex = new Mutex();
                    _pokerSiteCheckTimer = new System.Windows.Forms.Timer();
                    _pokerSiteCheckTimer.Tick += OnPokerSiteTimerTick;
                    _pokerSiteCheckTimer.Interval = 10000;
                    _pokerSiteCheckTimer.Enabled = true;
                    _pokerSiteCheckTimer.Start();

                }
                return _pokerSiteCheckerMutex;
            }
        }

        private Mutex _pokerSiteCheckerMutex;

        /// <summary>
        /// Cached site IDs of running processes; the timer replaces the reference rather than
        /// editing the list.
        /// </summary>
        List<string> _runningPokerSiteProcesses;
        System.Windows.Forms.Timer _pokerSiteCheckTimer;

        /// <summary>
        /// If the mutex is not acquired within 100 ms, a new empty list is returned instead of the
        /// cache. The first successful call fills the cache synchronously by scanning processes.
        /// Later calls return the shared cached list.
        /// </summary>
        public override List<string> RunningPokerSiteProcesses {
            get {
                if (!PokerSiteCheckerMutex.WaitOne(100, false)) {
                    return new List<string>();
                }
                try {
                    if (_runningPokerSiteProcesses == null) {
                        _runningPokerSiteProcesses = GetRunningPokerSiteProcesses();
                    }
                } finally {
                    PokerSiteCheckerMutex.ReleaseMutex();
                }
                return _runningPokerSiteProcesses;
            }
        }

        /// <summary>
        /// Windows Forms timer ticks run on the UI thread. The mutex keeps a tick and a reader from
        /// touching the cache at the same time, and a tick that cannot get it within 100 ms is
        /// skipped.
        /// </summary>
        private void OnPokerSiteTimerTick(object sender, EventArgs e) {
            if (!PokerSiteCheckerMutex.WaitOne(100, false)) {
                return;
            }
            try {
                bool bRaiseEvent = false;
                List<string> runningPokerSiteProcesses = GetRunningPokerSiteProcesses();
                // The event fires when there was no previous list or the counts differ. With equal
                // counts, it fires if any current ID is missing from the cache: previous [A, B]
                // against current [A, C] fires because C is new. Lists that differ only in order
                // do not fire.
                if (_runningPokerSiteProcesses == null || runningPokerSiteProcesses.Count != _runningPokerSiteProcesses.Count) {
                    bRaiseEvent = true;
                } else {
                    // Check for newly started processes
                    foreach (string process in runningPokerSiteProcesses) {
                        // This re-enters the mutex on the same thread. A Mutex allows recursive
                        // acquisition by its owner, and the property releases its own hold in its
                        // finally.
                        if (!this.RunningPokerSiteProcesses.Contains(process)) {
                            bRaiseEvent = true;
                            break;
                        }
                    }
                }
                _runningPokerSiteProcesses = runningPokerSiteProcesses;
                if (bRaiseEvent) {
                    FirePokerSiteProcessStateChanged();
                }
            } finally {
                PokerSiteCheckerMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Compares every process name with every site's ProcessName exactly and case-sensitively;
        /// sites with an empty ProcessName are skipped. A site ID is added once per matching
        /// process, so several processes with the same name give duplicates, which the tick's count
        /// comparison then counts.
        /// </summary>
        private List<string> GetRunningPokerSiteProcesses() {
            List<string> runningPokerSiteIDs = new List<string>();
            Process[] runningProcesses = Process.GetProcesses();
            foreach (Process proc in runningProcesses) {
                foreach (IPokerSite site in PokerSites) {
                    if (!string.IsNullOrEmpty(site.ProcessName) && site.ProcessName == proc.ProcessName) {
                        runningPokerSiteIDs.Add(site.ID);
                    }
                }
            }
            return runningPokerSiteIDs;
        }
        #endregion
    }

    /// <summary>
    /// Plain value holder for a player ID, an integer type code and an integer amount. As a struct,
    /// each assignment copies it.
    /// </summary>
    internal struct TempPlayerAction {
        public string PlayerID;
        public int Type;
        public int Amount;
        public TempPlayerAction(string playerID, int type, int amount) {
            PlayerID = playerID;
            Type = type;
            Amount = amount;
        }
    }
}
