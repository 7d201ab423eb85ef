/*
 * Fetches hand histories from a web page for each hand number and reduces the HTML to plain hand
 * text. It follows the previous and next hand links on each page to reach neighbouring hands.
 * StartGrabbing polls every ten seconds until a minute passes with no new hand. Each poll starts
 * from the greatest hand ID seen so far, compared as strings. Hands are kept in memory keyed by ID
 * and rewritten, in sorted order, to a text file named after the tournament. The byte parser keeps
 * tag and in-hand state across read chunks and writes each page into one growing output buffer.
 */
using System;
using System.IO;	
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using log4net;

namespace SitNGoWizard
{
	/// <summary>
	/// Summary description for PokerNetworkHandGrabber.
	/// </summary>
	class PokerNetworkHandGrabber
	{
        static readonly ILog log = LogManager.GetLogger(typeof(PokerNetworkHandGrabber));

        const string URL = "https://www.pokernetwork.co.uk/games/handhistory/?gameCode=P4&handNumber=";
        /// <summary>
        /// Marks where the hand text begins on a page. Everything before it, outside tags, is
        /// dropped.
        /// </summary>
        const string START_GAME = "NO_LIMIT TEXAS_HOLDEM";
        /// <summary>
        /// Link text that follows '&lt;'; the hand number runs from its end to the closing quote.
        /// </summary>
        const string LINK_STRING = "a href=\"/games/handhistory/?gameCode=P4&handNumber=";
        const string BR_STRING = "br>";
        /// <summary>
        /// Ends the hand text on a page.
        /// </summary>
        const string SUMMARY = "SUMMARY";
        /// <summary>
        /// Output goes here when this folder exists; otherwise GrabHandHistory uses
        /// Util.GetDataFolder().
        /// </summary>
        const string HAND_HISTORY_FOLDER = @"E:\dalvoto\poker\test\parse\FullContactPoker\";

        /// <summary>
        /// Pages are read in chunks the size of this buffer. The output buffer doubles whenever
        /// fewer than three bytes of room remain, because one input byte can emit at most three
        /// output bytes.
        /// </summary>
        byte[] m_inputBuffer;
        byte[] m_outputBuffer; // hand history output
        
        /// <summary>
        /// Hand ID to hand text, kept across polls. A hand already stored keeps its first text.
        /// </summary>
        Hashtable m_handHistories;
        /// <summary>
        /// Cleared at the start of each poll; it stops the prev/next recursion from revisiting a
        /// page within one crawl.
        /// </summary>
        Hashtable m_visitedGameIDs;

        /// <summary>
        /// Time of the last poll that added a hand, which drives the one-minute stop in
        /// StartGrabbing.
        /// </summary>
        DateTime m_lastUpdatedTime;

        string m_tournamentID;
        /// <summary>
        /// Where each poll starts. It only moves to a greater ID by string comparison.
        /// </summary>
        string m_lastGameID;

        public PokerNetworkHandGrabber(string tournamentID, string anyGameID)
		{
            m_inputBuffer = new byte[8096];
            m_outputBuffer = new byte[8096];

            m_handHistories = new Hashtable();
            m_visitedGameIDs = new Hashtable();
            m_lastUpdatedTime = DateTime.Now;

            m_tournamentID = tournamentID;
            m_lastGameID = anyGameID;
		}

        public void StartGrabbing()
        {
            if (null == m_tournamentID || null == m_lastGameID)
                return;

            TimeSpan ts;
            for (; ; )
            {
                ts = DateTime.Now - m_lastUpdatedTime;
                // With ten-second sleeps, the Minutes component reaches 1 as soon as a full minute
                // has passed without a new hand.
                if (1 <= ts.Minutes)
                    break;

                if (GrabHandHistory())
                {
                    m_lastUpdatedTime = DateTime.Now;
                }
                System.Threading.Thread.Sleep(10000);
            }
            System.Console.WriteLine("Grabber thread exiting");
            System.Threading.Thread.CurrentThread.Abort();
        }

        /// <summary>
        /// Crawls outward from the furthest hand reached. When anything new was added, it rewrites
        /// the whole collection to the file.
        /// </summary>
        public bool GrabHandHistory()
        {
            m_visitedGameIDs.Clear();
            if (ReadHandHistory(m_lastGameID))
            {
                System.Console.WriteLine("Writing hand history");
                WriteHandHistories(Path.Combine(Directory.Exists(HAND_HISTORY_FOLDER) ? HAND_HISTORY_FOLDER : Util.GetDataFolder(), m_tournamentID + ".txt"));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Overwrites the file with every stored hand, ordered by ID as strings, so "100" sorts
        /// before "99". Writes nothing and returns false when no hands are stored.
        /// </summary>
        public bool WriteHandHistories(string filename)
        {
            if (0 == m_handHistories.Count) return false;

            using (TextWriter writer = new StreamWriter(filename))
            {
                ArrayList gameIDKeys = new ArrayList(m_handHistories.Keys);
                gameIDKeys.Sort();
                foreach (string gameID in gameIDKeys)
                {
                    writer.WriteLine(this.m_handHistories[gameID]);
                }
                writer.Close();
            }
            return true;
        }



        /// <summary>
        /// Reads one page, stores its hand text, and recurses into the previous and next hand links
        /// found on it. Returns true if this hand or any hand reached from it was added. Failures
        /// are logged and return false for this branch.
        /// </summary>
        bool ReadHandHistory(string gameID)
		{
            bool isAddedHand = false;
            if (m_visitedGameIDs.ContainsKey(gameID))
                return false;
            m_visitedGameIDs[gameID] = true;

			try
			{
                string prevGameID = string.Empty;
                string nextGameID = string.Empty;

                HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(URL + gameID);

                // Counts bytes written for this page. The buffer is shared across pages, so only
                // the first outputoffset bytes belong to the current hand.
                int outputoffset = 0;
                using (HttpWebResponse webResp = (HttpWebResponse)webReq.GetResponse())
                using (Stream inputStream = webResp.GetResponseStream())
                {
                int bytesRead = 0;
                // The tag and in-game state carry across read chunks.
                bool inTag = false;
                bool inGame = false;
                do
                {
                    bytesRead = inputStream.Read(m_inputBuffer, 0, m_inputBuffer.Length);
                    for (int i = 0; i < bytesRead; i++)
                    {
                        if (outputoffset + 3 > m_outputBuffer.Length)
                        {
                            Array.Resize(ref m_outputBuffer, m_outputBuffer.Length * 2);
                        }

                        // Bytes inside a tag are dropped until its closing '>'.
                        if (inTag)
                        {
                            if ('>' == m_inputBuffer[i])
                            {
                                inTag = false;
                                continue;
                            }
                        }
                        else if ('<' == m_inputBuffer[i])
                        {
                            inTag = true;
                            // A br tag becomes CRLF unless the output already ends a line.
                            // Skipping ahead leaves the loop on the tag's '>', which closes it.
                            if (IsEqual(BR_STRING, m_inputBuffer, i + 1))
                            {
                                if (0 < outputoffset && 10 != m_outputBuffer[outputoffset - 1])
                                {
                                    m_outputBuffer[outputoffset++] = 13;
                                    m_outputBuffer[outputoffset++] = 10;
                                }
                                i += BR_STRING.Length - 1;
                                continue;
                            }
                            else if (IsEqual(LINK_STRING, m_inputBuffer, i + 1))
                            {
                                // Links to lower hand IDs, by string comparison, become
                                // prevGameID; all others become nextGameID. The last such link on
                                // a page wins for each. A link to the current hand lands in
                                // nextGameID and is stopped by the visited table.
                                string myGameID = ParseGameIDFromLink(m_inputBuffer, i + 1);
                                if (0 > string.Compare(myGameID, gameID))
                                {
                                    prevGameID = myGameID;
                                }
                                else
                                {
                                    nextGameID = myGameID;
                                }
                                continue;
                            }
                            continue;
                        }
                        else if (!inGame)
                        {
                            // Only the marker's first byte is written here; its remaining bytes
                            // are copied by the in-hand branch, so the marker text starts the
                            // output.
                            if (IsEqual(START_GAME, m_inputBuffer, i))
                            {
                                m_outputBuffer[outputoffset++] = (byte)START_GAME[0];
                                inGame = true;
                                continue;
                            }
                        }
                        else
                        {
                            // In-hand reformatting: &nbsp; becomes a space, ", " and "." end the
                            // line, runs of whitespace collapse, and "SUMMARY" ends the current
                            // chunk.
                            if (i + 5 < bytesRead &&
                                '&' == m_inputBuffer[i] &&
                                'n' == m_inputBuffer[i + 1] &&
                                'b' == m_inputBuffer[i + 2] &&
                                's' == m_inputBuffer[i + 3] &&
                                'p' == m_inputBuffer[i + 4] &&
                                ';' == m_inputBuffer[i + 5])
                            {
                                m_outputBuffer[outputoffset++] = 32;
                                i += 5;
                                continue;
                            }
                            else if (i + 1 < bytesRead &&
                                ',' == m_inputBuffer[i] &&
                                ' ' == m_inputBuffer[i + 1])
                            {
                                m_outputBuffer[outputoffset++] = m_inputBuffer[i];
                                m_outputBuffer[outputoffset++] = 13;
                                m_outputBuffer[outputoffset++] = 10;
                                i++;
                                continue;
                            }
                            else if ('.' == m_inputBuffer[i])
                            {
                                m_outputBuffer[outputoffset++] = m_inputBuffer[i];
                                m_outputBuffer[outputoffset++] = 13;
                                m_outputBuffer[outputoffset++] = 10;
                                continue;
                            }
                            else if (32 == m_inputBuffer[i] ||
                                9 == m_inputBuffer[i])
                            {
                                if (0 < outputoffset && 10 != m_outputBuffer[outputoffset - 1])
                                {
                                    m_outputBuffer[outputoffset++] = m_inputBuffer[i];
                                }
                                continue;
                            }
                            else if (10 == m_inputBuffer[i])
                            {
                                if (0 < outputoffset && 10 != m_outputBuffer[outputoffset - 1])
                                {
                                    m_outputBuffer[outputoffset++] = 13;
                                    m_outputBuffer[outputoffset++] = 10;
                                }
                                continue;
                            }
                            else if (13 == m_inputBuffer[i])
                            {
                                if (0 < outputoffset && 10 != m_outputBuffer[outputoffset - 1])
                                {
                                    m_outputBuffer[outputoffset++] = 13;
                                }
                                continue;
                            }
                            else if (IsEqual(SUMMARY, m_inputBuffer, i))
                            {
                                inGame = false;
                                i = bytesRead;
                                continue;
                            }
                            else
                            {
                                m_outputBuffer[outputoffset++] = m_inputBuffer[i];
                                continue;
                            }
                        }
                    }
                }
                while (0 < bytesRead);
                }

                System.Console.WriteLine("Parse: gameID={0}, prevGameID={1}, nextGameID={2}", gameID, prevGameID, nextGameID);
                // If we have read some hand text to process, store it in the hand history hash.
                if (0 < outputoffset && !m_handHistories.ContainsKey(gameID))
                {
                    System.Console.WriteLine("Adding hand {0}", gameID);
                    // Decodes the written bytes as ASCII, so any non-ASCII byte becomes '?'.
                    m_handHistories[gameID] = Encoding.ASCII.GetString(m_outputBuffer, 0, outputoffset);
                    if (0 > string.Compare(m_lastGameID, gameID))
                    {
                        m_lastGameID = gameID;
                    }
                    isAddedHand = true;
                }

                // now load the prev and next hands if we don't have them...
                if (string.Empty != prevGameID &&
                    !m_handHistories.ContainsKey(prevGameID))
                {
                    // The previous hand is fetched only when it is not already stored.
                    if (ReadHandHistory(prevGameID))
                    {
                        isAddedHand = true;
                    }
                }
                // The next hand is followed even when already stored, so a poll starting at the
                // furthest hand can reach hands added after it. The visited table still prevents
                // repeats within one poll.
                if (string.Empty != nextGameID)
                {
                    if (ReadHandHistory(nextGameID))
                    {
                        isAddedHand = true;
                    }
                }
			}
			catch (Exception ex)
			{
                log.Warn(ex.Message);
                return false;
			}
            return isAddedHand;
		}

        /// <summary>
        /// Compares each character with a byte by numeric value, so it matches single-byte ASCII
        /// text only. The bounds are checked against the whole buffer length.
        /// </summary>
        static bool IsEqual(string str, byte[] bytes, int byteOffset)
        {
            if (byteOffset < 0 || byteOffset + str.Length > bytes.Length)
            {
                return false;
            }
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] != bytes[i + byteOffset])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads from just past the link prefix up to the closing quote, stopping at 64 characters
        /// or at the end of the buffer. For example, a link ending in "handNumber=12345\"" gives
        /// "12345".
        /// </summary>
        static string ParseGameIDFromLink(byte[] bytes, int byteOffset)
        {
            char[] chars = new char[64];

            int i = 0;
            while (i < chars.Length &&
                   i + byteOffset + LINK_STRING.Length < bytes.Length &&
                   '\"' != bytes[i + byteOffset + LINK_STRING.Length])
            {
                chars[i] = (char)bytes[i + byteOffset + LINK_STRING.Length];
                i++;
            }
            return new string(chars, 0, i);
        }
	}
}
