/*
 * Routes raw hand-history text to a site-specific importer by looking for marker strings in the
 * text, and for one site family in the file name. It returns that importer's string result or the
 * sentinel "SKIP_HAND". ParseHand picks the parser for a block of text. GetHandSplitText runs a
 * similar but not identical chain of tests to return the split marker for the same text, so the
 * two chains must be kept in step when a site is added or reordered. Every shorter ParseHand
 * overload funnels into the eight-argument one. SiteTimeAdjustments loads and saves per-site
 * start-time offsets as a comma-separated list whose positions map to a fixed list of site IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using IxreTro.Parsers;

namespace IxreTro
{
    /// <summary>
    /// This is a class for parsing poker hands from a variety of poker sites.
    /// </summary>
    public static class SiteParsers
    {
        /// <summary>
        /// Parses a full hand, site specific details and all
        /// </summary>
        /// <param name="HandLines"></param>
        /// <param name="Filename"></param>
        /// <returns>Outputs raw results from parsing</returns>
        public static string ParseHand(string HandLines, string Filename)
        {
            List<HandLine> handLines;
            HandDetailSection handDetailSection;
            List<ParserError> parserErrors;

            // Delegates with an empty skip list, so every skip check below is bypassed.
            // ForceOldMethod is true, so the Party, Full Tilt, Boss, Merge and Pkr branches take
            // their older ProcessHand path; the discarded out values stay in their initial state
            // there.
            return ParseHand(HandLines, Filename, new List<string>(), false, out handLines, out parserErrors, out handDetailSection, true);
        }

        public static string ParseHand(string HandLines, string Filename, List<string> HandsToSkip)
        {
            List<HandLine> handLines;
            HandDetailSection handDetailSection;
            List<ParserError> parserErrors;

            // Same as the two-argument form but with the caller's skip list. The list must not be
            // null, because most site branches read its Count before anything else.
            return ParseHand(HandLines, Filename, HandsToSkip, false, out handLines, out parserErrors, out handDetailSection, true);
        }

        /// <summary>
        /// Full dispatcher: tests HandLines against each site's markers in a fixed order and
        /// returns the first matching branch's result, or SKIP_HAND when nothing matches. The out
        /// values only carry data on the branches that assign them.
        /// </summary>
        public static string ParseHand(string HandLines, string Filename,
            List<string> HandsToSkip, bool AutoImport, out List<HandLine> handLines, out List<ParserError> parserErrors, out HandDetailSection handDetailSection,
            bool ForceOldMethod)
        {
            // The outs are set before any early return, so every exit, including null and
            // unrecognised input, leaves empty lists and a default detail section. Only the
            // Version2 importers overwrite handLines and handDetailSection, and only the
            // Import-based parsers overwrite parserErrors.
            handLines = new List<HandLine>();
            handDetailSection = default(HandDetailSection);
            parserErrors = new List<ParserError>();

            // Null text yields the same SKIP_HAND sentinel as unrecognised text rather than
            // throwing.
            if (null == HandLines) return "SKIP_HAND";


            // The branches form an ordered first-match chain, so order matters wherever one site's
            // marker is a substring of, or can appear alongside, another's. For example,
            // "PokerStars Game #" text is claimed by the PokerStars branch before the later
            // generic "Game #" tests ever run.
            if (HandLines.Contains("***** Hand History for Game") || HandLines.Contains("***** Hand History For Game"))
            {
                // Skipping is an exact string match of the extracted game number against the list.
                // The lookup runs only when the list has entries, and a listed hand returns
                // SKIP_HAND before any processing.
                if (HandsToSkip.Count > 0)
                {
                    if (HandsToSkip.Contains(PartyPokerImporter.GetGameNumber(HandLines, Filename)))
                        return "SKIP_HAND";
                }

                // ForceOldMethod selects the string-only importer; the Version2 importer
                // additionally fills handLines and handDetailSection for the caller.
                if (ForceOldMethod)
                    return PartyPokerImporter.ProcessHand(HandLines, Filename);
                else
                    return PartyPokerImporter.ProcessHandVersion2(HandLines, Filename, out handLines, out handDetailSection);

            }
            else if (HandLines.Contains("BarrierePoker.fr Game #"))
            {
                // The class-based parsers (Barriere, WPN, PokerStars, BOSS) decide skipping
                // through their static Match result, where a negative value returns SKIP_HAND. The
                // skip list itself is then handed to Import, which fills parserErrors, and the
                // instance's ToXML output is returned.
                Barriere poker = new Barriere();
                if (HandsToSkip.Count > 0)
                {
                    if (Barriere.Match(HandLines, Filename) < 0)
                        return "SKIP_HAND";
                }

                poker.Import(SitesType.Barriere, HandLines, Filename, HandsToSkip, out parserErrors);

                return poker.ToXML();
            }
            else if (HandLines.Contains("Game started at:"))
            {

                // This marker is generic and tested early, so any later site whose histories also
                // contain "Game started at:" would be claimed by WPN first.
                WPN poker = new WPN();
                if (HandsToSkip.Count > 0)
                {
                    if (WPN.Match(HandLines, Filename) < 0)
                        return "SKIP_HAND";
                }
                
                poker.Import(SitesType.WPN, HandLines, Filename, HandsToSkip, out parserErrors);

                return poker.ToXML();
            }



            else if (HandLines.StartsWith("BelteLin Exported Tourney Summary:"))
                return GenericImporter.ProcessBelteLinExportedTourneyResults(HandLines, Filename);
            else if (HandLines.Contains("***** Betfair Poker Hand History"))
            {
                if (HandsToSkip.Count > 0)
                {
                    if (HandsToSkip.Contains(BetfairImporter.GetGameNumber(HandLines, Filename)))
                        return "SKIP_HAND";
                }

                return BetfairImporter.ProcessHand(HandLines, Filename);
            }
            else if (HandLines.Contains("***** Pacific Hand History for Game") ||
                        HandLines.Contains("***** Cassava Hand History ") ||
                        HandLines.Contains("Snap Poker Hand History ") ||
                        HandLines.Contains("***** 888poker Hand History ") ||
                        HandLines.Contains("***** LuckyAcePoker.com Hand History ") ||
                        HandLines.Contains("***** LotosPoker Hand History ") ||
                        HandLines.Contains("***** 888Poker NJ Hand History for Game") ||
                        HandLines.Contains("***** WSOP.com Hand History for Game"))
            {
                // One importer serves all eight Pacific-family headers tested above, for both
                // game-number extraction and processing.
                if (HandsToSkip.Count > 0)
                {
                    if (HandsToSkip.Contains(PacificImporter.GetGameNumber(HandLines, Filename)))
                        return "SKIP_HAND";
                }

                return PacificImporter.ProcessHand(HandLines, Filename);
            }
            else if ((HandLines.Contains("Full Tilt Poker Tournament Summary ") || HandLines.Contains("Full Tilt Poker.fr Tournament Summary ")) &&
                     HandLines.Contains("Buy-In: "))
                return FullTiltImporter.ProcessSummary(HandLines, Filename);
            else if (HandLines.Contains("PokerStars Game #") || HandLines.Contains("PokerStars Hand #")
                        || HandLines.Contains("POKERSTARS GAME #") || HandLines.Contains("PokerStars Home Game #")
                     || HandLines.Contains("PokerStars Home Game Hand #") || HandLines.Contains("PokerStars Zoom Hand #"))
            {

                // PokerStars hand headers are tested long before "PokerStars Tournament #" further
                // down, so a block holding both a hand header and a summary header is parsed as a
                // hand.
                PokerStars poker = new PokerStars();
                if (HandsToSkip.Count > 0)
                {
                    if (PokerStars.Match(HandLines, Filename) < 0)
                        return "SKIP_HAND";
                }

                poker.Import(SitesType.PokerStars, HandLines, Filename, HandsToSkip, out parserErrors);

                return poker.ToXML();
            }
            else if (HandLines.Contains("Full Tilt Poker ") || HandLines.Contains("FullTiltPoker Game")
                || HandLines.Contains("Full Tilt Poker.fr Game") || HandLines.Contains("FullTiltPoker.fr Game"))
            {
                // Full Tilt tournament summaries also contain "Full Tilt Poker ". They are kept
                // out of this hand branch only by the earlier summary test, which additionally
                // requires "Buy-In: ".
                if (HandsToSkip.Count > 0)
                {
                    if (HandsToSkip.Contains(FullTiltImporter.GetGameNumber(HandLines, Filename)))
                        return "SKIP_HAND";
                }

                if (ForceOldMethod)
                    return FullTiltImporter.ProcessHand(HandLines, Filename);
                else
                    return FullTiltImporter.ProcessHandVersion2(HandLines, Filename, out handLines, out handDetailSection);
            }
            else if ((HandLines.Contains("** Game ID ") && HandLines.Contains("End of game "))
                || HandLines.Contains("PRIMA.DAT"))
            {
                // Prima text is recognised either by the game-ID and end-of-game pair or by the
                // PRIMA.DAT marker alone. GetHandSplitText tests these two cases separately and
                // demands a dealing line for the first.
                if (HandsToSkip.Count > 0)
                {
                    if (HandsToSkip.Contains(PrimaImporter.GetGameNumber(HandLines, Filename)))
                        return "SKIP_HAND";
                }

                return PrimaImporter.ProcessHand(HandLines, Filename);
            }
            else if (HandLines.Contains("Fast Poker Game #"))
            {
                if (HandsToSkip.Count > 0)
                {
                    // Fast Poker hands reuse the Prima game-number extractor for skipping but go
                    // to a separate fast-table processor.
                    if (HandsToSkip.Contains(PrimaImporter.GetGameNumber(HandLines, Filename)))
                        return "SKIP_HAND";
                }

                return PrimaImporter.ProcessFastTableHand(HandLines, Filename);
            }
            else if (HandLines.Contains("<game gamecode=")
                        || (Filename.ToLower().Contains("ipn_") || Filename.ToLower().Contains("ipoker_hands") || Filename.ToLower().Contains("ipoker_")
                        || Filename.ToLower().Contains("ipn ") || Path.GetFileName(Filename).ToLower().StartsWith("file")
                        || Path.GetFileName(Filename).ToLower().StartsWith("handfile") || Path.GetFileName(Filename).ToLower().StartsWith("tournament") || HandLines.Contains("DEALER"))
                        && HandLines.Contains("GAME #") && !HandLines.Contains("_GAME"))
            {
                // Because && binds tighter than ||, the condition above matches either any text
                // with "<game gamecode=", or text that has a file-name hint or "DEALER" and also
                // "GAME #" and no "_GAME". For example, "ipoker_1.txt" with "GAME #" lands here.
                // If the same text also holds "MERGE_GAME", the "_GAME" exclusion lets it fall
                // through to the Merge branch.
                if (HandsToSkip.Count > 0)
                {
                    if (HandsToSkip.Contains(IPokerImporter.GetGameNumber(HandLines, Filename)))
                        return "SKIP_HAND";
                }

                return IPokerImporter.ProcessHand(HandLines, Filename);
            }
            else if (HandLines.Contains("<HAND time=") || HandLines.Contains("EverestPoker Game #") || (HandLines.Contains("<CHAT time=\"") && HandLines.Contains("<SESSION time=\"")))
            {
                // Everest text matches on an XML-style HAND tag, a plain-text header, or a CHAT
                // and SESSION tag pair together.
                if (HandsToSkip.Count > 0)
                {
                    if (HandsToSkip.Contains(EverestImporter.GetGameNumber(HandLines, Filename)))
                        return "SKIP_HAND";
                }

                return EverestImporter.ProcessHand(HandLines, Filename);
            }
            else if (HandLines.Contains("Stage #") && (HandLines.Contains("*** POCKET CARDS ***") || HandLines.Contains("*** RESULT ***")))
            {
                if (HandsToSkip.Count > 0)
                {
                    if (HandsToSkip.Contains(AbsoluteImporter.GetGameNumber(HandLines, Filename)))
                        return "SKIP_HAND";
                }

                return AbsoluteImporter.ProcessHand(HandLines, Filename);
            }
            else if (HandLines.Contains("Game #") && HandLines.Contains("----- HOLE CARDS -----"))
            {
                // The generic "Game #" marker is narrowed here by a hole-cards banner and in the
                // next branch by player and ending markers. Both rely on running after the more
                // specific "... Game #" headers above.
                if (HandsToSkip.Count > 0)
                {
                    if (HandsToSkip.Contains(CryptoImporter.GetGameNumber(HandLines, Filename)))
                        return "SKIP_HAND";
                }

                return CryptoImporter.ProcessHand(HandLines, Filename);
            }
            else if (HandLines.Contains("Game #") && (HandLines.Contains("Players:") || HandLines.Contains("Players(")
                    ) && (HandLines.Contains("Game ended") || HandLines.Contains("Dealer:")))
            {
                // Entraction needs "Game #", a player-list marker, and either "Game ended" or
                // "Dealer:". GetHandSplitText demands both of the last two, so some blocks parsed
                // here may get a different split marker there, or none.
                if (HandsToSkip.Count > 0)
                {
                    if (HandsToSkip.Contains(EntractionImporter.GetGameNumber(HandLines, Filename)))
                        return "SKIP_HAND";
                }

                return EntractionImporter.ProcessHand(HandLines, Filename);
            }
            else if (HandLines.Contains("Bodog History for Hand #"))
            {


                if (HandsToSkip.Count > 0)
                {
                    if (HandsToSkip.Contains(BodogImporter.GetGameNumber(HandLines, Filename)))
                        return "SKIP_HAND";
                }


                return BodogImporter.ProcessHand(HandLines, Filename);


            }
            else if (HandLines.Contains("Hand #") && HandLines.Contains("Started at "))
            {
                // This runs before the OnGame branch, which also looks for "Hand #", so
                // OnGame-style text that happens to contain "Started at " is claimed here.
                if (HandsToSkip.Count > 0)
                {
                    if (HandsToSkip.Contains(UltimateBetImporter.GetGameNumber(HandLines, Filename)))
                        return "SKIP_HAND";
                }

                return UltimateBetImporter.ProcessHand(HandLines, Filename);
            }
            else if ((HandLines.Contains("Texas Hold'em ") || HandLines.Contains("Omaha H"))
                        && (HandLines.Contains("Hand #") || HandLines.Contains("hand #"))
                        && HandLines.Contains("ANTES/BLINDS"))
            {
                if (HandsToSkip.Count > 0)
                {
                    string GameNumber = OnGameImporter.GetGameNumber(HandLines, Filename);

                    if (HandsToSkip.Contains(GameNumber))
                        return "SKIP_HAND";
                }

                // ModifiedHand is a static member of the importer, read only after ProcessHand
                // returns; the comparison below uses whatever it holds at that point.
                string returnValue = OnGameImporter.ProcessHand(HandLines, Filename);

                // If ModifiedHand differs from the input text, the modified text is wrapped in
                // start and end markers ahead of the result: modified text M and result R give
                // "OGMODSTART" + M + "OGMODEND" + R. If they are equal, R is returned alone.
                if (HandLines != OnGameImporter.ModifiedHand)
                    returnValue = "OGMODSTART" + OnGameImporter.ModifiedHand + "OGMODEND" + returnValue;

                return returnValue;
            }
            else if (HandLines.Contains("***** History for hand "))
            {
                if (HandsToSkip.Count > 0)
                {
                    // The newer OnGame layout, keyed on the "***** History for hand " header, has
                    // its own game-number and processing methods.
                    string GameNumber = OnGameImporter.GetGameNumberNewFormat(HandLines, Filename);

                    if (HandsToSkip.Contains(GameNumber))
                        return "SKIP_HAND";
                }

                return OnGameImporter.ProcessHandNewFormat(HandLines, Filename);
            }
            else if (HandLines.Contains("DraculaHoldem Game"))
            {
                if (HandsToSkip.Count > 0)
                {
                    string GameNumber = DraculaImporter.GetGameNumber(HandLines, Filename);

                    if (HandsToSkip.Contains(GameNumber))
                        return "SKIP_HAND";
                }

                return DraculaImporter.ProcessHand(HandLines, Filename);
            }
            else if (HandLines.Contains("<HandDetails SiteName"))
            {
                // Text already containing a HandDetails element is returned unchanged, with no
                // skip check and no parsing.
                return HandLines;
            }
            else if (HandLines.Contains("PokerStars Tournament #"))
                return PokerStars.ProcessSummary(HandLines, Filename);
            else if (HandLines.Contains("PokerTracker 3 Tournament Summary"))
                return GenericImporter.ProcessPT3Summary(HandLines, Filename);
            else if (HandLines.StartsWith("STARS_HTML_SUMMARY"))
                return PokerStars.ProcessHTMLSummary(HandLines, Filename);
            else if (HandLines.Contains("***** Cassava Tournament Summary *****"))
                return PacificImporter.ProcessCassavaSummary(HandLines, Filename);
            else if (HandLines.Contains("Hand#"))
            {
                // "Hand#" is a bare marker reached only after every earlier test fails, so any
                // earlier site whose text also contains it takes precedence.
                if (HandsToSkip.Count > 0)
                {
                    string GameNumber = CakeImporter.GetGameNumber(HandLines, Filename);

                    if (HandsToSkip.Contains(GameNumber))
                        return "SKIP_HAND";
                }

                return CakeImporter.ProcessHand(HandLines, Filename);

            }
            else if (HandLines.Contains("started on Table - Name:"))
            {
                // BOSS text in the "started on Table - Name:" layout goes to the class-based
                // parser. The "<HISTORY ID=" layout below uses the static importer with the
                // old/Version2 choice.
                BOSS poker = new BOSS();
                if (HandsToSkip.Count > 0)
                {
                    if (BOSS.Match(HandLines, Filename) < 0)
                        return "SKIP_HAND";
                }

                poker.Import(SitesType.Boss, HandLines, Filename, HandsToSkip, out parserErrors);

                return poker.ToXML();
            }
            else if (HandLines.Contains("<HISTORY ID="))
            {
                if (HandsToSkip.Count > 0)
                {
                    string GameNumber = BossImporter.GetGameNumber(HandLines, Filename);

                    if (HandsToSkip.Contains(GameNumber))
                        return "SKIP_HAND";
                }

                if (ForceOldMethod)
                    return BossImporter.ProcessHand(HandLines, Filename);
                else
                    return BossImporter.ProcessHandVersion2(HandLines, Filename, out handLines, out handDetailSection);

            }
            else if (HandLines.Contains("<game id=")
                     || HandLines.Contains("MERGE_GAME")
                     || HandLines.Contains("Merge Game")
                )
            {
                // Merge text is recognised by an XML game tag or either spelling of the Merge game
                // marker. The "MERGE_GAME" form is kept out of the earlier iPoker branch by its
                // "_GAME" exclusion.
                if (HandsToSkip.Count > 0)
                {
                    string GameNumber = MergeImporter.GetGameNumber(HandLines, Filename);

                    if (HandsToSkip.Contains(GameNumber))
                        return "SKIP_HAND";
                }

                if (ForceOldMethod)
                    return MergeImporter.ProcessHand(HandLines, Filename);
                else
                    return MergeImporter.ProcessHandVersion2(HandLines, Filename, out handLines, out handDetailSection);
            }
            else if (HandLines.Contains("Starting Hand #"))
            {
                if (HandsToSkip.Count > 0)
                {
                    string GameNumber = PkrImporter.GetGameNumber(HandLines, Filename);

                    if (HandsToSkip.Contains(GameNumber))
                        return "SKIP_HAND";
                }

                if (ForceOldMethod)
                    return PkrImporter.ProcessHand(HandLines, Filename);
                else
                    return PkrImporter.ProcessHandVersion2(HandLines, Filename, out handLines, out handDetailSection);
            }
            else if (HandLines.Contains("Everleaf Gaming Game")
                || HandLines.Contains("Partouche Poker")
                || HandLines.Contains("Everleaf Gaming -"))
            {
                if (HandsToSkip.Count > 0)
                {
                    string GameNumber = EverleafImporter.GetGameNumber(HandLines, Filename);

                    if (HandsToSkip.Contains(GameNumber))
                        return "SKIP_HAND";
                }

                return EverleafImporter.ProcessHand(HandLines, Filename);
            }
            else if (HandLines.Contains("Winamax Poker - Tournament summary ")
                || HandLines.Contains("T14 Poker - Tournament summary "))
            {
                // Summaries return directly with no skip check. This branch must stay before the
                // plain Winamax/T14 test, whose markers are substrings of these summary headers.
                return WinamaxImporter.ProcessSummary(HandLines, Filename);
            }
            else if (HandLines.Contains("Winamax Poker") || HandLines.Contains("T14 Poker"))
            {
                if (HandsToSkip.Count > 0)
                {
                    string GameNumber = WinamaxImporter.GetGameNumber(HandLines, Filename);

                    if (HandsToSkip.Contains(GameNumber))
                        return "SKIP_HAND";
                }

                return WinamaxImporter.ProcessHand(HandLines, Filename);
            }
            else if (HandLines.Contains("BossMedia Game #"))
            {
                // BossMedia text goes to the generic PT-export parser, with a site name and the
                // header marker passed in as arguments.
                return GenericImporter.ProcessPTExportHand(HandLines, Filename, "Boss", "BossMedia Game #");
            }
            else
                return "SKIP_HAND";
        }


        /// <summary>
        /// Returns the split marker for the detected format, or "" when nothing is recognised. The
        /// fallback chain differs from ParseHand in places: it has a separate late PRIMA.DAT case
        /// returning "----PRIMA.DAT----", a stricter Entraction test, an HTML tourney-table case
        /// with no ParseHand counterpart, and "&lt;?xml version" for HandDetails text.
        /// </summary>
        public static string GetHandSplitText(string HandLines, string Filename)
        {
            // Matcher is consulted first, so a site it recognises never reaches the fallback chain
            // below.
            SiteInfo site = Matcher.GetSite(HandLines, Filename);

            // Each SplitText entry is turned into a string and joined with "||"; split texts "A"
            // and "B" give "A||B". The HTML tourney case below uses the same separator for its two
            // alternatives, "<tr" and "<TR".
            if (site != null)
                return string.Join("||", site.SplitText.Select(p => p.ToString()).ToArray());

            // Unlike ParseHand, BelteLin is matched with Contains rather than StartsWith. No
            // separate summary tests precede the Full Tilt and Winamax hand tests, so their
            // summaries get those sites' hand split text.
            if (HandLines.Contains("***** Hand History for Game") || HandLines.Contains("***** Hand History For Game"))
                return PartyPokerImporter.HandSplitText;
            else if (HandLines.Contains("BelteLin Exported Tourney Summary:"))
                return "BelteLin Exported Tourney Summary:";
            else if (HandLines.Contains("***** Betfair Poker Hand History"))
                return BetfairImporter.HandSplitText;
            else if (HandLines.Contains("***** Pacific Hand History for Game") || HandLines.Contains("***** Cassava Hand History ") ||
                       HandLines.Contains("Snap Poker Hand History ") ||
                       HandLines.Contains("***** 888poker Hand History ") ||
                       HandLines.Contains("***** LuckyAcePoker.com Hand History ") ||
                       HandLines.Contains("***** LotosPoker Hand History ") ||
                       HandLines.Contains("***** 888Poker NJ Hand History for Game") ||
                       HandLines.Contains("***** WSOP.com Hand History for Game"))
                return PacificImporter.HandSplitText;
            else if (HandLines.Contains("PokerStars Game #") || HandLines.Contains("PokerStars Hand #") ||
                       HandLines.Contains("POKERSTARS GAME #") || HandLines.Contains("PokerStars Home Game #") ||
                       HandLines.Contains("PokerStars Home Game Hand #") || HandLines.Contains("PokerStars Zoom Hand #"))
                return IxreTro.Parsers.PokerStars.string_HandSplitText;
            else if (HandLines.Contains("Full Tilt Poker") || HandLines.Contains("FullTiltPoker Game") || HandLines.Contains("Full Tilt Poker.fr Game") || HandLines.Contains("FullTiltPoker.fr Game"))
                return FullTiltImporter.HandSplitText;
            else if (HandLines.Contains("** Game ID ") && HandLines.Contains("End of game ") &&
                     (HandLines.Contains("** Dealing the flop") || HandLines.Contains("** Dealing card to")))
                return PrimaImporter.HandSplitText;
            else if (HandLines.Contains("Fast Poker Game #"))
                return PrimaImporter.HandSplitText;


            else if (HandLines.Contains("<game gamecode=")
                        || (Filename.ToLower().Contains("ipn_") || Filename.ToLower().Contains("ipoker_hands") || Filename.ToLower().Contains("ipoker_")
                        || Filename.ToLower().Contains("ipn ") || Path.GetFileName(Filename).ToLower().StartsWith("file")
                        || Path.GetFileName(Filename).ToLower().StartsWith("handfile") ||
                        Path.GetFileName(Filename).ToLower().StartsWith("tournament") || HandLines.Contains("DEALER"))
                        && HandLines.Contains("GAME #") && !HandLines.Contains("_GAME"))
                return IPokerImporter.HandSplitText;
            else if (HandLines.Contains("<HAND time=") || HandLines.Contains("EverestPoker Game #") || (HandLines.Contains("<CHAT time=\"") && HandLines.Contains("<SESSION time=\"")))
                return EverestImporter.HandSplitText;
            else if (HandLines.Contains("Stage #") && (HandLines.Contains("*** POCKET CARDS ***") || HandLines.Contains("*** RESULT ***")))
                return AbsoluteImporter.HandSplitText;
            else if (HandLines.Contains("Game #") && HandLines.Contains("----- HOLE CARDS -----"))
                return CryptoImporter.HandSplitText;
            else if (HandLines.Contains("Game #") && HandLines.Contains("Game ended")
                && HandLines.Contains("Dealer:"))
                return EntractionImporter.HandSplitText;
            else if (HandLines.Contains("Bodog History for Hand #"))
                return BodogImporter.HandSplitText;
            else if (HandLines.Contains("Hand #") && HandLines.Contains("Started at "))
                return UltimateBetImporter.HandSplitText;
            else if (HandLines.Contains("PRIMA.DAT"))
                return "----PRIMA.DAT----";
            else if ((HandLines.Contains("Texas Hold'em ") || HandLines.Contains("Omaha Hold'em") || HandLines.Contains("Omaha Hi"))
                        && (HandLines.Contains("Hand #") || HandLines.Contains("hand #"))
                        && HandLines.Contains("ANTES/BLINDS"))
                return OnGameImporter.HandSplitText;
            else if (HandLines.Contains("***** History for hand "))
                return OnGameImporter.HandSplitTextNewFormat;
            else if (HandLines.Contains("<HandDetails SiteName"))
                return "<?xml version";
            else if (HandLines.Contains("DraculaHoldem Game"))
                return DraculaImporter.HandSplitText;
            else if (HandLines.Contains("PokerStars Tournament #"))
                return "PokerStars Tournament #";
            else if (HandLines.Contains("PokerTracker 3 Tournament Summary"))
                return "PokerTracker 3 Tournament Summary";
            else if (HandLines.Contains("***** Cassava Tournament Summary *****"))
                return "***** Cassava Tournament Summary *****";
            else if (HandLines.ToLower().Contains("<th>tourney</th>") || HandLines.ToLower().Contains("<title>tourneys:"))
                return "<tr||<TR";
            else if (HandLines.Contains("Hand#"))
                return CakeImporter.HandSplitText;
            else if (HandLines.Contains("<HISTORY ID="))
                return BossImporter.HandSplitText;
            else if (HandLines.Contains("<game id=")
                     || HandLines.Contains("MERGE_GAME")
                     || HandLines.Contains("Merge Game")
                )
                return MergeImporter.HandSplitText;
            else if (HandLines.Contains("Starting Hand #"))
                return PkrImporter.HandSplitText;
            else if (HandLines.Contains("Everleaf Gaming Game")
                || HandLines.Contains("Partouche Poker")
                || HandLines.Contains("Everleaf Gaming -"))
                return EverleafImporter.HandSplitText;
            else if (HandLines.Contains("Winamax Poker") || HandLines.Contains("T14 Poker"))
                return WinamaxImporter.HandSplitText;
            else if (HandLines.Contains("BossMedia Game #"))
                return "BossMedia Game #";
            else
                return "";
        }


        /// <summary>
        /// Passes AutoImport and ForceOldMethod through unchanged and discards the parser error
        /// list, so errors reported by the Import-based branches are not returned from this form.
        /// </summary>
        public static string ParseHand(string HandLines, string Filename,
                                       List<string> HandsToSkip, bool AutoImport, out List<HandLine> handLines, out HandDetailSection handDetailSection,
                                       bool ForceOldMethod)
        {
            List<ParserError> parserErrors;
            return ParseHand(HandLines, Filename, HandsToSkip, AutoImport, out handLines, out parserErrors, out handDetailSection, ForceOldMethod);

        }
    }

    /// <summary>
    /// Holds one time adjustment per numeric site ID, built from and saved back to a
    /// comma-separated string whose positions follow a fixed ID order.
    /// </summary>
    public class SiteTimeAdjustments
    {
        /// <summary>
        /// Keyed by site ID. The public setter can replace the whole dictionary, after which
        /// SerializeSites writes whatever the new dictionary holds.
        /// </summary>
        Dictionary<int, SiteTimeAdjustment> sites = new Dictionary<int, SiteTimeAdjustment>();

        /// <summary>List of Sites with a time adjustment</summary>
        public Dictionary<int, SiteTimeAdjustment> Sites { get { return sites; } set { sites = value; } }

        public SiteTimeAdjustments(string ConfigString)
        {
            // 23 IDs in a fixed order, with 11 and 13 absent. Position in this array, not the ID
            // value, picks the config entry, so from index 11 on the two differ (index 11 is ID
            // 12, index 12 is ID 14). Inserting an ID here would shift every later site's saved
            // value.
            int[] SiteIDs = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };

            // Split on commas only. A config with fewer entries than IDs leaves the remaining IDs
            // at 0, and entries beyond the 23rd are ignored.
            string[] Adjustments = ConfigString.Split(new char[] { ',' });

            for (int index = 0; index < SiteIDs.Length; index++)
            {
                // Example: "1.5,-2" sets ID 0 to 1.5, ID 1 to -2 and the other 21 IDs to 0. Each
                // present entry must parse as a double in invariant culture (dot decimal),
                // otherwise double.Parse throws and construction fails.
                if (Adjustments.Length > index)
                    Sites.Add(SiteIDs[index], new SiteTimeAdjustment(SiteIDs[index], double.Parse(Adjustments[index], System.Globalization.CultureInfo.InvariantCulture)));
                else
                    Sites.Add(SiteIDs[index], new SiteTimeAdjustment(SiteIDs[index], 0));
            }
        }

        /// <summary>
        /// Writes each adjustment in invariant culture followed by a comma, in the dictionary's
        /// enumeration order, without the IDs. Reading it back relies on that order matching
        /// SiteIDs. For the example above the output is "1.5,-2" followed by 21 ",0" entries.
        /// </summary>
        public string SerializeSites()
        {
            System.Text.StringBuilder sb = new StringBuilder();

            foreach (KeyValuePair<int, SiteTimeAdjustment> kvp in Sites)
            {
                sb.Append(kvp.Value.Adjustment.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",");
            }

            // If Sites is empty, the builder has length 0 and Remove throws
            // ArgumentOutOfRangeException.
            sb = sb.Remove(sb.Length - 1, 1); // Remove last character which will be a comma

            return sb.ToString();
        }
    }

    /// <summary>
    /// Plain holder pairing one site ID with its start-time adjustment; SiteTimeAdjustments stores
    /// each instance under the same ID it carries.
    /// </summary>
    public class SiteTimeAdjustment
    {
        int siteID;
        /// <summary>ID of the particular site in the system.</summary>
        public int SiteID { get { return siteID; } set { siteID = value; } }

        double adjustment;

        /// <summary>Adjustment to be applied to start times for this site</summary>
        public double Adjustment { get { return adjustment; } set { adjustment = value; } }


        /// <summary>
        /// Stores both values as given, with no range check on the adjustment.
        /// </summary>
        public SiteTimeAdjustment(int SiteID, double Adjustment)
        {
            this.siteID = SiteID;
            this.adjustment = Adjustment;
        }
    }
}
