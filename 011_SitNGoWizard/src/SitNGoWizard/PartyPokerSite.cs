/*
 * Connects the wizard to a PartyPoker install: it locates the client folder, lists per-user
 * hand-history subfolders newest first, and reads and writes player notes. Notes live in Notes.txt
 * in the client folder, one "name~notes>" line per player, with line breaks inside a note stored
 * as tabs. CanEditPlayerNotes probes that file once and caches the answer in the base class flags,
 * and both note methods rely on it or on the file opening. SetPlayerNotes rewrites the whole file
 * through a temporary copy in the data folder and then copies it over the original.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.IO;

namespace SitNGoWizard
{
    class PartyPokerSite : PokerSite
    {
        public PartyPokerSite(IParser parser, Options options)
            : base("Party", parser, options)
        {
        }

        public override string AppFolder
        {
            get
            {
                string appFolder = string.Empty;
        try
        {
          // The options entry is read and written back in the same way as for the other site,
          // under its own key, so a folder found once is reused.
          string detectedFolder = m_options["applicationFolderParty"].ToString();
          if (string.Empty != detectedFolder && System.IO.Directory.Exists(detectedFolder))
          {
            appFolder = detectedFolder;
          }
          else
          {
            string partyGaming = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\PartyGaming\\PartyPoker\\";
            if (System.IO.Directory.Exists(partyGaming))
            {
              appFolder = partyGaming;
              m_options["applicationFolderParty"] = partyGaming;
            }
          }
        }
        catch (Exception)
        {
        }
        if (!appFolder.EndsWith("\\"))
        {
          appFolder += "\\";
        }
        return appFolder;
      }
    }

        public override string AppIcon
        {
            get { return "partypoker"; }
        }

        /// <summary>
        /// Returns null for an empty user ID so that HasHandHistories falls back to looking in the
        /// user folder itself; exceptions from a missing user folder are not caught here and reach
        /// the caller.
        /// </summary>
        public override string[] GetHandHistoryFolders(string userID)
        {
            if (string.Empty == userID)
            {
                return null;
            }

            string folder = string.Format("{0}{1}\\", GetHandHistoryFolder(), userID);
            string[] retVal = System.IO.Directory.GetDirectories(folder);

            // Orders subfolders newest-written first through FolderComparer, so callers see recent
            // sessions before older ones.
            SortFolders(retVal);

            ArrayList folders = new ArrayList();
            foreach (string dir in retVal)
            {
                // Only subfolders with at least one file directly inside are kept; empty ones are
                // dropped while the sorted order is preserved.
                if (0 < System.IO.Directory.GetFiles(dir).Length)
                {
                    folders.Add(dir);
                }
            }

            return (string[])folders.ToArray(typeof(string));
        }

        public override string[] GetHandHistoryFolderIDs(string userID)
        {
            string[] folders = GetHandHistoryFolders(userID);
            if (null == folders || 0 == folders.Length)
            {
                return null;
            }

            string[] retVal = new string[folders.Length];

            for (int i = 0; i < folders.Length; i++)
            {
                // Keeps only the last path segment, e.g. "...\HandHistory\alice\tourneys" gives
                // "tourneys"; the folders carry no trailing backslash, so the segment is never
                // empty.
                retVal[i] = folders[i].Substring(folders[i].LastIndexOf('\\') + 1);
            }

            return retVal;
        }

        public override string PlayerNotesFile
        {
            get
            {
                return AppFolder + "Notes.txt";
            }
        }

        public override bool CanEditPlayerNotes
        {
            get
            {
                // The probe result is cached per instance in the base class fields, so a notes
                // file created or removed later is not noticed.
                if (m_searchedForPlayerNotesFile)
                    return m_canEditPlayerNotes;

                try
                {
                    // Try to read the Notes file, if we can't then we can't take notes
                    System.IO.StreamReader sr = new System.IO.StreamReader(PlayerNotesFile);
                    sr.Close();
                    m_canEditPlayerNotes = true;
                }
                catch (Exception)
                {
                    m_canEditPlayerNotes = false;
                }

                m_searchedForPlayerNotesFile = true;
                return m_canEditPlayerNotes;
            }
        }

        public override string GetPlayerNotes(string playerName)
        {
            if (!CanEditPlayerNotes)
            {
                return string.Empty;
            }

            string playerNotes = string.Empty;

            try
            {
                System.IO.StreamReader sr = new System.IO.StreamReader(PlayerNotesFile);
                string line = string.Empty;
                while ((line = sr.ReadLine()) != null)
                {
                    // The tilde is part of the match, so asking for "bob" does not pick up a line
                    // for "bobby"; only the first matching line is used.
                    if (line.StartsWith(playerName + "~"))
                    {
                        playerNotes = line.Substring(playerName.Length + 1);
                        // Drops the closing '>' and turns tabs back into line breaks, e.g.
                        // "bob~tight\tpassive>" yields "tight\r\npassive"; a bare "bob~" line
                        // throws here and the caught exception leaves an empty result.
                        playerNotes = playerNotes.Remove(playerNotes.Length - 1);
                        playerNotes = playerNotes.Replace("\t", "\r\n");
                        break;
                    }
                }

                sr.Close();
            }
            catch (Exception)
            {
            }

            return playerNotes;
        }

        public override void SetPlayerNotes(string playerName, string notes)
        {
            try
            {
                // Line breaks become tabs because each player's note must fit on one line of the
                // notes file.
                notes = notes.Replace("\r\n", "\t");

                string tempFilename = Util.GetDataFolder() + "TempNotes.txt";

                System.IO.StreamReader sr = new System.IO.StreamReader(PlayerNotesFile);
                System.IO.StreamWriter sw = new System.IO.StreamWriter(tempFilename);

                string line = string.Empty;
                bool foundPlayer = false;
                while ((line = sr.ReadLine()) != null)
                {
                    // The existing entry is replaced by the first match, and any later lines for
                    // the same player are dropped. Otherwise the new entry goes before the first
                    // line that compares greater than the name, which keeps a sorted file sorted:
                    // with "al~" and "cy~" lines, "bob" is written between them.
                    if (line.StartsWith(playerName + "~"))
                    {
                        if (!foundPlayer)
                        {
                            sw.WriteLine("{0}~{1}>", playerName, notes);
                            foundPlayer = true;
                        }
                    }
                    else if (0 < string.Compare(line, playerName))
                    {
                        if (!foundPlayer)
                        {
                            sw.WriteLine("{0}~{1}>", playerName, notes);
                            foundPlayer = true;
                        }
                        sw.WriteLine(line);
                    }
                    else
                    {
                        sw.WriteLine(line);
                    }
                }

                // No line sorted after the name and no entry existed, so the note is appended at
                // the end.
                if (!foundPlayer)
                {
                    sw.WriteLine("{0}~{1}>", playerName, notes);
                }

                // Both files are closed before the copy, because the copy needs the notes file and
                // the temporary file released; any exception along the way is swallowed, and the
                // notes file changes only if the copy is reached.
                sw.Close();
                sr.Close();

                // Overwrite the notes with the new file
                System.IO.File.Copy(tempFilename, PlayerNotesFile, true);

                // Remove the temporary file
                System.IO.File.Delete(tempFilename);
            }
            catch (Exception)
            {
            }
        }
    }
}
