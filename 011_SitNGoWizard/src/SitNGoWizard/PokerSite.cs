/*
 * Shared base for the poker site classes: it holds the site ID, parser and options, and answers
 * where hand histories are stored and whether any exist. The hand-history root is AppFolder plus
 * "HandHistory", or the same folder under DataFolder when that is missing. Each immediate
 * subfolder of the root is treated as a user ID. HasHandHistories() walks those IDs and calls
 * HasHandHistories(userID), which first uses the subclass's GetHandHistoryFolders and then falls
 * back to the root plus the user ID. Exceptions are logged and turned into an empty string, null
 * or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SitNGoWizard
{
    public class PokerSite : IPokerSite
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(IPokerSite));

        private string m_siteID;

        /// <summary>
        /// The notes probe cache that subclasses fill on first use; both flags start false, so each
        /// new instance probes again.
        /// </summary>
        protected bool m_searchedForPlayerNotesFile;
        protected bool m_canEditPlayerNotes;

        private IParser m_parser = null;
        protected Options m_options = null;

        public PokerSite(string siteID, IParser parser, Options options)
        {
            m_siteID = siteID;
            m_parser = parser;
            m_options = options;
            m_searchedForPlayerNotesFile = false;
            m_canEditPlayerNotes = false;
        }

        public override string ID
        {
            get { return m_siteID; }
        }        

        public override string GetHandHistoryFolder()
        {
            string folder = string.Empty;

            try
            {
                string appFolder = AppFolder;
                if (string.Empty == appFolder)
                {
                    return string.Empty;
                }

                // An app folder that already contains "HandHistory" anywhere in its path is taken
                // as the root itself; otherwise "C:\Party\" becomes "C:\Party\HandHistory\".
                if (appFolder.Contains("HandHistory"))
                {
                    folder = appFolder;
                }
                else
                {
                    folder = appFolder + "HandHistory\\";
                }

                // An empty result means neither location exists, and callers test for exactly that
                // value.
                if (!System.IO.Directory.Exists(folder))
                {
                    // If 'HandHistory' folder doesn't exist in the app folder, try the data folder
                    folder = System.IO.Path.Combine(DataFolder, "HandHistory\\");
                    if (!System.IO.Directory.Exists(folder))
                    {
                        folder = string.Empty; // It doesn't exist!
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
            }

            return folder;
        }

        public override string[] GetHandHistoryUserIDs()
        {
            try
            {
                string handHistoryFolder = GetHandHistoryFolder();

                if (string.Empty == handHistoryFolder)
                {
                    return null;
                }

                // Each immediate subfolder counts as one user, so the returned array has one ID
                // per subfolder, in the order GetDirectories returns them.
                string[] folders = System.IO.Directory.GetDirectories(handHistoryFolder);
                if (null == folders || 0 == folders.Length)
                {
                    return null;
                }

                string[] userIDs = new string[folders.Length];
                int i = 0;
                foreach (string folder in folders)
                {
                    int lastSlash = folder.LastIndexOf('\\');
                    if (folder.Length > lastSlash)
                    {
                        userIDs[i++] = folder.Substring(lastSlash + 1);
                    }
                }

                return userIDs;
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
            }

            return null;
        }

        public override bool HasHandHistories(string userID)
        {
            try
            {
                // Subclasses group a user's histories into session subfolders; any one subfolder
                // with files makes this true.
                string[] handHistoryFolders = GetHandHistoryFolders(userID);
                if (null == handHistoryFolders || 0 == handHistoryFolders.Length)
                {
                    // If no user specific folder was found (Skins), try the given user folder
                    if (string.Empty == GetHandHistoryFolder())
                    {
                        return false;
                    }

                    // With an empty user ID this checks for files directly in the root; a missing
                    // user folder throws and is logged, giving false.
                    string folder = GetHandHistoryFolder() + userID + "\\";
                    string[] files = System.IO.Directory.GetFiles(folder);
                    return ((null != files) && (0 < files.Length));
                }

                foreach (string folder in handHistoryFolders)
                {
                    string[] files = System.IO.Directory.GetFiles(folder);
                    if (null != files && 0 < files.Length)
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
            }

            return false;
        }

        public override bool HasHandHistories()
        {
            try
            {
                // With no user subfolders, the empty user ID makes the per-user check look for
                // files in the root itself.
                string[] userIDs = GetHandHistoryUserIDs();
                if (null == userIDs || 0 == userIDs.Length)
                {
                    return HasHandHistories(string.Empty);
                }

                foreach (string userID in userIDs)
                {
                    if (HasHandHistories(userID))
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
            }

            return false;
        }

        public override IParser Parser
        {
            get { return m_parser; }
        }

        /// <summary>
        /// Sorts in place, newest last-write time first; the caller's array is reordered.
        /// </summary>
        protected void SortFolders(string[] folders)
        {
            System.Collections.IComparer myComparer = new FolderComparer();
            Array.Sort(folders, myComparer);
        }

        public class FolderComparer : System.Collections.IComparer
        {
            int System.Collections.IComparer.Compare(Object x, Object y)
            {
                DateTime xx = System.IO.Directory.GetLastWriteTime((string)x);
                DateTime yy = System.IO.Directory.GetLastWriteTime((string)y);
                // Arguments are swapped so the sort is descending: a folder written more recently
                // compares as smaller and comes first.
                return yy.CompareTo(xx);
            }
        }
    }
}
