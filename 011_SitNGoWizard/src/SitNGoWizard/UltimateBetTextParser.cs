/*
 * Splits a block of hand-history text into Game objects, one per tournament record, reading it
 * line by line with one line of lookahead. For each game it discards text until a start parser
 * sets a name, then feeds lines to a shared list of line parsers. Feeding stops when the hero has
 * an action other than None or an end parser matches. Lines holding several ". "-separated
 * sentences are parsed one sentence at a time, and an unfinished trailing fragment is joined to
 * the next line. Each matching line parser moves one step toward the front of that shared list, so
 * its order changes as parsing goes on.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;

// for ulitimate bet poker hand description format: http://www2.ultimatebet.com/ultimate_support/main.jsp?doc=handhistoryformat

namespace SitNGoWizard
{
    class UltimateBetTextParser : TextParser
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(UltimateBetTextParser));

        public UltimateBetTextParser(IPokerSiteManager pokerSiteManager, Options options) : base
            (SitNGoWizard.Properties.Resources.UltimateBetParser, pokerSiteManager, options) { }

        override public string FileExtension
        {
            get
            {
                return "txt";
            }
        }

        /// <summary>
        /// Hands the line to the first parser in m_lineParsers that accepts it, then moves that
        /// parser up one slot, so parsers that match often are tried earlier on later lines; a
        /// parser already at index 0 stays put, and a line no parser accepts is ignored.
        /// </summary>
        private void ParseLine(Game game, string line, string nextLine)
        {
            foreach (LineParser parser in m_lineParsers)
            {
                if (parser.ParseLine(game, line, nextLine))
                {
                    int index = m_lineParsers.IndexOf(parser);
                    if (0 >= index)
                    {
                        break;
                    }

                    // The loop must stop right after this move, because the list is being
                    // enumerated while it changes.
                    m_lineParsers.Remove(parser);
                    m_lineParsers.Insert(index - 1, parser);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns a list of Game objects; tournamentID is not read here, and options is handed to
        /// each new Game.
        /// </summary>
        public override ArrayList ParseGames(string tournamentID, Options options, string text)
        {
            DateTime startTime = DateTime.Now;

            ArrayList result = new ArrayList();

            using (StringReader reader = new StringReader(text))
            {
                // Holds the lookahead line already read when the previous game stopped, so the
                // next game starts from it instead of losing it.
                string pendingLine = null;
                while (null != pendingLine || -1 != reader.Peek())
                {
                    int lineCount = 0;

                    Game game = new Game(this.PokerSiteManager, options);    // each game here is a tournament
                    game.SiteID = m_siteID;

                    string hand = string.Empty;

                    string line = (null != pendingLine) ? pendingLine : reader.ReadLine();
                    pendingLine = null;
                    string nextLine = string.Empty;
                    // Besides the breaks below, the loop ends when input runs out or the hero's
                    // action becomes something other than None; that is rechecked after every
                    // parsed line.
                    while (null != line && (null == game.Hero || null == game.Hero.Action || Action.ActionType.None == game.Hero.Action.Type))
                    {
                        // The finally block moves line to the lookahead on every exit path,
                        // including each continue, so skipping a line never stalls the loop.
                        try
                        {
                            nextLine = reader.ReadLine();
                            // Empty lines are skipped before counting; whitespace-only lines are
                            // counted, then skipped once trimmed.
                            if (string.Empty == line) { continue; }

                            lineCount++;
                            line = line.Trim();
                            if (string.Empty == line) { continue; }

                            // keep reading until we find the start of the game
                            if (string.Empty == game.Name)
                            {
                                // Once a start parser sets the name, that same line still falls
                                // through to the checks and parsing below.
                                bool found = false;
                                foreach (GameLineParser parser in m_startGameParsers)
                                {
                                    if (parser.ParseLine(game, line, nextLine) && string.Empty != game.Name)
                                    {
                                        found = true;
                                        lineCount = 0;
                                        break;
                                    }
                                }

                                if (false == found)
                                {
                                    continue;
                                }                                
                            }

                            // if we found the hero action, we're done
                            if ( (null != game.Hero) && (null != game.Hero.Action) && (Action.ActionType.None != game.Hero.Action.Type) )
                            {
                                break;
                            }

                            bool isend = false;
                            // A line matching an end parser stops this game without being parsed,
                            // and the finally still moves past it.
                            foreach ( GameLineParser parser in m_endGameParsers )
                            {
                                if ( parser.Matches(line) )
                                {
                                    isend = true;
                                    break;
                                }
                            }

                            if ( isend )
                            {
                                break;
                            }

                            // Example: "A folds. B calls. C" splits into three pieces; the last
                            // lacks a final period, so "A folds" and "B calls" are parsed and "C"
                            // is kept in hand. If the next line is "raises 20", the branch below
                            // parses "C raises 20".
                            string[] sentences = line.Split(new string[] { ". " }, StringSplitOptions.None);
                            if (1 < sentences.Length)
                            {
                                int index = sentences.Length - 1;
                                string leftOver = sentences[index].Trim();
                                // A last piece ending in a period is complete, so index covers
                                // every piece and nothing is carried over.
                                if ( leftOver.EndsWith(".") )
                                {
                                    index++;
                                    leftOver = string.Empty;
                                }

                                for ( int i = 0; i < index; i++ )
                                {
                                    string sentence = sentences[i];
                                    string cur = string.Empty;
                                    // A fragment carried from the previous line is joined only to
                                    // the first sentence of this one.
                                    if (string.Empty != hand)
                                    {
                                        cur = hand.Trim() + " " + sentence.Trim();
                                        hand = string.Empty;
                                    }
                                    else
                                    {
                                        cur = sentence.Trim();
                                    }

                                    ParseLine(game, cur, null);
                                }

                                if (0 < leftOver.Length)
                                {
                                    hand = leftOver;
                                }
                            }
                            else if (1 == sentences.Length && string.Empty != hand )
                            {
                                string combined = hand.Trim() + " " + sentences[0].Trim();
                                hand = string.Empty;

                                ParseLine(game, combined, null);
                            }
                            else
                            {
                                // Only lines with no ". " are parsed together with the lookahead
                                // line; sentence pieces get null instead.
                                ParseLine(game, line, nextLine);
                            }

                            if (lineCount++ > 100 && string.Empty == game.Name)
                            {
                                // fallback -- we spun too long and didn't get anywhere so just get out of here
                                return null;
                            }
                        }
                        finally
                        {
                            line = nextLine;
                        }
                    }

                    // The line already read ahead belongs to the next game.
                    pendingLine = line;

                    // Games lacking a name, a description or a hero are dropped without notice,
                    // for example trailing text that never reached a start line.
                    if (string.Empty != game.Name &&
                        string.Empty != game.Description &&
                        null != game.Hero )
                    {
                        result.Add(game);
                    }
                }
            }

            // Adds this call's elapsed wall-clock ticks to s_parseGameTicks, which keeps summing
            // across calls.
            s_parseGameTicks += DateTime.Now.Subtract(startTime).Ticks;

            return result;
        }
    }
}
