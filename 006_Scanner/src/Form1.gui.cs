/*
 * Runs two BackgroundWorker table scans for Form1 and feeds the tables they find to
 * QueryForPlayer2. bwScanIP_DoWork either walks the lobby one table at a time through the ...IP
 * helpers, or, when server-side scanning is on, asks HEM_SERVER2.HEMService1 once per scan profile
 * and parses the Base64 reply. bwScanOG_DoWork walks tables through the OnGame.OnGame helpers for
 * each profile. In the client walks each row is split on ';' into a Table, checked by
 * MeetScanFilter, CheckPlayerCount and CheckWaitlistCount, and the player list is then polled
 * until it appears or changes. Both workers report percentages to the progress bar, stop on
 * CancellationPending and call CheckButtonStates when they finish.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.IO;
using System.Drawing.Drawing2D;
using OnGame;
using System.Threading;

namespace Scanner
{
    public partial class Form1
    {
        /// <summary>
        /// Runs on the worker thread. The return at the end of the client branch means a single run
        /// takes either the client walk or the server request, never both.
        /// </summary>
        private void bwScanIP_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            SortableBindingList<ScanProfile> profiles = GetScanProfile(PokerRoom.iPoker);
            // The worker is not on the UI thread, so the button image is swapped through
            // BeginInvoke and the scan does not wait for it.
            pbScanIPoker.BeginInvoke((MethodInvoker)delegate { pbScanIPoker.BackgroundImage = global::Scanner.Properties.Resources.stop; });
            // Shared text buffer that the IP helpers write into. It is cleared with Length = 0
            // before each reuse so that old text does not leak into the next split.
            StringBuilder m = new StringBuilder(500);
            PokerGame g = GetGame();
            TStruc htype = TStruc.NL;
            int tableIndex = -1;

            // When server-side scanning is not allowed, the flag is forced off and saved, so the
            // client branch below always runs.
            if (!Global.g_AllowSSS)
            {
                Global.m_stProfile.m_IPNServerSide = false;
                Global.WriteMyBoolSetting("ST_IPNSERVER", false);
            }

            if (!Global.m_stProfile.m_IPNServerSide)
            {
                // Called before any lobby query in this branch.
                setHandlesIP();

                // Version 3 walks a known table count by index. Every other version walks until
                // the selected table stops changing.
                int version = GetIPokerVersion();

                int j = 0;
                int i = 0;

                // Placeholder table whose name is "N/A", so the first real row never matches it in
                // the unchanged-table check of the non-3 walk.
                Table tx = new Table(PokerRoom.None, "N/A", TStruc.DontCare, "0/0", "0/0", "0",
                    "0", g, "0");

                SelectFirstTableIP();
                // jj is never cleared; the non-3 walk ends only through its break statements.
                bool jj = true;
                int trycount = 0;
                bool first = true;
                if (version == 3)
                {
                    // With a count of 0 the loop body never runs, so the divisions by tablecount
                    // below cannot divide by zero.
                    int tablecount = GetNumTablesInLobbyIP();

                    for (int fd = 0; fd < tablecount; fd++)
                    {
                        try
                        {
                            // After a table is fully read, the code has already advanced the lobby
                            // and set first to true, so this skips a second advance. After a
                            // filtered-out row first stays false, and the lobby advances here.
                            if (!first)
                                SelectNextTableIP();
                            first = false;

                            tableIndex = GetSelectedTableIndexIP();
                            GetTableAtIP(tableIndex, m);
                            // Split the row on ';'. It needs at least nine fields; a shorter row
                            // throws and is logged by the catch at the end of the iteration.
                            string[] k = m.ToString().Split(';');
                            m.Length = 0;
                            // Rows whose fourth field begins with "0" (for example "0/6") are
                            // skipped without a player query.
                            if (!k[3].StartsWith("0"))
                            {
                                // The game and structure are matched by substring in the fifth
                                // field. If nothing matches, g and htype keep the values from the
                                // previous table, or GetGame and NL for the first one.
                                if (k[4].Contains("em NL"))
                                {
                                    g = PokerGame.Holdem;
                                    htype = TStruc.NL;
                                }
                                else if (k[4].Contains("a PL"))
                                {
                                    g = PokerGame.Omahahi;
                                    htype = TStruc.PL;
                                }
                                else if (k[4].Contains("HL PL"))
                                {
                                    g = PokerGame.Omahahilo;
                                    htype = TStruc.PL;
                                }
                                else if (k[4].Contains("em Lim"))
                                {
                                    g = PokerGame.Holdem;
                                    htype = TStruc.FL;
                                }

                                // Field 1 is not used; field 8 becomes the currency.
                                tx = new Table(PokerRoom.iPoker, k[0], htype, k[2], k[3], k[5],
                                        k[6], g, k[7]);
                                tx.Currency = k[8];

                                // continue also skips the progress report and the cancellation
                                // check for this row.
                                if (!MeetScanFilter(ref tx, ref profiles))
                                    continue;

                                try
                                {
                                    // "3/6" gives "3", which gives 3. With no '/', Substring
                                    // throws, the catch swallows it, and the table is kept without
                                    // a player-count check.
                                    string pp = tx.Players.Substring(0, tx.Players.IndexOf('/'));
                                    int playerCount = Convert.ToInt32(pp);
                                    if (!CheckPlayerCount(playerCount))
                                        continue;
                                }
                                catch
                                {
                                }

                                try
                                {
                                    // A non-numeric or slash-less player string throws here before
                                    // CheckWaitlistCount runs, so such a table also skips the
                                    // waitlist check.
                                    string wl = tx.Players.Substring(0, tx.Players.IndexOf('/'));
                                    int ppp = Convert.ToInt32(wl);

                                    if (!CheckWaitlistCount(tx.Waitlist))
                                        continue;
                                }
                                catch
                                {
                                }

                                // An empty reply splits to a single empty field. The loop retries
                                // up to 30 times at 200 ms, about six seconds, until the first
                                // field has text.
                                GetPlayerListIP(m);
                                string[] plist = m.ToString().Split(';');
                                int f = 0;
                                bool ok = false;
                                while (!ok && f < 30)
                                {
                                    GetPlayerListIP(m);
                                    plist = m.ToString().Split(';');
                                    if (plist[0].Length != 0)
                                        ok = true;
                                    else
                                    {
                                        f++;
                                        Thread.Sleep(200);
                                    }
                                }
                                // Advance now and mark first, so the next iteration reads this new
                                // table without advancing again.
                                SelectNextTableIP();
                                first = true;

                                // Only lists with at least two fields are queried; names start at
                                // index 0.
                                if (plist.Length > 1)
                                    QueryForPlayer2(plist, 0, ref tx, PokerRoom.iPoker, Global.m_stProfile.m_MultiFetch);
                            }
                            try
                            {
                                // For example, fd 3 of 12 tables reports 25. On cancel, fd is
                                // pushed past the end so the for loop ends.
                                worker.ReportProgress(fd * 100 / tablecount);
                                if (worker.CancellationPending)
                                {
                                    e.Cancel = true;
                                    fd = tablecount + 1;
                                }
                            }
                            catch (Exception ex) { }
                        }
                        catch (Exception ex)
                        {
                            // An exception here only skips this table; the walk goes on with the
                            // next index.
                            Global.m_Log.AddToLog("Scan Error IP3: " + ex.ToString() + "\n", true);
                        }
                    }
                }
                else
                    while (jj)
                    {
                        // j counts reads in a row that returned the same table name. The sixth
                        // repeat ends the walk, which is taken to mean the end of the lobby list.
                        if (j > 5)
                            break;

                        if (!first)
                            SelectNextTableIP();
                        try
                        {
                            m.Length = 0;

                            // A false return means nothing was read. The else branch reselects and
                            // retries.
                            if (getSelectedTableIP(m))
                            {
                                first = false;

                                try
                                {
                                    // The total is unknown here, so progress wraps through 0–99 as
                                    // i, the number of tables queried, grows.
                                    worker.ReportProgress(i % 100);
                                    if (worker.CancellationPending)
                                    {
                                        e.Cancel = true;
                                        break;
                                    }
                                }
                                catch (Exception ex) { }

                                // A successful read resets the failed-read counter.
                                trycount = 0;

                                string[] k = m.ToString().Split(';');
                                m.Length = 0;

                                // A repeat of the last name counts toward j and moves on. The
                                // lobby is advanced at the loop top because first is now false.
                                if (k[0] == tx.Name)
                                {
                                    j++;
                                    continue; // table didnt change
                                }

                                j = 0;

                                // In this layout the structure is read from field 7, and g is
                                // never changed, so it keeps the GetGame value. If no pattern
                                // matches, htype keeps its last value.
                                if (k[7].Contains("NL") || k[7].Contains("em N"))
                                    htype = TStruc.NL;
                                else if (k[7].Contains("em L"))
                                    htype = TStruc.FL;
                                else if (k[7].Contains(" P")) htype = TStruc.PL;

                                // The field order differs from version 3: fields 4, 5 and 6 are
                                // used here instead of 5, 6 and 7.
                                tx = new Table(PokerRoom.iPoker, k[0], htype, k[2], k[3], k[4],
                                        k[5], g, k[6]);
                                tx.Currency = k[8];

                                // Skips tables whose player string begins with "0".
                                if (!tx.Players.StartsWith("0"))
                                {
                                    if (MeetScanFilter(ref tx, ref profiles))
                                    {
                                        try
                                        {
                                            string pp = tx.Players.Substring(0, tx.Players.IndexOf('/'));
                                            int playerCount = Convert.ToInt32(pp);
                                            if (!CheckPlayerCount(playerCount))
                                                continue;
                                        }
                                        catch
                                        {
                                        }

                                        try
                                        {
                                            string wl = tx.Players.Substring(0, tx.Players.IndexOf('/'));
                                            int ppp = Convert.ToInt32(wl);

                                            if (!CheckWaitlistCount(tx.Waitlist))
                                                continue;
                                        }
                                        catch
                                        {
                                        }

                                        // Counts only tables that passed every filter; this feeds
                                        // the progress value above.
                                        i++;

                                        // Same polling as in the version-3 walk: up to 30 tries at
                                        // 200 ms each, until the first field is non-empty.
                                        GetPlayerListIP(m);
                                        string[] plist = m.ToString().Split(';');
                                        int f = 0;
                                        bool ok = false;
                                        while (!ok && f < 30)
                                        {
                                            GetPlayerListIP(m);
                                            plist = m.ToString().Split(';');
                                            if (plist[0].Length != 0)
                                                ok = true;
                                            else
                                            {
                                                f++;
                                                Thread.Sleep(200);
                                            }
                                        }
                                        // Advance here and set first, so the loop top does not
                                        // skip a table.
                                        SelectNextTableIP();
                                        first = true;

                                        if (plist.Length > 1)
                                            QueryForPlayer2(plist, 0, ref tx, PokerRoom.iPoker, Global.m_stProfile.m_MultiFetch);
                                    }
                                }
                            }
                            else
                            {
                                // Failed reads retry every 10 ms. trycount goes 0 to 11, and the
                                // twelfth failure in a row breaks out.
                                ReSelectTableIP();
                                Thread.Sleep(10);
                                if (trycount > 10)
                                    break;
                                trycount++;
                            }
                        }
                        catch (Exception ec)
                        {
                            // Unlike the version-3 walk, any exception here ends the whole walk.
                            Global.m_Log.AddToLog("Scan Error: " + ec.ToString() + "\n", true);
                            break;
                        }
                    }
                // Keeps the client scan from falling through into the server request.
                return;
            }

            if (!Global.g_AllowSSS)
                return;

            try
            {
                // One service object serves every profile; one ScanIPV4 request is made per
                // profile.
                HEM_SERVER2.HEMService1 serve = new HEM_SERVER2.HEMService1();
                for (int i = 0; i < profiles.Count; i++)
                {
                    ScanProfile sp = profiles[i];

                    // In wizard mode the game comes from the profile: Holdem, then Omaha,
                    // otherwise the hi/lo variant. Otherwise the GetGame value applies to all
                    // profiles.
                    if (m_Wizzard)
                    {
                        if (sp.Holdem)
                            g = PokerGame.Holdem;
                        else if (sp.Omaha)
                            g = PokerGame.Omahahi;
                        else
                            g = PokerGame.Omahahilo;
                    }

                    // The stakes string is sent as the array of its '-'-separated parts.
                    string[] stakes = sp.Stakes.Split('-');

                    try
                    {

                        // The game is passed as three booleans, followed by the profile's
                        // structure, table-type, feature and currency flags and the user.
                        string app = serve.ScanIPV4("dbpass", stakes, g == PokerGame.Holdem,
                            g == PokerGame.Omahahilo, g == PokerGame.Omahahi, sp.PL, sp.NL, sp.FL, sp.Headsup,
                            sp.Shorthanded, sp.Fullring, sp.Ante, sp.Cap, sp.Deep, sp.Speed, sp.Jackpot,
                            sp.Shallow, sp.Default, true, m_User, sp.USD, sp.EURO, sp.GBP);
                        // The reply is Base64-encoded UTF-8 text, decoded back into app.
                        byte[] b = Convert.FromBase64String(app);
                        app = Encoding.UTF8.GetString(b);

                        // A "!" prefix is a message for the user. It is shown, and the whole scan
                        // ends, skipping any remaining profiles.
                        if (app.StartsWith("!"))
                        {
                            MessageBox.Show(app.Substring(1));
                            return;
                        }
                        else if (app.StartsWith("?"))
                        {
                            // A "?" prefix asks a yes/no question with No as the default. Yes
                            // turns server-side scanning off and saves it. The scan ends either
                            // way.
                            DialogResult dg = MessageBox.Show(app.Substring(1), "Error",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2);
                            if (dg == DialogResult.Yes)
                            {
                                Global.m_stProfile.m_IPNServerSide = false;
                                Global.WriteMyBoolSetting("ST_IPNSERVER", false);
                            }
                            return;
                        }

                        // Tables are separated by tabs and their fields by newlines. A reply with
                        // fewer than two tab-separated entries is handled as finding no tables.
                        string[] lines = app.Split('\t');

                        if (lines.Length > 1)
                        {
                            for (int j = 0; j < lines.Length; j++)
                            {
                                try
                                {
                                    string[] parts = lines[j].Split('\n');

                                    // Fields 1 and 2 hold the structure and game as integers, cast
                                    // straight to their enums.
                                    htype = (TStruc)int.Parse(parts[1]);
                                    g = (PokerGame)int.Parse(parts[2]);

                                    Table tx = new Table(PokerRoom.iPoker, parts[0], htype, parts[3], parts[4], parts[5],
                                        parts[6], g, parts[7]);

                                    tx.Currency = parts[10];

                                    // Field 9 is read as colon-separated parts 1 and 2. For
                                    // example, "0:3:15" gives "Scaned: 3 minutes, 15 seconds ago";
                                    // part 0 is ignored.
                                    string[] timedata = parts[9].Split(':');
                                    tx.TimeStamp = "Scaned: " + timedata[1] + " minutes, " + timedata[2] + " seconds ago";

                                    // Bit flags: 1 deep, 2 speed, 4 cap, 8 ante, 16 jackpot. For
                                    // example, 10 sets IsSpeed and IsAnte.
                                    int type = int.Parse(parts[8]);
                                    if ((type & 1) == 1) tx.IsDeep = true;
                                    if ((type & 2) == 2) tx.IsSpeed = true;
                                    if ((type & 4) == 4) tx.IsCap = true;
                                    if ((type & 8) == 8) tx.IsAnte = true;
                                    if ((type & 16) == 16) tx.IsJackpot = true;

                                    // Player names start at field 12 of the same entry;
                                    // multi-fetch is always off for server results.
                                    QueryForPlayer2(parts, 12, ref tx, PokerRoom.iPoker, false);
                                    worker.ReportProgress(j * 100 / lines.Length);
                                    // Cancel pushes both j and i past their limits, ending the
                                    // line loop and the profile loop together.
                                    if (worker.CancellationPending) { e.Cancel = true; j = 9999999; i = profiles.Count; }
                                }
                                catch (Exception ex) { Global.m_Log.AddToLog(ex.ToString(), true); }
                            }
                        }
                        else
                        {
                            DialogResult result;

                            // m_ISSwitch 0 asks through MessageBoxEx, 1 always switches to the
                            // client scan, and any other value never switches.
                            if (Global.m_stProfile.m_ISSwitch == 0)
                            {
                                result = MessageBoxEx.Show("Could not find any tables that meet your criteria.\nThe selected game, stake or structure is probably not supported by a server-side-scan yet.\nDo you want to switch to client-side-scanning instead?", "Sorry, no tables found",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, 30000);
                            }
                            else if (Global.m_stProfile.m_ISSwitch == 1)
                                result = DialogResult.Yes;
                            else
                                result = DialogResult.No;

                            // Switching only changes the saved setting. It does not rescan this
                            // run; the next profile is still requested from the server.
                            if (result == DialogResult.Yes)
                            {
                                Global.m_stProfile.m_IPNServerSide = false;
                                Global.WriteMyBoolSetting("ST_IPNSERVER", false);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure for one profile is logged, and the loop goes on with the next
                        // profile.
                        Global.m_Log.AddToLog("Scan Error IP: " + ex.ToString() + "\n", true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-profile try, such as creating the service
                // object.
                Global.m_Log.AddToLog("Scan Error IP 2: " + ex.ToString() + "\n", true);
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, so setting the progress bar
        /// needs no Invoke.
        /// </summary>
        void bwScanIP_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progress.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Restores the button states once the scan has finished, whether it ended normally or was
        /// cancelled.
        /// </summary>
        void bwScanIP_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CheckButtonStates();
        }
        /// <summary>
        /// Delegate with the same signature as the method below, so the method can re-invoke itself
        /// on the UI thread.
        /// </summary>
        private delegate void InstallAccessBridgeHandler(OngameSkin os);
        /// <summary>
        /// May be called from the OG worker thread. Invoke is synchronous, so the worker waits
        /// until the dialog is closed.
        /// </summary>
        private void AskFolderAndInstallAccessBridge(OngameSkin os)
        {
            if (dgvTables.InvokeRequired)
            {
                InstallAccessBridgeHandler handler = new InstallAccessBridgeHandler(AskFolderAndInstallAccessBridge);
                this.Invoke(handler, new object[] { os });
                return;
            }

            // If the dialog is cancelled, nothing is installed.
            GetInstallPath gi = new GetInstallPath(os);
            if (gi.ShowDialog() == DialogResult.OK)
            {
                string folder = gi.Folder;
                // Copies from the FishFinder/jab folder under the app path into the folder the
                // user chose, for the given skin.
                OnGame.OnGame.installAccessBridge(Path.Combine(Global.AppPath,"FishFinder/jab"), os, folder);
            }
        }
        #region OG
        /// <summary>
        /// Runs on the worker thread. It walks each profile's tables and compares successive
        /// player-list snapshots to tell when the lobby has loaded a new table.
        /// </summary>
        private void bwScanOG_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            SortableBindingList<ScanProfile> profiles = GetScanProfile(PokerRoom.Party);
            // Same BeginInvoke image swap as in the IP scan, for the other button.
            pbScanOngame.BeginInvoke((MethodInvoker)delegate { pbScanOngame.BackgroundImage = global::Scanner.Properties.Resources.stop; });
            StringBuilder m = new StringBuilder(500);
            PokerGame g = GetGame();
            List<string> myplayers = new List<string>();

            TStruc htype = TStruc.NL;
            // Last player-list text seen. A table's players are queried only once the list differs
            // from it.
            string oldplayers = "";
            int waitcount = 0;

            // Only resets the saved server-side flag; this scan has no server branch.
            if (!Global.g_AllowSSS)
            {
                Global.m_stProfile.m_OGServerSide = false;
                Global.WriteMyBoolSetting("ST_OGSERVER", false);
            }

            {
                // Ongame
                try
                {
                    OngameSkin osg = (OngameSkin)25;
                    // A reply starting with "2" carries a skin number, for example "212" for skin
                    // 12. The component is then installed and the method returns without scanning.
                    // A reply starting with "1" means the lobby was not found.
                    string init = OnGame.OnGame.initializeOnGameLobby();
                    if (init.StartsWith("2"))
                    {
                        osg = (OngameSkin)Convert.ToInt32(init.Substring(1));
                        string dir = OnGame.OnGame.GetInstallFolder(osg);
                        // With no known install folder the user is asked, through the UI-thread
                        // dialog above.
                        if (dir == "")
                        {
                            AskFolderAndInstallAccessBridge(osg);
                        }
                        else
                            OnGame.OnGame.installAccessBridge(Path.Combine(Global.AppPath, "FishFinder/jab"), osg, dir);

                        return;
                    }
                    else if (init.StartsWith("1"))
                    {
                        MessageBox.Show("Ongame lobby not found.\nDid you run Ongame and BelteLin as admin?\n");
                        return;
                    }
                    for (int i = 0; i < profiles.Count; i++)
                    {
                        ScanProfile sp = profiles[i];

                        // Same wizard-mode game choice as in the IP server scan.
                        if (m_Wizzard)
                        {
                            if (sp.Holdem)
                                g = PokerGame.Holdem;
                            else if (sp.Omaha)
                                g = PokerGame.Omahahi;
                            else
                                g = PokerGame.Omahahilo;
                        }

                        m.Length = 0;

                        // Baseline snapshot taken before the walk, so the first table's list can
                        // be told apart from whatever the lobby showed before.
                        OnGame.OnGame.getPlayerList(m, (int)g);

                        oldplayers = m.ToString();

                        int tablecount = 0;

                        OnGame.OnGame.selectFirstTable((int)g);

                        // Game value 0 uses the hold'em count and both Omaha values use the Omaha
                        // count. Any other game leaves tablecount at 0, so that profile walks no
                        // tables.
                        if ((int)g == 0)
                            tablecount = OnGame.OnGame.getHoldemTableCount();
                        else if (g == PokerGame.Omahahi || g == PokerGame.Omahahilo)
                            tablecount = OnGame.OnGame.getOmahaTableCount();

                        for (int k = 0; k < tablecount; k++)
                        {
                            try
                            {
                                // Table 0 is the one chosen by selectFirstTable; later indexes
                                // advance first.
                                if (k != 0)
                                    OnGame.OnGame.selectNextTable((int)g);

                                m.Length = 0;

                                // A false return skips the table, but progress is still reported
                                // below.
                                if (OnGame.OnGame.getSelectedTable(m, (int)g))
                                {
                                    string[] t = m.ToString().Split(';');

                                    m.Length = 0;
                                    // Skips rows whose fifth field begins with "0". The structure
                                    // is "PL" or "FL" by substring, otherwise NL.
                                    if (!t[4].StartsWith("0"))
                                    {
                                        if (t[2].Contains("PL"))
                                            htype = TStruc.PL;
                                        else if (t[2].Contains("FL"))
                                            htype = TStruc.FL;
                                        else
                                            htype = TStruc.NL;

                                        // "$1-$2" becomes "1/2". A literal "0" fills one argument
                                        // slot, and the currency is always "$".
                                        Table tx = new Table(PokerRoom.Ongame, t[1], htype, t[3].Replace("$", "").Replace("-", "/"), t[4],
                                            "0", t[5], g, t[6]);
                                        tx.Currency = "$";

                                        // continue jumps to the next k, so this table gets no
                                        // progress report or cancellation check.
                                        if (!MeetScanFilter(ref tx, ref profiles))
                                            continue;

                                        try
                                        {
                                            string pp = tx.Players.Substring(0, tx.Players.IndexOf('/'));
                                            int playerCount = Convert.ToInt32(pp);
                                            if (!CheckPlayerCount(playerCount))
                                                continue;
                                        }
                                        catch
                                        {
                                        }

                                        try
                                        {
                                            string wl = tx.Players.Substring(0, tx.Players.IndexOf('/'));
                                            int ppp = Convert.ToInt32(wl);

                                            if (!CheckWaitlistCount(tx.Waitlist))
                                                continue;
                                        }
                                        catch
                                        {
                                        }

                                        // Even after the filters, tables whose player string
                                        // begins with "0" are not polled.
                                        if (!tx.Players.StartsWith("0"))
                                        {
                                            waitcount = 0;

                                            // Polls every 200 ms for at most 20 tries, about four
                                            // seconds. Setting waitcount to 100 as soon as the
                                            // list text changes leaves the loop at once.
                                            do
                                            {
                                                Thread.Sleep(200);
                                                waitcount++;
                                                m.Length = 0;
                                                if (OnGame.OnGame.getPlayerList(m, (int)g))
                                                    if (oldplayers != m.ToString())
                                                        waitcount = 100;
                                            } while (waitcount < 20);
                                            
                                            // If the list never changed, the table is skipped,
                                            // because the text is taken to belong to the previous
                                            // table.
                                            if (oldplayers != m.ToString())
                                            {
                                                // The new list becomes the baseline for the next
                                                // table.
                                                oldplayers = m.ToString();
                                                string[] split = m.ToString().Split(';');

                                                QueryForPlayer2(split, 0, ref tx, PokerRoom.Ongame, Global.m_stProfile.m_MultiFetch);
                                            }
                                        }
                                    }

                                }
                            }
                            catch (Exception ex) { Global.m_Log.AddToLog("Scan Error: " + ex.ToString() + "\n", true); }
                            
                            // tablecount is at least 1 inside this loop, so the division is safe
                            // from zero; for example, k 5 of 20 reports 25.
                            worker.ReportProgress(k * 100 / tablecount);
                            // Pushes k and i past the end, which ends the table loop and the profile loop.
                            if (worker.CancellationPending) { e.Cancel = true; k = tablecount + 1; i = profiles.Count; }
                        }
                    }
                    // Ends the work normally after all profiles. An exception anywhere outside the
                    // per-table try is shown in a message box instead.
                    return;                    
                }
                catch (Exception ex) { MessageBox.Show(ex.ToString()); }

            }
        }

        /// <summary>
        /// Same progress handling as the IP scan.
        /// </summary>
        void bwScanOG_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progress.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Restores the button states once this scan has finished.
        /// </summary>
        void bwScanOG_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CheckButtonStates();
        }
        #endregion
    }
}
