/*
 * Parses converted hand-history text in two passes. ParseDescriptions scans lines for tournament
 * descriptions and collects tournament IDs. When a description has no separate site field, it also
 * sets the inherited m_siteID from a site-name prefix on the ID. ParseGames then walks the text
 * hand by hand: it finds a game start line, then feeds lines to non-action and action parsers
 * until the hero has acted or an end-of-game line appears. Games built there take m_siteID, so the
 * description pass is what carries the site into them. Each finished game is filled in and checked
 * by the Validate helpers and dropped if one fails.
 */
using System;
using System.IO;
using SitNGoWizard.General;
using log4net;
using SitNGoWizard.Properties;
using System.Collections;
using System.Collections.Generic;

namespace SitNGoWizard
{
    /// <summary>
    /// Summary description for ConvertedHandTextParser.
    /// </summary>
    class ConvertedHandTextParser : TextParser
    {
        static readonly ILog log = LogManager.GetLogger(typeof(ConvertedHandTextParser));

        /// <summary>
        /// Written only by ParseNonAction from a "heroposition" group and read by
        /// ValidateKeyPlayerPositions. It is not reset between games, so a position seen in one
        /// hand stays in effect until a later line overwrites it.
        /// </summary>
        private string _heroPosition;
        /// <summary>
        /// Set when a player line's id reads HERO in any case.
        /// </summary>
        private string _heroName;
        /// <summary>
        /// Supplies suits for hero hole cards that were parsed without one.
        /// </summary>
        private Random _random;
        /// <summary>
        /// Maps site names, as they appear at the start of a tournament ID, to site IDs.
        /// TryParseTournamentIDString checks these exact, case-sensitive prefixes before the looser
        /// match against PokerSiteManager.PokerSiteIDs.
        /// </summary>
        private static Dictionary<string, string> _pokerSiteIDMap = new Dictionary<string, string>() { { "Poker Stars", "PokerStars" }, { "Full Tilt Poker", "FullTilt" }, { "Party Poker", "Party" } };

        public override string FileExtension
        {
            get { return "txt"; }
        }

        public ConvertedHandTextParser(IPokerSiteManager pokerSiteManager, Options options)
            : base(Properties.Resources.ConvertedHandParser, pokerSiteManager, options)
        {
            _heroPosition = string.Empty;
            _heroName = string.Empty;
            _random = new Random();
        }

        /// <summary>
        /// Looks for the beginning of the tournament -- the beginning of the buy-in info.
        /// 
        /// Initialize text parsers based on the site.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public override Hashtable ParseDescriptions(string text)
        {
            // Keys are bare tournament IDs. The value is the ID as parsed, with its site prefix
            // when one had to be split off, or the ID itself when the description carried its own
            // site.
            Hashtable tournaments = new Hashtable();

            using (StringReader reader = new StringReader(text))
            {
                DateTime ticks = DateTime.Now;

                int lineCount = 0;
                Tournament.TournamentInfo tournament = new Tournament.TournamentInfo();

                // The reader keeps one line of lookahead. nextLine goes to parsers that need the
                // following line, and the finally block advances thisLine to it, so every continue
                // still moves forward.
                string thisLine = reader.ReadLine();
                thisLine = TrimStart(thisLine);
                string nextLine = string.Empty;

                while (null != thisLine)
                {
                    try
                    {
                        nextLine = reader.ReadLine();
                        nextLine = TrimStart(nextLine);

                        // Blank lines are skipped without counting toward the 100-line limit
                        // below. This also guarantees thisLine[0] exists in the pattern shortcut.
                        if (string.Empty == thisLine) continue;

                        lineCount++;

                        thisLine = thisLine.Replace('£', '$'); // Worldpoker edits the ASCII, putting the UK pound sign ('£') where the dollar sign should be. Total hack.

                        string siteID;
                        string tournamentID;
                        // Every description parser sees the line, so one line can feed several
                        // parsers and more than one match.
                        foreach (DescriptionLineParser parser in m_descriptionParsers)
                        {
                            // A pattern anchored with '^' and starting with a literal letter can
                            // only match lines that begin with that letter. Other lines skip the
                            // regex work. The comparison is case-sensitive.
                            if ('^' == parser.Pattern[0] && char.IsLetter(parser.Pattern[1]) &&
                                thisLine[0] != parser.Pattern[1])
                            {
                                continue;
                            }

                            // A fresh TournamentInfo is started only after a match that produced
                            // an ID. Until then, fields set by partial matches keep accumulating
                            // across lines and parsers.
                            if (parser.ParseDescription(ref tournament, thisLine, nextLine) &&
                                !string.IsNullOrEmpty(tournament.ID))
                            {
                                if (0 < tournament.ID.Length)
                                {
                                    // With no SiteID, the ID is expected to carry a site prefix.
                                    // Only the first occurrence of each bare ID sets m_siteID, so
                                    // later duplicates do not switch the site.
                                    if (0 < tournament.SiteID.Length)
                                    {
                                        tournaments[tournament.ID] = tournament.ID;
                                    }
                                    else if (TryParseTournamentIDString(tournament.ID, out siteID, out tournamentID))
                                    {
                                        if (!tournaments.Contains(tournamentID))
                                        {
                                            m_siteID = siteID;
                                            tournaments[tournamentID] = tournament.ID;
                                        }
                                    }
                                }
                                tournament = new Tournament.TournamentInfo();
                            }
                        }

                        // Gives up after 100 non-blank lines with no tournament found, so text in
                        // another format is not scanned to the end. Once any tournament is found,
                        // the whole text is read.
                        if (0 == tournaments.Count && 100 < lineCount)
                        {
                            break;
                        }

                        _parseDescriptionTicks += DateTime.Now.Subtract(ticks).Ticks;
                    }
                    finally
                    {
                        thisLine = nextLine;
                    }
                } // end while (null != thisLine)
            } // end using (StringReader reader = new StringReader(text))

            return tournaments;
        }

        /// <summary>
        /// Splits a tournament ID string into a site ID and the remaining ID. It tries the fixed
        /// map first; failing that, it matches each PokerSiteManager.PokerSiteIDs entry while
        /// ignoring spaces and case. Returns false, with both outputs empty, when no site name
        /// prefixes the string.
        /// </summary>
        private bool TryParseTournamentIDString(string line, out string siteID, out string tournamentID)
        {
            bool success = false;
            siteID = string.Empty;
            tournamentID = string.Empty;

            foreach (string mapKey in _pokerSiteIDMap.Keys)
            {
                if (line.StartsWith(mapKey))
                {
                    siteID = _pokerSiteIDMap[mapKey];
                    if (line.Length > mapKey.Length)
                    {
                        // Drops the one character after the site name as a separator. For example,
                        // an 11-character key followed by " 12345" gives Substring(12) = "12345";
                        // a string exactly one character longer than the key yields an empty ID.
                        tournamentID = line.Substring(mapKey.Length + 1);
                    }
                    else
                    {
                        // With nothing after the site name, the site ID doubles as the tournament
                        // ID.
                        tournamentID = siteID;
                    }
                    success = true;
                    break;
                }
            }

            if (!success)
            {
                // Looser match: with spaces removed and lowercased, an ID such as "Ab Cd 42"
                // matches a site key "AbCd".
                string rawLine = line.Replace(" ", "").ToLower();
                foreach (string siteKey in PokerSiteManager.PokerSiteIDs)
                {
                    string key = siteKey.ToLower();
                    if (rawLine.StartsWith(key))
                    {
                        siteID = siteKey;

                        int lineIndex = 0;
                        string lineString = line.ToLower();
                        int keyIndex = 0;
                        // Walks the lowercased original, skipping whitespace, until every key
                        // character is matched, so lineIndex ends just past the key. For "Ab Cd
                        // 42" and key "abcd", the indices 0,1,3,4 match and the space at 2 is
                        // skipped, leaving lineIndex 5.
                        for (; keyIndex < siteKey.Length; lineIndex++)
                        {
                            if (char.IsWhiteSpace(lineString[lineIndex]))
                                continue;

                            if (lineString[lineIndex] != key[keyIndex])
                                break;

                            keyIndex++;
                        }
                        // Keeps everything after the key, including leading whitespace: " 42" in
                        // the example above.
                        tournamentID = line.Substring(lineIndex);
                        success = true;
                        break;
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Looks for the beginning of the game -- an opening of
        /// of the following form:
        /// 
        /// Whisky_Row_KGN xy$(999) - Limit Hold'em
        /// </summary>
        /// <param name="options"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public override ArrayList ParseGames(string tournamentID,
            Options options, string text)
        {
            DateTime ticks = DateTime.Now;
            // Holds only the games that passed every validation.
            ArrayList games = new ArrayList();

            using (StringReader reader = new StringReader(text))
            {
                // Carries the line that follows an end-of-game line into the next outer pass. A
                // hand header right after an end marker then starts the next game instead of being
                // skipped. The outer loop runs while such a line is pending or the reader has more
                // text.
                string pendingLine = null;
                while (null != pendingLine || -1 != reader.Peek())
                {
                    int lineCount = 0;
                    // Each outer pass builds one game, stamped with the site ID found by
                    // ParseDescriptions.
                    Game game = new Game(PokerSiteManager, options);
                    game.SiteID = m_siteID;
                    string thisLine = pendingLine ?? reader.ReadLine();
                    pendingLine = null;
                    string nextLine = string.Empty;
                    // Stops reading once the hero has an action other than None. The next outer
                    // pass resumes from the reader and searches for a start line again, so the
                    // rest of that hand is passed over.
                    while (null != thisLine && (null == game.Hero || null == game.Hero.Action || Action.ActionType.None == game.Hero.Action.Type))
                    {
                        try
                        {
                            // Unlike ParseDescriptions, no TrimStart is applied here. thisLine is
                            // trimmed below, and nextLine reaches the parsers untrimmed.
                            nextLine = reader.ReadLine();

                            if (string.Empty == thisLine) continue;

                            lineCount++;

                            thisLine = thisLine.Trim(); // Hack. FTP starts texas holdem with a line that ends in a | (in addition, Poker Tracker format uses semicolons)

                            if (string.Empty == thisLine) continue;

                            // If we haven't found the title of the game yet, then do that first.
                            // At the beginning of the hand, there are txt and html log lines for the summary before the short report...
                            // So first search for the start of the game...
                            if (string.Empty == game.Name)
                            {
                                // Lines before a game start line are ignored. The first start
                                // parser that sets a name fixes the tournament ID, and the site ID
                                // falls back to m_siteID.
                                bool isGameFound = false;
                                foreach (GameLineParser gameLineParser in m_startGameParsers)
                                {
                                    if (gameLineParser.ParseLine(game, thisLine, nextLine) &&
                                        string.Empty != game.Name)
                                    {
                                        game.TournamentID = tournamentID;
                                        if (string.IsNullOrEmpty(game.SiteID))
                                        {
                                            game.SiteID = m_siteID;
                                        }

                                        isGameFound = true;
                                        lineCount = 0; // Reset the line count...
                                        break;
                                    }
                                }
                                // Not yet inside a game, so the line is dropped; the finally block
                                // still advances the reader.
                                if (!isGameFound) continue;
                            }

                            // Checked before the current line is parsed, so nothing after the
                            // hero's first action is read into this game.
                            if (null != game.Hero && null != game.Hero.Action && Action.ActionType.None != game.Hero.Action.Type)
                            {
                                break;
                            }

                            bool isGameEnd = false;
                            // End parsers only test the line and never change the game.
                            foreach (GameLineParser gameLineParser in m_endGameParsers)
                            {
                                if (gameLineParser.Matches(thisLine))
                                {
                                    isGameEnd = true;
                                    break;
                                }
                            }
                            if (isGameEnd)
                            {
                                // The line after the end may already be the next hand's header.
                                pendingLine = nextLine;
                                break;
                            }

                            // Non-action parsers get the first chance at a line. Only when none
                            // matches is the line split on commas, with each trimmed piece offered
                            // to the action parsers; "a, b" gives the pieces "a" and "b". Action
                            // pieces get no lookahead line.
                            if (!ParseNonAction(game, thisLine, nextLine))
                            {
                                string[] thisLineStrings = thisLine.Split(new string[] { "," }, StringSplitOptions.None);
                                foreach (string actionString in thisLineStrings)
                                {
                                    ParseAction(game, actionString.Trim(), null);
                                }
                            }

                            if (100 < lineCount++ && string.Empty == game.Name) return null;
                        }
                        finally
                        {
                            thisLine = nextLine;
                        }
                    }

                    // Only games with both a name and a description are validated. Each validator
                    // may fill in missing values; the first one to fail drops the game by
                    // continuing the outer loop. ValidateHero runs first because the hole-card and
                    // position checks use game.Hero.
                    if (game != null && !string.IsNullOrEmpty(game.Name) && !string.IsNullOrEmpty(game.Description))
                    {
                        // Validation section
                        if (!ValidateHero(game)) continue;
                        if (!ValidateHeroHoleCards(game)) continue;
                        if (!ValidateBlinds(game)) continue;
                        if (!ValidateKeyPlayerPositions(game)) continue;

                        game.TournamentID = tournamentID;
                        games.Add(game);
                    }
                } // end while (-1 != reader.Peek())
            } // end using (StringReader reader = new StringReader(text))

            // Accumulates the time spent in this call into a counter shared across calls.
            s_parseGameTicks += DateTime.Now.Subtract(ticks).Ticks;
            return games;
        }

        /// <summary>
        /// Derives a missing blind from the other: big blind 100 with small blind 0 gives small
        /// blind 50, and small blind 25 with big blind 0 gives big blind 50. The game fails only
        /// when both are zero.
        /// </summary>
        private bool ValidateBlinds(Game game)
        {
            bool isValid = true;
            if (0 == game.SmallBlind)
            {
                if (0 < game.BigBlind)
                {
                    game.SmallBlind = game.BigBlind / 2;
                }
                else isValid = false;
            }
            else if (0 == game.BigBlind)
            {
                game.BigBlind = 2 * game.SmallBlind;
            }
            return isValid;
        }

        /// <summary>
        /// When no hero is set, the first player named HERO in any case becomes the hero via
        /// HeroPlayerID. Returns whether game.Hero is non-null afterwards.
        /// </summary>
        private bool ValidateHero(Game game)
        {
            if (null == game.Hero)
            {
                foreach (Player player in game.Players)
                {
                    if ("HERO" == player.Name.ToUpper())
                    {
                        game.HeroPlayerID = player.Name;
                        break;
                    }
                }
            }
            return null != game.Hero;
        }

        private bool ValidateHeroHoleCards(Game game)
        {
            // A blank rank becomes "A". Cards that are already rank plus suit are kept; a card
            // without a suit gets a random one, and the two suits always differ.
            if (2 > game.HeroHoleCards.Length) return false;

            if (0 == game.HeroHoleCards[0].Length)
                game.HeroHoleCards[0] = "A";

            if (0 == game.HeroHoleCards[1].Length)
                game.HeroHoleCards[1] = "A";

            // Two-character cards count as rank plus suit and are left as they are.
            if (2 == game.HeroHoleCards[0].Length && 2 == game.HeroHoleCards[1].Length)
                return true;

            char suit1 = 2 == game.HeroHoleCards[0].Length ? game.HeroHoleCards[0][1] : DeckUtil.SUITS[_random.Next(DeckUtil.SUITS.Length - 1)];
            char suit2 = 2 == game.HeroHoleCards[1].Length ? game.HeroHoleCards[1][1] : DeckUtil.SUITS[_random.Next(DeckUtil.SUITS.Length - 1)];
            // Rerolls only the suit that was not fixed by the card. For "K" with "Qh", suit2 is
            // 'h', so suit1 is drawn again until it differs. When the first card carries the suit,
            // suit2 is rerolled instead.
            while (suit1 == suit2)
            {
                if (2 == game.HeroHoleCards[1].Length)
                    suit1 = DeckUtil.SUITS[_random.Next(DeckUtil.SUITS.Length - 1)];
                else
                    suit2 = DeckUtil.SUITS[_random.Next(DeckUtil.SUITS.Length - 1)];
            }

            if (2 != game.HeroHoleCards[0].Length)
                game.HeroHoleCards[0] = game.HeroHoleCards[0] + suit1;
            if (2 != game.HeroHoleCards[1].Length)
                game.HeroHoleCards[1] = game.HeroHoleCards[1] + suit2;

            return true;
        }

        /// <summary>
        /// Assigns first to act, small blind and big blind from players whose names are position
        /// labels, in any case. First to act prefers the earliest label present: UTG over CO over
        /// BTN/BUTTON over SB. The hero's parsed position is then applied with the same rules, and
        /// any remaining blinds fall back to seat order. Returns true only when all three IDs are
        /// non-empty.
        /// </summary>
        private bool ValidateKeyPlayerPositions(Game game)
        {
            foreach (Player player in game.Players)
            {
                switch (player.Name.ToUpper())
                {
                    // UTG always takes first to act, whatever was assigned before.
                    case "UTG":
                        {
                            game.FirstToActPlayerID = player.Name;
                            break;
                        }
                    // CO takes first to act unless a player named UTG already holds it.
                    case "CO":
                        {
                            if (!string.IsNullOrEmpty(game.FirstToActPlayerID) && "UTG" == game.FirstToActPlayerID)
                                break;
                            game.FirstToActPlayerID = player.Name;
                            break;
                        }
                    case "BTN":
                    case "BUTTON":
                        {
                            if (!string.IsNullOrEmpty(game.FirstToActPlayerID) && ("UTG" == game.FirstToActPlayerID || "CO" == game.FirstToActPlayerID))
                                break;
                            game.FirstToActPlayerID = player.Name;
                            break;
                        }
                    case "SB":
                        {
                            // SB becomes first to act only when no earlier position holds it, and
                            // it always becomes the small blind.
                            if (string.IsNullOrEmpty(game.FirstToActPlayerID) || "UTG" != game.FirstToActPlayerID && "CO" != game.FirstToActPlayerID && "BTN" != game.FirstToActPlayerID && "BUTTON" != game.FirstToActPlayerID)
                                game.FirstToActPlayerID = player.Name;

                            game.SmallBlindPlayerID = player.Name;
                            break;
                        }
                    case "BB":
                        {
                            game.BigBlindPlayerID = player.Name;
                            break;
                        }
                    // A player named HERO takes first to act only if nothing has claimed it yet.
                    case "HERO":
                        {
                            if (string.IsNullOrEmpty(game.FirstToActPlayerID))
                                game.FirstToActPlayerID = player.Name;
                            else if (player.Index == game.Players.Count - 2)
                                game.SmallBlindPlayerID = player.Name;
                            else if (player.Index == game.Players.Count - 2)
                                game.BigBlindPlayerID = player.Name;
                            break;
                        }
                    default:
                        break;
                }
            }

            // Applies the hero's position, taken from a parsed "heroposition" group, to game.Hero
            // with the same precedence as the name-based pass above.
            if (!string.IsNullOrEmpty(_heroPosition))
            {
                Player player = game.Hero;
                switch (_heroPosition)
                {
                    case "UTG":
                        {
                            game.FirstToActPlayerID = player.Name;
                            break;
                        }
                    case "CO":
                        {
                            if (!string.IsNullOrEmpty(game.FirstToActPlayerID) && "UTG" == game.FirstToActPlayerID)
                                break;
                            game.FirstToActPlayerID = player.Name;
                            break;
                        }
                    case "BTN":
                    case "BUTTON":
                        {
                            if (!string.IsNullOrEmpty(game.FirstToActPlayerID) && ("UTG" == game.FirstToActPlayerID || "CO" == game.FirstToActPlayerID))
                                break;
                            game.FirstToActPlayerID = player.Name;
                            break;
                        }
                    case "SB":
                        {
                            if (string.IsNullOrEmpty(game.FirstToActPlayerID) || "UTG" != game.FirstToActPlayerID && "CO" != game.FirstToActPlayerID && "BUTTON" != game.FirstToActPlayerID && "BTN" != game.FirstToActPlayerID)
                                game.FirstToActPlayerID = player.Name;

                            game.SmallBlindPlayerID = player.Name;
                            break;
                        }
                    case "BB":
                        {
                            game.BigBlindPlayerID = player.Name;
                            break;
                        }
                }
            }

            // Missing blinds default to seat order. With six players and no labels, the big blind
            // is players[5] and the small blind players[4]. With two players or fewer, the small
            // blind is not defaulted.
            if (string.IsNullOrEmpty(game.BigBlindPlayerID))
            {
                game.BigBlindPlayerID = ((Player)game.Players[game.Players.Count - 1]).Name;
            }
            if (2 < game.Players.Count && string.IsNullOrEmpty(game.SmallBlindPlayerID))
            {
                game.SmallBlindPlayerID = ((Player)game.Players[game.Players.Count - 2]).Name;
            }

            return 0 < game.FirstToActPlayerID.Length &&
                   0 < game.SmallBlindPlayerID.Length &&
                 0 < game.BigBlindPlayerID.Length;
        }

        /// <summary>
        /// Tries each non-action line parser in order, and the first match wins. The matched
        /// parser's pattern is run again to get named groups. These record the hero position and
        /// the hero name from a player line whose id is HERO. A match counts even when no groups
        /// come back.
        /// </summary>
        private bool ParseNonAction(Game game, string thisLine, string nextLine)
        {
            bool matched = false;
            foreach (LineParser lineParser in m_lineParsers)
            {
                if (lineParser is ActionLineParser) continue;

                if (lineParser.ParseLine(game, thisLine, nextLine))
                {
                    Hashtable groups = lineParser.ParseLine(thisLine, lineParser.Pattern);
                    if (null != groups && 0 < groups.Count)
                    {
                        if (groups.ContainsKey("heroposition"))
                        {
                            _heroPosition = groups["heroposition"].ToString();
                        }
                        if (lineParser is PlayerLineParser && groups.ContainsKey("id"))
                        {
                            if ("HERO" == groups["id"].ToString().ToUpper())
                            {
                                _heroName = groups["id"].ToString();
                            }
                        }
                    }
                    matched = true;
                    break;
                }
            }

            return matched;
        }

        /// <summary>
        /// The first action parser that accepts the piece ends the search. ParseGames ignores the
        /// result.
        /// </summary>
        private bool ParseAction(Game game, string thisLine, string nextLine)
        {
            bool matched = false;
            foreach (LineParser lineParser in m_lineParsers)
            {
                if (lineParser is ActionLineParser && lineParser.ParseLine(game, thisLine, nextLine))
                {
                    matched = true;
                    break;
                }
            }

            return matched;
        }
    }
}
