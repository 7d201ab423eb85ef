/*
 * Turns a hand-history source into parsed hands held by one Hands object, and keeps per-tournament
 * summaries of those hands. ImportHands sends large text files through SplitLargeFile. That method
 * uses GetBlock to cut the file at hand boundaries into pieces of about 2,000,000 characters, each
 * passed to CommonFunctions.Log under the work folder. Smaller files, and files that
 * SplitLargeFile declines, go to ProcessHandsFromFile, which reads SQLite .DAT or .DB databases or
 * plain text, picks a hand separator, and hands the text to ProcessFileOrPart. AddHand gathers
 * each hand with its distinct table, game-type and player names, and UpdateTourneyList folds
 * tournament hands into TourneyList.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace IxreTro
{
    public partial class Hands
    {
        /// <summary>
        /// Set by each ImportHands call. When true, the .DAT query returns only the newest 100 rows
        /// beyond the skip list, and the .DB query returns only hands that ended after the shared
        /// time mark in lastOnGameHandGrabbed, instead of whole databases.
        /// </summary>
        private bool autoImport = false;
        /// <summary>
        /// True when the input ended up as numbered work-folder pieces rather than being parsed in
        /// this call. ImportHands sets it before trying SplitLargeFile and clears it again when
        /// that returns false; the database branches set it when a query yields 2000 or more rows.
        /// </summary>
        private bool fileWasSplit = false;
        /// <summary>
        /// Count of pieces handed to CommonFunctions.Log by the last text or database split; it is
        /// assigned only when such a split finishes.
        /// </summary>
        private int fileSplitCount = 0;
        /// <summary>
        /// Set to true by SplitLargeFile when, in the first block, the first hand header carries a
        /// larger game number than the second, meaning the file lists hands newest first.
        /// </summary>
        private bool invertedOrder = false;
        /// <summary>
        /// Keyed by SiteID followed by "0" and the tourney number; replaced by an empty Tourneys at
        /// the start of every ImportHands call and again in the text-file branch.
        /// </summary>
        private Tourneys tourneyList = new Tourneys();
        public bool FileWasSplit
        {
            get { return fileWasSplit; }
        }
        public int FileSplitCount
        {
            get { return fileSplitCount; }
        }
        public bool InvertedOrder
        {
            get { return invertedOrder; }
        }

        public Tourneys TourneyList
        {
            get { return tourneyList; }
            set { tourneyList = value; }
        }

        /// <summary>
        /// Holds the text that STA is built from; empty until a caller assigns a different value.
        /// </summary>
        private string siteTimeAdjustmentString = "";
        private SiteTimeAdjustments STA;
        public string SiteTimeAdjustmentString
        {
            get { return siteTimeAdjustmentString; }
            set
            {
                // Only a changed value builds a new SiteTimeAdjustments, so assigning the same
                // string twice keeps the current object, and STA stays null until a value other
                // than the initial empty string is assigned.
                if (siteTimeAdjustmentString != value)
                {
                    siteTimeAdjustmentString = value;
                    STA = new SiteTimeAdjustments(siteTimeAdjustmentString);
                }
            }
        }

        /// <summary>
        /// Returns the hand separator for the text read so far, as one marker or several
        /// alternatives joined by "||". It starts from SiteParsers.GetHandSplitText and switches to
        /// an outer element marker for the three nested formats checked below, but only when that
        /// outer element occurs at least twice in PortionOfContents.
        /// </summary>
        private string GetSplitText(string PortionOfContents, string Filename)
        {
            string strHandSplitText = SiteParsers.GetHandSplitText(PortionOfContents, Filename);

            //Handle ongame specification for the nested ongame elements
            if (strHandSplitText == "<game gamecode||GAME #")
            {
                // The second IndexOf starts one past the first match, so the test is true only for
                // two or more occurrences: one match at position p finds nothing from p+1, and no
                // match searches from 0 and also returns -1. With two sessions present, every
                // session becomes its own block.
                if (PortionOfContents.IndexOf("<session sessioncode", PortionOfContents.IndexOf("<session sessioncode") + 1) > 0)
                {
                    strHandSplitText = "<session sessioncode=";
                }
            }
            //Handle the ElectronicRecording file string
            else if (strHandSplitText == "<HAND time=||EverestPoker Game #")
            {
                // Besides needing two session elements, the switch is refused when the text
                // contains the unknown-action marker, so such files keep splitting on each hand.
                if (PortionOfContents.IndexOf("<SESSION time=", PortionOfContents.IndexOf("<SESSION time=") + 1) > 0 && !PortionOfContents.Contains("UNKNOWN ACTION - GAME #"))
                {
                    strHandSplitText = "<SESSION ";
                }
            }
            //Handle the Microgaming non-herocards version
            else if (strHandSplitText == "<game id=")
            {
                // With two or more description elements the description tag itself becomes the
                // separator; the quote is part of the marker, so only attribute starts match.
                if (PortionOfContents.IndexOf("<description type=\"", PortionOfContents.IndexOf("<description type=\"") + 1) > 0)
                {
                    strHandSplitText = "<description type=\"";
                }
            }

            return strHandSplitText;
        }

        /// <summary>
        /// Returns true when the file was written out as pieces, or when no separator was found, so
        /// ImportHands does not fall back. Returns false when the file cannot or need not be split:
        /// the table-row format, an exception, or content that fits in one block. Pieces go to the
        /// work folder and are not parsed here.
        /// </summary>
        public bool SplitLargeFile(string Filename)
        {
            try
            {
                bool bUnicode = false;
                //Read the first 100 lines for to determine split type
                FileStream objFs = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                StreamReader objSr = new StreamReader(objFs);
                StringBuilder strHead = new StringBuilder();
                for (int i = 0; i < 100; i++)
                {
                    if (!objSr.EndOfStream) strHead.Append(objSr.ReadLine() + "\n");
                }
                objSr.Close();
                // A NUL in the first two characters read under the default encoding means a UTF-16
                // file. The head is read again with Encoding.Unicode (UTF-16 little-endian), and
                // bUnicode makes the full pass below use the same encoding.
                if (strHead.ToString().Length > 0 && strHead.ToString().Substring(0, 2).Contains("\0"))
                {
                    objFs = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    objSr = new StreamReader(objFs, Encoding.Unicode);
                    strHead = new StringBuilder();
                    for (int i = 0; i < 100; i++)
                    {
                        if (!objSr.EndOfStream) strHead.Append(objSr.ReadLine() + "\n");
                    }
                    objSr.Close();
                    bUnicode = true;
                }
                string HandSplitText = "";

                HandSplitText = GetSplitText(strHead.ToString(), Filename);

                // No known separator means nothing to cut on; returning true keeps ImportHands
                // from parsing the whole file either, and FileSplitCount is left as it was.
                if (HandSplitText == "") return true;
                // The table-row format is never split here; false sends the whole file to
                // ProcessHandsFromFile.
                if (HandSplitText == "<tr||<TR") return false;

                // Alternatives such as "<HAND time=||EverestPoker Game #" become separate markers,
                // and the head is cut on any of them. Headtext[0] is the text before the first
                // marker: for "<?xml ...?><ROOT>\n<game gamecode=..." cut on "<game gamecode" it
                // is the XML declaration plus "<ROOT>\n". Empty entries are dropped, so a head
                // that starts with a marker yields the text after it instead.
                string[] HandSplitTexts = HandSplitText.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                string[] Headtext = strHead.ToString().Split(HandSplitTexts, StringSplitOptions.RemoveEmptyEntries);
                string strHeader = Headtext[0];

                // Only XML, session, description and tourney-summary preambles are kept as a
                // header to repeat at the top of every piece; the empty branch keeps strHeader
                // unchanged.
                if (strHeader.Contains("version=\"1.0\" encoding=\"utf-8\"?>") || strHeader.Contains("<session sessioncode")
                    || (strHeader.Contains("<SESSION time=\"") && !strHeader.Contains("UNKNOWN ACTION - GAME #"))
                    || strHeader.Contains("<description type=\""))
                {
                }
                else if (strHeader.TrimStart(new char[] { }).StartsWith("TOURNEY_SUMMARY_START"))
                {
                    // The test looks for six hashes but the cut is at the first run of five, so
                    // the kept header stops where the first hash line begins.
                    if (strHeader.Contains("######"))
                        strHeader = strHeader.Substring(0, strHeader.IndexOf("#####"));
                }
                else
                {
                    // Any other preamble is not repeated, so GetBlock adds nothing to the pieces.
                    strHeader = "";
                }

                string strFooter = "";
                if (strHeader != "")
                {
                    // The footer is added only when a header was kept and the separator matches
                    // BossImporter.HandSplitText, so each piece gets a closing root tag.
                    if (HandSplitText == BossImporter.HandSplitText)
                        strFooter = "</ROOT>";
                }

                // The file is opened a third time for the full pass, with the same encoding choice
                // that the head used.
                objFs = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                if (bUnicode)
                    objSr = new StreamReader(objFs, Encoding.Unicode);
                else
                    objSr = new StreamReader(objFs);
                string strBlock = "";
                int counter = 0;


                bool done = false;                
                // GetBlock carries the separator line between calls through this field, so it is
                // cleared before the first block of this file.
                FirstLineOfNextBlock = "";
                while (!done)
                {
                    // strHeader and strFooter are passed by ref, so a header changed in the merge
                    // step below applies to every later block.
                    strBlock = GetBlock(objSr, out done, HandSplitText, ref strHeader, ref strFooter);
                    // If the first block already reaches the end of the file, nothing is written
                    // and false is returned, so ImportHands parses the file in one piece instead.
                    if (done && counter == 0)
                    {
                        objSr.Close();
                        return false;
                    }

                    if (HandSplitText == MergeImporter.HandSplitText)
                    {
                        // A description tag found in the last 200 characters of a block, but not
                        // within its first 200, starts a hand that continues into the next block.
                        // That tail becomes the header for the following blocks and is removed
                        // from this one.
                        int descriptionPosition = strBlock.LastIndexOf("<description type=\"");
                        if (descriptionPosition > strBlock.Length - 200 && descriptionPosition > 200)
                        {
                            strHeader = strBlock.Substring(descriptionPosition);
                            strBlock = strBlock.Substring(0, descriptionPosition);
                        }
                    }

                    // Checked on the first block only, and only for the separator from
                    // Parsers.PokerStars; any failure inside, such as a header shorter than 40
                    // characters or an unparseable number, is ignored and leaves invertedOrder
                    // false.
                    if (counter == 0 && !invertedOrder && HandSplitText == IxreTro.Parsers.PokerStars.string_HandSplitText)
                    {
                        try
                        {
                            int pos1 = strBlock.IndexOf("PokerStars Game #");
                            if (pos1 >= 0)
                            {
                                int pos2 = strBlock.IndexOf("PokerStars Game #", pos1 + 1);
                                // The second header must start at position 100 or later; a closer
                                // match is not used for the comparison.
                                if (pos2 >= 100)
                                {
                                    string num1 = IxreTro.Parsers.PokerStars.GetGameNumberFromPassedText(strBlock.Substring(pos1, 40));
                                    string num2 = IxreTro.Parsers.PokerStars.GetGameNumberFromPassedText(strBlock.Substring(pos2, 40));
                                    // The numbers are compared as decimals, so "99" against "100"
                                    // is treated as ascending rather than compared character by
                                    // character.
                                    if (decimal.Parse(num1) > decimal.Parse(num2)) invertedOrder = true;
                                }
                            }
                        }
                        catch { }
                    }

                    // The path keeps the file name without its last four characters and adds the
                    // block index: "C:\\in\\hist.txt" becomes "hist_0.txt", "hist_1.txt" and so on
                    // under Importing\\Work Folder in the application path.
                    CommonFunctions.Log(CommonFunctions.ApplicationPath() + "\\Importing\\Work Folder\\" + System.IO.Path.GetFileName(Filename.Substring(0, Filename.Length - 4) + "_" + counter.ToString() + ".txt"), strBlock);
                    counter++;
                }

                objSr.Close();
                // Saved only after all blocks are written; an exception before this point leaves
                // the previous count and returns false.
                fileSplitCount = counter;
            }
            catch (Exception)
            { return false; }
            return true;
        }


        /// <summary>
        /// Resets TourneyList, records AutoImport, and either splits the file or parses it whole.
        /// HandsToSkip reaches the parser only on the whole-file path; the split path writes pieces
        /// without it.
        /// </summary>
        public void ImportHands(string Filename, List<string> HandsToSkip, bool AutoImport)
        {
            tourneyList = new Tourneys();
            autoImport = AutoImport;
            System.IO.FileInfo F = new System.IO.FileInfo(Filename);
            // Only text files over 8,000,000 bytes are split here. .DAT and .DB databases are
            // always read whole, and ProcessHandsFromFile splits them by row count instead.
            if (F.Length > 8000000 && System.IO.Path.GetExtension(Filename).ToUpper() != ".DAT" && System.IO.Path.GetExtension(Filename).ToUpper() != ".DB")
            {
                fileWasSplit = true;
                bool result = SplitLargeFile(Filename);
                if (!result)
                {
                    fileWasSplit = false;
                    ProcessHandsFromFile(Filename, HandsToSkip);
                }
            }
            else
            {
                fileWasSplit = false;
                ProcessHandsFromFile(Filename, HandsToSkip);
            }
        }

        public Hands()
        {
        }

        /// <summary>
        /// Runs the full import during construction, so the object is filled as soon as it exists.
        /// </summary>
        public Hands(string Filename, List<string> HandsToSkip, bool AutoImport)
        {
            ImportHands(Filename, HandsToSkip, AutoImport);
        }

        /// <summary>
        /// Same flow as the other ImportHands overload but with an empty skip list, so database
        /// queries get no where clause and return every hand in manual mode or the newest 100 in
        /// auto mode.
        /// </summary>
        public void ImportHands(string Filename, bool AutoImport)
        {
            tourneyList = new Tourneys();
            autoImport = AutoImport;
            System.IO.FileInfo F = new System.IO.FileInfo(Filename);
            if (F.Length > 8000000 && System.IO.Path.GetExtension(Filename).ToUpper() != ".DAT" && System.IO.Path.GetExtension(Filename).ToUpper() != ".DB")
            {
                fileWasSplit = true;
                bool result = SplitLargeFile(Filename);
                if (!result)
                {
                    fileWasSplit = false;
                    ProcessHandsFromFile(Filename, new List<string>());
                }
            }
            else
            {
                fileWasSplit = false;
                ProcessHandsFromFile(Filename, new List<string>());
            }
        }

        public Hands(string Filename, bool AutoImport)
        {
            ImportHands(Filename, AutoImport);
        }

        /// <summary>
        /// Dispatches on the extension. .DAT reads stored hand dumps from the HandHistory table,
        /// .DB rebuilds each hand as text through ProcessOnGameHand, and anything else is read as
        /// text. Each path either passes the assembled text to ProcessFileOrPart or, at 2000 rows
        /// or more, writes 2000-row pieces to the work folder. Exceptions are swallowed, so a
        /// failed import just adds no hands.
        /// </summary>
        private void ProcessHandsFromFile(string Filename, List<string> HandsToSkip)
        {
            // Both flags are cleared so that IsPrimaSplit and IsOngameSplit describe only this
            // file.
            isPrimaSplit = false;
            isOngameSplit = false;
            try
            {
                string FileContents = "", HandSplitText = "";
                if (System.IO.Path.GetExtension(Filename).ToUpper() == ".DAT")
                {
                    try
                    {
                        // The .DAT file is opened in place as a SQLite version 3 database; the
                        // connection is closed once the rows are loaded into dtHand.
                        Mono.Data.Sqlite.SqliteConnection con = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Filename + ";Version=3;");
                        con.Open();
                        StringBuilder xmlDump = new StringBuilder();
                        // The dump starts with the same separator that later ends every hand, so
                        // the first hand is preceded by a separator as well.
                        xmlDump.Append("\n\n----PRIMA.DAT----\n\n");
                        System.Data.DataTable dtHand = new System.Data.DataTable();
                        string AndHandIDNotIn = "";
                        // The loop keeps the smallest positive id (lastImportedID), the largest id
                        // (lastID) and a comma list of ids other than "0". For {"5","9","0"} that
                        // gives 5, 9 and "5,9". A non-numeric id throws in long.Parse, and the
                        // catch around this branch then ends the .DAT import with no hands.
                        if (HandsToSkip.Count > 0)
                        {
                            int minHandID = 0;
                            long lastImportedID = long.MaxValue;
                            long lastID = long.MinValue;
                            StringBuilder strSkip = new StringBuilder();
                            for (int i = minHandID; i < HandsToSkip.Count; i++)
                            {
                                if (long.Parse(HandsToSkip[i]) < lastImportedID && long.Parse(HandsToSkip[i]) > 0) lastImportedID = long.Parse(HandsToSkip[i]);
                                if (long.Parse(HandsToSkip[i]) > lastID) lastID = long.Parse(HandsToSkip[i]);
                                if (HandsToSkip[i] != "0" && !strSkip.ToString().Contains(HandsToSkip[i])) strSkip.Append(HandsToSkip[i] + ",");
                            }
                            if (strSkip.Length > 0) strSkip = strSkip.Remove(strSkip.Length - 1, 1);
                            if (!autoImport)
                            {
                                // Manual mode starts after the smallest skipped id and excludes
                                // the listed ids: " where handID > 5 and  handID not in (5,9) ".
                                // When no positive id exists, lastImportedID stays at
                                // long.MaxValue and no row qualifies.
                                AndHandIDNotIn = " where handID > " + lastImportedID.ToString() + " and ";
                                if (strSkip.Length > 0)
                                    AndHandIDNotIn = AndHandIDNotIn + " handID not in (" + strSkip.ToString() + ") ";
                            }
                            else
                            {
                                // Auto mode looks back 15000 ids from the largest skipped id and
                                // excludes the list. With only "0" entries strSkip is empty and no
                                // filter is added at all.
                                if (strSkip.Length > 0)
                                    AndHandIDNotIn = " where handID > " + (lastID - 15000).ToString() + " and handID not in (" + strSkip.ToString() + ") ";
                            }

                        }
                        string SQL = "";
                        // Drops the dangling " and " that is left when manual mode had no ids to
                        // exclude.
                        if (AndHandIDNotIn.EndsWith(" and "))
                            AndHandIDNotIn = AndHandIDNotIn.Substring(0, AndHandIDNotIn.LastIndexOf(" and "));
                        // Manual imports read ascending ids from the filter; auto imports take the
                        // 100 highest ids, newest first.
                        if (!autoImport)
                            SQL = "Select * from HandHistory " + AndHandIDNotIn + " order by handid asc";
                        else
                            SQL = "Select * from HandHistory " + AndHandIDNotIn + " order by handid desc limit 100";
                        // Only Fill does work here; the command builder is created and disposed
                        // with the adapter.
                        using (var AH = new Mono.Data.Sqlite.SqliteDataAdapter(SQL, con)) using (var HandsUpdater = new Mono.Data.Sqlite.SqliteCommandBuilder(AH)) AH.Fill(dtHand);
                        con.Close();
                        string xtn;
                        // Under 2000 rows the whole dump is parsed in this call; at 2000 or more
                        // it is written out in pieces, as the else branch below shows.
                        if (dtHand.Rows.Count < 2000)
                        {
                            if (autoImport)
                            {
                                // The auto query returns rows newest first, so walking from the
                                // last row back to the first puts the dump in ascending id order,
                                // the same order manual mode produces.
                                for (int i = dtHand.Rows.Count; i > 0; i--)
                                {
                                    xtn = "";
                                    try
                                    {
                                        // A database without a TableName column throws here; the
                                        // catch leaves xtn empty and the ExtendedTableName line is
                                        // left out.
                                        xtn = dtHand.Rows[i - 1]["TableName"].ToString();
                                    }
                                    catch { }
                                    // Newlines in the table name become spaces so the name fits on
                                    // the single ExtendedTableName line.
                                    if (xtn != "") xtn = "ExtendedTableName: " + xtn.Replace("\n", " ");
                                    xmlDump.Append(dtHand.Rows[i - 1]["XMLDump"] + "\n" + xtn + "\n\n----PRIMA.DAT----\n\n");
                                }
                            }
                            else
                            {
                                foreach (System.Data.DataRow row in dtHand.Rows)
                                {
                                    xtn = "";
                                    try
                                    {
                                        xtn = row["TableName"].ToString();
                                    }
                                    catch { }
                                    if (xtn != "") xtn = "ExtendedTableName: " + xtn.Replace("\n", " ");
                                    xmlDump.Append(row["XMLDump"] + "\n" + xtn + "\n\n----PRIMA.DAT----\n\n");
                                }
                            }
                            // Parsing cuts this dump back into hands on the separator string added
                            // after each row.
                            HandSplitText = "----PRIMA.DAT----";
                            FileContents = xmlDump.ToString();
                            ProcessFileOrPart(Filename, HandSplitText, FileContents, HandsToSkip);
                        }
                        else
                        {
                            // Splitting happens here instead of in SplitLargeFile. Every 2000th
                            // row, and the last row, closes a piece. For 4500 rows that gives
                            // pieces of 2000, 2000 and 500 as "_0", "_1" and "_2". Only the first
                            // piece starts with the separator that was written before the loop.
                            isPrimaSplit = true;
                            int fileCounter = 0;
                            fileWasSplit = true;
                            for (int i = 0; i < dtHand.Rows.Count; i++)
                            {
                                System.Data.DataRow row = dtHand.Rows[i];
                                xtn = "";
                                try
                                {
                                    xtn = row["TableName"].ToString();
                                }
                                catch { }
                                if (xtn != "") xtn = "ExtendedTableName: " + xtn.Replace("\n", " ");
                                xmlDump.Append(row["XMLDump"] + "\n" + xtn + "\n\n----PRIMA.DAT----\n\n");
                                if ((i + 1) % 2000 == 0 || i == dtHand.Rows.Count - 1)
                                {
                                    CommonFunctions.Log(CommonFunctions.ApplicationPath() + "\\Importing\\Work Folder\\" + System.IO.Path.GetFileName(Filename.Substring(0, Filename.Length - 4) + "_" + fileCounter.ToString() + ".txt"), xmlDump.ToString());
                                    fileCounter++;
                                    xmlDump = new StringBuilder();
                                }

                            }
                            // Reports the number of pieces written; nothing from this file is
                            // parsed in this call.
                            fileSplitCount = fileCounter;
                        }
                    }
                    catch (Exception) { }
                }
                else if (System.IO.Path.GetExtension(Filename).ToUpper() == ".DB")
                {
                    // The database is copied, overwriting, into the work folder, and both this
                    // method and ProcessOnGameHand open that copy rather than the original file.
                    System.IO.File.Copy(Filename, System.IO.Path.Combine(CommonFunctions.AppDataImportingWorkFolderPath(), System.IO.Path.GetFileName(Filename)), true);
                    Mono.Data.Sqlite.SqliteConnection con = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + System.IO.Path.Combine(CommonFunctions.AppDataImportingWorkFolderPath(), System.IO.Path.GetFileName(Filename)) + ";Version=3;");
                    try
                    {
                        StringBuilder sb = new System.Text.StringBuilder();

                        string SQL = "";
                        System.Data.DataTable dtHand = new System.Data.DataTable();
                        // Hands are ordered by an end-time key built from separate columns as the
                        // digits YYYYMMDDhhmmss, so numeric order matches time order.
                        if (!autoImport)
                            SQL = "Select cast(id as varchar) as handID,hand.* from hand order by endedatyear*10000000000+endedatmonth*100000000+endedatday*1000000+endedathour*10000+endedatminute*100+endedatsecond asc";
                        else
                        {
                            // lastOnGameHandGrabbed is static, so only the first auto import in
                            // the process seeds it from the newest hand end in this database;
                            // later calls reuse the mark that earlier runs left.
                            if (lastOnGameHandGrabbed == 0)
                            {
                                try
                                {
                                    con.Open();
                                    Mono.Data.Sqlite.SqliteCommand cmdHandTime = new Mono.Data.Sqlite.SqliteCommand("select Max(endedatyear*10000000000+endedatmonth*100000000+endedatday*1000000+endedathour*10000+endedatminute*100+endedatsecond) from Hand", con);
                                    lastOnGameHandGrabbed = Convert.ToInt64(cmdHandTime.ExecuteScalar());
                                    // Subtracting 300 from a YYYYMMDDhhmmss key lowers the minutes
                                    // field by 3 when it is at least 3; with fewer minutes the key
                                    // borrows from the hour digits and is no longer a valid time,
                                    // but numeric comparison still works.
                                    lastOnGameHandGrabbed -= 300;
                                }
                                catch { }
                            }
                            else
                            {
                                con.Open();
                            }

                            // The query backs off a further 400 from the mark, so hands that ended
                            // shortly before the last one converted are read again; HandsToSkip
                            // then filters those already imported.
                            SQL = "Select cast(id as varchar) as handID,hand.* from hand where endedatyear*10000000000+endedatmonth*100000000+endedatday*1000000+endedathour*10000+endedatminute*100+endedatsecond > " + (lastOnGameHandGrabbed - 400).ToString() + " order by endedatyear*10000000000+endedatmonth*100000000+endedatday*1000000+endedathour*10000+endedatminute*100+endedatsecond asc";
                        }
                        using (var AH = new Mono.Data.Sqlite.SqliteDataAdapter(SQL, con)) using (var HandsUpdater = new Mono.Data.Sqlite.SqliteCommandBuilder(AH)) AH.Fill(dtHand);
                        con.Close();
                        // These are row positions in dtHand, not hand ids. Only auto imports fill
                        // the list.
                        List<int> skippedIds = new List<int>();
                        if (autoImport)
                        {
                            for (int f = 0; f < dtHand.Rows.Count; f++)
                            {
                                try
                                {
                                    System.Data.DataRow dataRow = dtHand.Rows[f];
                                    // Ids in the database may carry "P", "T" or "-", and these are
                                    // stripped before comparing with HandsToSkip; for example
                                    // "T-123" is checked as "123".
                                    if (HandsToSkip.Contains(dataRow["handID"].ToString().Replace("P", "").Replace("T", "").Replace("-", "")))
                                        skippedIds.Add(f);
                                }
                                catch { }
                            }
                        }
                        // The 2000 limit counts only rows that will be converted, so skipped rows
                        // don't push a small auto import into splitting.
                        if (dtHand.Rows.Count - skippedIds.Count < 2000)
                        {
                            for (int f = 0; f < dtHand.Rows.Count; f++)
                            {
                                if (!skippedIds.Contains(f))
                                {
                                    try
                                    {
                                        System.Data.DataRow dataRow = dtHand.Rows[f];
                                        // A hand that fails to convert gives an empty string, so a
                                        // stray blank line is appended rather than the hand.
                                        sb.Append(ProcessOnGameHand(dataRow, Filename) + "\n\n");
                                    }
                                    catch { }
                                }
                            }
                            // ProcessOnGameHand starts every hand with "Texas Hold'em $" or "Omaha
                            // Hold'em", so these two markers, the second shortened, match every
                            // header it writes, including the HiLo variant.
                            HandSplitText = "Texas Hold'em ||Omaha Hold'e";
                            FileContents = sb.ToString();
                            ProcessFileOrPart(Filename, HandSplitText, FileContents, HandsToSkip);
                        }
                        else
                        {
                            // Marks this import as a database split so callers can tell it apart
                            // from a text-file split.
                            isOngameSplit = true;
                            int fileCounter = 0;
                            fileWasSplit = true;
                            for (int i = 0; i < dtHand.Rows.Count; i++)
                            {
                                if (!skippedIds.Contains(i))
                                {
                                    System.Data.DataRow dataRow = dtHand.Rows[i];
                                    string hand = ProcessOnGameHand(dataRow, Filename);
                                    if (hand != "") sb.Append(hand + "\n\n");
                                }
                                // The test uses the row index, skipped rows included, so chunks
                                // can hold fewer than 2000 hands; a skipped last row still writes
                                // the final chunk.
                                if ((i + 1) % 2000 == 0 || i == dtHand.Rows.Count - 1)
                                {
                                    CommonFunctions.Log(CommonFunctions.ApplicationPath() + "\\Importing\\Work Folder\\" + System.IO.Path.GetFileName(Filename.Substring(0, Filename.Length - 4) + "_" + fileCounter.ToString() + ".txt"), sb.ToString());
                                    fileCounter++;
                                    sb = new StringBuilder();
                                }
                            }
                            fileSplitCount = fileCounter;
                        }
                    }
                    catch (Exception) { }
                }
                else
                {
                    // Plain text path: read the first 100 lines to choose the encoding and
                    // separator, then read the whole file in one string.
                    bool UnicodeFile = false;
                    tourneyList = new Tourneys();

                    System.IO.FileInfo fi = new System.IO.FileInfo(Filename);

                    // FullFilename is set only in this branch; UpdateTourneyList reads it to stamp
                    // new tournaments with a file name and modification time.
                    FullFilename = Filename;

                    System.IO.FileStream fr1 = new System.IO.FileStream(FullFilename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                    System.IO.StreamReader sr1 = new System.IO.StreamReader(fr1, Encoding.Default);
                    StringBuilder strHead = new StringBuilder();
                    try
                    {
                        for (int i = 0; i < 100; i++)
                        {
                            if (!sr1.EndOfStream) strHead.Append(sr1.ReadLine() + "\n");
                        }
                        // Same NUL test as in SplitLargeFile: a NUL among the first two characters
                        // means the file is re-read as UTF-16 little-endian.
                        if (strHead.ToString().Length > 0 && strHead.ToString().Substring(0, 2).Contains("\0"))
                        {
                            sr1.Close();
                            fr1 = new System.IO.FileStream(FullFilename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                            sr1 = new System.IO.StreamReader(fr1, Encoding.Unicode);
                            strHead = new StringBuilder();
                            for (int i = 0; i < 100; i++)
                            {
                                if (!sr1.EndOfStream) strHead.Append(sr1.ReadLine() + "\n");
                            }
                            UnicodeFile = true;
                        }
                    }
                    catch { }
                    finally
                    {
                        // The reader is closed whether or not the head was read; any close error
                        // is ignored.
                        try { sr1.Close(); }
                        catch { }
                    }

                    HandSplitText = GetSplitText(strHead.ToString(), FullFilename);

                    // Without a separator the file is not parsed and no hands are added.
                    if (HandSplitText == "") return;

                    // The chosen encoding is applied again to the full read, so the hands text
                    // decodes the same way as the head.
                    fr1 = new System.IO.FileStream(FullFilename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                    if (UnicodeFile)
                        sr1 = new System.IO.StreamReader(fr1, Encoding.Unicode);
                    else
                        sr1 = new System.IO.StreamReader(fr1, Encoding.Default);
                    FileContents = sr1.ReadToEnd();
                    sr1.Close();
                    ProcessFileOrPart(Filename, HandSplitText, FileContents, HandsToSkip);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Static and so shared by every Hands instance. It holds the newest hand end seen, as a
        /// YYYYMMDDhhmmss key; 0 means no mark yet. ProcessOnGameHand raises it, and the .DB auto
        /// query reads from it.
        /// </summary>
        private static long lastOnGameHandGrabbed = 0;
        private bool ongameLargeDBMessage = false;
        /// <summary>
        /// Builds one hand as text from a row of the copied database: stakes, table, optional
        /// tournament lines, start and end times, seats, blinds, four betting rounds, showdown and
        /// winners. The result ends with a SUMMARY line. It returns "" when the table is missing or
        /// unsupported, when the hand has no phase-0 actions, or on any exception, which is written
        /// to logs\\ongameextractor.log.
        /// </summary>
        private string ProcessOnGameHand(System.Data.DataRow DR, string Filename)
        {
            try
            {
                // The culture is set for the whole current thread and stays set after the method
                // returns; it makes "0.00" amounts always use a period.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

                DateTime locStarttime = new DateTime(int.Parse(DR["StartedAtYear"].ToString()), int.Parse(DR["StartedAtMonth"].ToString()), int.Parse(DR["StartedAtDay"].ToString()), int.Parse(DR["StartedAtHour"].ToString()), int.Parse(DR["StartedAtminute"].ToString()), int.Parse(DR["StartedAtSecond"].ToString()));
                DateTime Inittime = new DateTime(int.Parse(DR["EndedAtYear"].ToString()), int.Parse(DR["EndedAtMonth"].ToString()), int.Parse(DR["EndedAtDay"].ToString()), int.Parse(DR["EndedAtHour"].ToString()), int.Parse(DR["EndedAtminute"].ToString()), int.Parse(DR["EndedAtSecond"].ToString()));
                int DealerPlayerChairNo = int.Parse(DR["DealerPosition"].ToString());
                string tableid = DR["TableID"].ToString();

                using Mono.Data.Sqlite.SqliteConnection con = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + System.IO.Path.Combine(CommonFunctions.AppDataImportingWorkFolderPath(), System.IO.Path.GetFileName(Filename)) + ";Version=3;");
                con.Open();
                string TableName = "";
                int CurGame = 0;
                bool isOmahaHiLoTable = false;
                System.Data.DataTable dtTable = new System.Data.DataTable();
                // Only tables with game type 0 or 1 match, so any other type leaves dtTable empty,
                // Rows[0] throws, and the hand is dropped by returning "".
                using (var AT = new Mono.Data.Sqlite.SqliteDataAdapter("Select Name,GameType,IsHiLoTable from PokerTable where (gametype = 0 or gametype = 1) and ID = '" + tableid.Replace("'", "''") + "'", con)) using (var TablesUpdater = new Mono.Data.Sqlite.SqliteCommandBuilder(AT)) AT.Fill(dtTable);
                try
                {
                    TableName = dtTable.Rows[0][0].ToString();
                    CurGame = int.Parse(dtTable.Rows[0][1].ToString());
                    // Omaha HiLo requires both game type 1 and the IsHiLoTable text being exactly
                    // "1".
                    isOmahaHiLoTable = CurGame == 1 && dtTable.Rows[0][2].ToString() == "1";
                    if (TableName == "") return "";
                }
                catch
                {
                    return "";
                }

                string handID = DR["handID"].ToString();
                System.Data.DataTable dtLimits = new System.Data.DataTable();
                // A single row of limits joined to the hand; the last column is 1 when the hand's
                // session matches a tournament, though the value read into myTournamentIndicator
                // is not used further here.
                using (var cmdLimits = new Mono.Data.Sqlite.SqliteCommand("SELECT l.lowLimit,l.highLimit,l.isPotLimit,l.isNoLimit,t.id IS NOT NULL FROM LimitInfo AS l LEFT OUTER JOIN Hand AS h on(l.tableID=h.tableID) LEFT OUTER JOIN Tournament AS t on(h.sessionID=t.sessionID)  WHERE h.id= @handID", con))
                {
                    cmdLimits.Parameters.AddWithValue("@handID", handID);
                    using (var AL = new Mono.Data.Sqlite.SqliteDataAdapter(cmdLimits)) using (var LimitsUpdater = new Mono.Data.Sqlite.SqliteCommandBuilder(AL)) AL.Fill(dtLimits);
                }
                System.Data.DataRow Limits = dtLimits.Rows[0];
                int mylowLimit = int.Parse(Limits[0].ToString());
                int myhighLimit = int.Parse(Limits[1].ToString());
                int myPotLimit = int.Parse(Limits[2].ToString());
                int myNoLimit = int.Parse(Limits[3].ToString());
                int myTournamentIndicator = int.Parse(Limits[4].ToString());
                // No-limit and pot-limit stakes are halved, with two special low values. Stored
                // 50/100 becomes 25/50, printed "$0.25-0.50"; a stored low of 15 becomes 10 and 25
                // becomes 15. The halved high limit is later used to tell big blinds from small
                // blinds.
                if (myNoLimit == 1 || myPotLimit == 1)
                {
                    try
                    {
                        if (mylowLimit == 15)
                            mylowLimit = 10;
                        else if (mylowLimit == 25)
                            mylowLimit = 15;
                        else
                            mylowLimit /= 2;
                        myhighLimit /= 2;
                    }
                    catch { }
                }
                System.Data.DataSet ds = new System.Data.DataSet();
                string strTournament = "";
                // Ids starting with "T" add a ninth query for the tournament row, which makes nine
                // result tables instead of eight.
                if (handID.ToUpper().StartsWith("T")) strTournament = "select * from tournamenthand TH, tournament T where T.id = TH.tournamentid and TH.handid = @handID";
                // Result sets arrive in statement order: tables 0 to 4 are the actions of phases 0
                // to 4, 5 the players, 6 up to five board cards, 7 the shown player cards, and 8
                // the tournament.
                using (var cmdActions = new Mono.Data.Sqlite.SqliteCommand("SELECT * from Action WHERE handid= @handID and Phase=0 ORDER BY Counter ASC; SELECT * from Action WHERE handid= @handID and Phase=1 ORDER BY Counter ASC; SELECT * from Action WHERE handid= @handID and Phase=2 ORDER BY Counter ASC; SELECT * from Action WHERE handid= @handID and Phase=3 ORDER BY Counter ASC; SELECT * from Action WHERE handid= @handID and Phase=4 ORDER BY Counter ASC; SELECT * from Player WHERE handid= @handID; SELECT * from CommunityCard WHERE handid= @handID ORDER BY counter ASC LIMIT 5; SELECT * from PlayerCard WHERE handid= @handID and cardisshown = 1 ORDER BY playername ASC, Round ASC, cardValue DESC, cardColor ASC; " + strTournament + "", con))
                {
                    cmdActions.Parameters.AddWithValue("@handID", handID);
                    using (var APDR = new Mono.Data.Sqlite.SqliteDataAdapter(cmdActions)) using (var ActionsUpdater = new Mono.Data.Sqlite.SqliteCommandBuilder(APDR)) APDR.Fill(ds);
                }
                con.Close();
                System.Data.DataTable dtActions = ds.Tables[0];
                // A hand with no phase-0 actions is treated as incomplete and skipped.
                if (dtActions.Rows.Count == 0) return "";
                System.Data.DataTable dtPreflopActions = ds.Tables[1];
                System.Data.DataTable dtFlopActions = ds.Tables[2];
                System.Data.DataTable dtTurnActions = ds.Tables[3];
                System.Data.DataTable dtRiverActions = ds.Tables[4];
                System.Data.DataTable dtPlayer = ds.Tables[5];
                System.Data.DataTable dtCommunityCard = ds.Tables[6];
                List<string> lstCommunityCardStrings = new List<string>();
                foreach (System.Data.DataRow dr in dtCommunityCard.Rows)
                {
                    lstCommunityCardStrings.Add(GetCardFromRow(dr));
                }
                System.Data.DataTable dtPlayerCard = ds.Tables[7];
                System.Data.DataTable dttournament = null;
                if (ds.Tables.Count == 9) dttournament = ds.Tables[8];

                StringBuilder strHand = new StringBuilder();
                // The first line always ends "(real money)", even for tournament hands, and its
                // prefix must keep matching the separator used in ProcessHandsFromFile.
                if (CurGame == 0)
                    strHand.Append("Texas Hold'em $" + (mylowLimit / 100.0).ToString("0.00") + "-" + (myhighLimit / 100.0).ToString("0.00"));
                else if (CurGame == 1 && !isOmahaHiLoTable)
                    strHand.Append("Omaha Hold'em $" + (mylowLimit / 100.0).ToString("0.00") + "-" + (myhighLimit / 100.0).ToString("0.00"));
                else
                    strHand.Append("Omaha Hold'em HiLo $" + (mylowLimit / 100.0).ToString("0.00") + "-" + (myhighLimit / 100.0).ToString("0.00"));
                if (myNoLimit != 0)
                    strHand.Append(" NL");
                else if (myPotLimit != 0)
                    strHand.Append(" PL");
                else
                    strHand.Append(" FL");
                strHand.Append(" (real money)\n");
                strHand.Append("Table " + TableName + "\n");
                strHand.Append("Hand #" + handID + "\n");
                // Tournament amounts are stored in cents and printed divided by 100 with no fixed
                // format: an EntryFeePot of 1000 gives "10". Unparseable values become 0.
                if (dttournament != null && dttournament.Rows.Count >= 1)
                {
                    strHand.Append("Tourney #" + dttournament.Rows[0]["ID"].ToString() + "\n");
                    strHand.Append("Tourney Name: " + dttournament.Rows[0]["Name"].ToString() + "\n");
                    decimal dBuyin = 0;
                    decimal.TryParse(dttournament.Rows[0]["EntryFeePot"].ToString(), out dBuyin);
                    dBuyin = dBuyin / 100;
                    decimal dRake = 0;
                    decimal.TryParse(dttournament.Rows[0]["EntryFeeRake"].ToString(), out dRake);
                    dRake = dRake / 100;
                    strHand.Append("Tourney Buyin: " + dBuyin.ToString() + " + " + dRake.ToString() + "\n");
                    strHand.Append("Tourney Size: " + dttournament.Rows[0]["NrOfContestants"].ToString() + "\n");
                    int iTourneyPlace = 0;
                    int.TryParse(dttournament.Rows[0]["finalposition"].ToString(), out iTourneyPlace);
                    // Place and winnings are written only for a positive final position, and
                    // winnings only when greater than 0.
                    if (iTourneyPlace > 0)
                    {
                        strHand.Append("Tourney Place: " + iTourneyPlace.ToString() + "\n");
                        decimal dWinAmount = 0;
                        decimal.TryParse(dttournament.Rows[0]["WinAmount"].ToString(), out dWinAmount);
                        dWinAmount = dWinAmount / 100;
                        if (dWinAmount > 0) strHand.Append("Tourney Win Amount: " + dWinAmount.ToString() + "\n");
                    }
                }
                // "hh" gives the 12-hour clock, so the AM/PM marker is worked out separately:
                // 14:05:09 prints as "02:05:09 PM".
                string AMPM = "AM"; if (locStarttime.Hour >= 12) AMPM = "PM";
                strHand.Append("Started At " + locStarttime.Day.ToString() + " " + GetMonthName(locStarttime.Month) + " " + locStarttime.Year.ToString() + " " + locStarttime.ToString("hh:mm:ss") + " " + AMPM + " ET\n");
                if (Inittime.Hour >= 12) AMPM = "PM"; else AMPM = "AM";
                strHand.Append("Ended At " + Inittime.Day.ToString() + " " + GetMonthName(Inittime.Month) + " " + Inittime.Year.ToString() + " " + Inittime.ToString("hh:mm:ss") + " " + AMPM + " ET\n\n");

                Dictionary<string, List<string>> dicShowdowns = new Dictionary<string, List<string>>();

                // Round 0 cards are the hole cards shown for each player, with duplicates removed.
                // They appear on the seat line only if a player has more than one card: exactly
                // four are all printed, and any other count prints the first two.
                if (dtPlayerCard.Rows.Count > 0)
                {
                    foreach (System.Data.DataRow dr in dtPlayerCard.Rows)
                    {
                        int Round = int.Parse(dr["round"].ToString());
                        string strPlayerName = dr["playername"].ToString();
                        if (Round == 0)
                        {
                            if (dicShowdowns.ContainsKey(strPlayerName))
                            {
                                string tmp = GetCardFromRow(dr);
                                if (!dicShowdowns[strPlayerName].Contains(tmp)) dicShowdowns[strPlayerName].Add(tmp);
                            }
                            else
                            {
                                dicShowdowns.Add(strPlayerName, new List<string>());
                                dicShowdowns[strPlayerName].Add(GetCardFromRow(dr));
                            }
                        }
                    }
                }

                strHand.Append("Button is Seat " + DealerPlayerChairNo.ToString() + "\n");
                foreach (System.Data.DataRow dr in dtPlayer.Rows)
                {
                    string strShowdown = "";
                    if (dicShowdowns.ContainsKey(dr["name"].ToString()) && dicShowdowns[dr["name"].ToString()].Count > 1)
                    {
                        if (dicShowdowns[dr["name"].ToString()].Count == 4)
                            strShowdown = " [ " + dicShowdowns[dr["name"].ToString()][0] + ", " + dicShowdowns[dr["name"].ToString()][1] + ", " + dicShowdowns[dr["name"].ToString()][2] + ", " + dicShowdowns[dr["name"].ToString()][3] + " ]";
                        else
                            strShowdown = " [ " + dicShowdowns[dr["name"].ToString()][0] + ", " + dicShowdowns[dr["name"].ToString()][1] + " ]";
                    }
                    // Stored positions count from 0, so position 0 prints as "Seat 1"; cash is in
                    // cents.
                    strHand.Append("Seat " + (int.Parse(dr["position"].ToString()) + 1).ToString() + ": " + dr["name"].ToString() + strShowdown + " ($" + (decimal.Parse(dr["cash"].ToString()) / new decimal(100)).ToString("0.00") + " in chips)\n");
                }

                strHand.Append("\n");
                strHand.Append("ANTES/BLINDS\n");
                // Only phase-0 actions become blind posts. Code 4 is a big blind when its amount
                // equals the halved high limit and a small blind otherwise, code 5 is a dead
                // blind, and code 8 marks the post before it as all-in. Other codes are ignored.
                foreach (System.Data.DataRow dr in dtActions.Rows)
                {
                    if (dr["phase"].ToString() == "0")
                    {
                        int Amount = int.Parse(dr["amount"].ToString());
                        int Action = int.Parse(dr["action"].ToString());
                        if (Action == 4)
                        {
                            if (Amount == myhighLimit) strHand.Append(dr["playername"].ToString() + " posts big blind ($" + (Amount / 100.0).ToString("0.00") + "), ");
                            else strHand.Append(dr["playername"].ToString() + " posts small blind ($" + (Amount / 100.0).ToString("0.00") + "), ");
                        }
                        else if (Action == 5)
                        {
                            strHand.Append(dr["playername"].ToString() + " posts dead blind ($" + (Amount / 100.0).ToString("0.00") + "), ");
                        }
                        else if (Action == 8)//All-In
                        {
                            // Removing the trailing ", " joins the all-in note to the previous
                            // action: "A calls $1.00, " becomes "A calls $1.00 and is all-in, ".
                            if (strHand.ToString().EndsWith(", ")) strHand = strHand.Remove(strHand.Length - 2, 2);
                            strHand.Append(" and is all-in, ");
                        }
                    }
                    else
                        break;
                }
                // Every action line is built as "x, y, z, "; the last separator becomes ".\n". A
                // section with no printable actions gets no period.
                if (strHand.ToString().EndsWith(", "))
                {
                    strHand = strHand.Remove(strHand.Length - 2, 2);
                    strHand.Append(".\n");
                }
                strHand.Append("\n");
                // Once a code 9 appears, later folds on this and every following street are left
                // out; the flag is never cleared inside one hand.
                bool firstAllInHasHappened = false;
                if (dtPreflopActions.Rows.Count > 0)
                {
                    strHand.Append("PRE-FLOP\n");
                    foreach (System.Data.DataRow dr in dtPreflopActions.Rows)
                    {
                        int Amount = int.Parse(dr["amount"].ToString());
                        int Action = int.Parse(dr["action"].ToString());
                        // Pre-flop prints codes 3 and 7 both as "raises", while the later streets
                        // print code 3 as "bets".
                        if (Action == 0 && !firstAllInHasHappened)
                            strHand.Append(dr["playername"].ToString() + " folds, ");
                        else if (Action == 1)
                            strHand.Append(dr["playername"].ToString() + " checks, ");
                        else if (Action == 2)
                            strHand.Append(dr["playername"].ToString() + " calls $" + (Amount / 100.0).ToString("0.00") + ", ");
                        else if (Action == 3)
                            strHand.Append(dr["playername"].ToString() + " raises $" + (Amount / 100.0).ToString("0.00") + ", ");
                        else if (Action == 7)
                            strHand.Append(dr["playername"].ToString() + " raises $" + (Amount / 100.0).ToString("0.00") + ", ");
                        else if (Action == 8)//All-In
                        {
                            if (strHand.ToString().EndsWith(", ")) strHand = strHand.Remove(strHand.Length - 2, 2);
                            strHand.Append(" and is all-in, ");
                        }
                        else if (Action == 9)//STARTS SHOWDOWN!
                        {
                            firstAllInHasHappened = true;
                        }
                    }
                    if (strHand.ToString().EndsWith(", "))
                    {
                        strHand = strHand.Remove(strHand.Length - 2, 2);
                        strHand.Append(".\n");
                    }
                    strHand.Append("\n");
                }
                // The flop line and flop actions are written only when at least three board cards
                // exist; flop actions alone don't trigger them.
                if (lstCommunityCardStrings.Count >= 3)
                {
                    strHand.Append("FLOP [ board cards ");
                    // The first two cards are followed by a comma and the third closes the
                    // bracket, giving "[ board cards Ah,Kd,7c ]".
                    for (int i = 0; i < lstCommunityCardStrings.Count; i++)
                    {
                        if (i < 2)
                            strHand.Append(lstCommunityCardStrings[i] + ",");
                        else if (i == 2)
                            strHand.Append(lstCommunityCardStrings[i] + " ]\n");
                    }

                    foreach (System.Data.DataRow dr in dtFlopActions.Rows)
                    {
                        int Amount = int.Parse(dr["amount"].ToString());
                        int Action = int.Parse(dr["action"].ToString());
                        if (Action == 0 && !firstAllInHasHappened)
                            strHand.Append(dr["playername"].ToString() + " folds, ");
                        else if (Action == 1)
                            strHand.Append(dr["playername"].ToString() + " checks, ");
                        else if (Action == 2)
                            strHand.Append(dr["playername"].ToString() + " calls $" + (Amount / 100.0).ToString("0.00") + ", ");
                        else if (Action == 3)
                            strHand.Append(dr["playername"].ToString() + " bets $" + (Amount / 100.0).ToString("0.00") + ", ");
                        else if (Action == 7)
                            strHand.Append(dr["playername"].ToString() + " raises $" + (Amount / 100.0).ToString("0.00") + ", ");
                        else if (Action == 8)//All-In
                        {
                            if (strHand.ToString().EndsWith(", ")) strHand = strHand.Remove(strHand.Length - 2, 2);
                            strHand.Append(" and is all-in, ");
                        }
                        else if (Action == 9)//STARTS SHOWDOWN!
                        {
                            firstAllInHasHappened = true;
                        }
                    }
                    if (strHand.ToString().EndsWith(", "))
                    {
                        strHand = strHand.Remove(strHand.Length - 2, 2);
                        strHand.Append(".\n");
                    }
                    strHand.Append("\n");
                }
                // The turn section appears when there are turn actions or at least four board
                // cards, so actions with only three cards still get a turn line.
                if (dtTurnActions.Rows.Count > 0 || lstCommunityCardStrings.Count >= 4)
                {
                    strHand.Append("TURN [ board cards ");
                    for (int i = 0; i < lstCommunityCardStrings.Count; i++)
                    {
                        if (i < 3)
                            strHand.Append(lstCommunityCardStrings[i] + ",");
                        else if (i == 3)
                            strHand.Append(lstCommunityCardStrings[i] + " ]\n");
                    }

                    //fix for situation when board was run twice
                    if (lstCommunityCardStrings.Count < 4)
                    {
                        string strCardToAdd = "";
                        // With only three board cards, the loop above leaves three
                        // comma-terminated cards and no closing bracket. A card is then taken from
                        // the first index from 0 to 50 whose string is not on the board, and the
                        // bracket is closed with it.
                        for (int i = 0; i < 51; i++)
                        {
                            if (lstCommunityCardStrings.Contains(CommonFunctions.GetCardStringFromInt52(i)) == false)
                            {
                                strCardToAdd = CommonFunctions.GetCardStringFromInt52(i);
                                break;
                            }
                        }
                        strHand.Append(strCardToAdd + " ]\n");
                    }

                    foreach (System.Data.DataRow dr in dtTurnActions.Rows)
                    {
                        int Amount = int.Parse(dr["amount"].ToString());
                        int Action = int.Parse(dr["action"].ToString());
                        if (Action == 0 && !firstAllInHasHappened)
                            strHand.Append(dr["playername"].ToString() + " folds, ");
                        else if (Action == 1)
                            strHand.Append(dr["playername"].ToString() + " checks, ");
                        else if (Action == 2)
                            strHand.Append(dr["playername"].ToString() + " calls $" + (Amount / 100.0).ToString("0.00") + ", ");
                        else if (Action == 3)
                            strHand.Append(dr["playername"].ToString() + " bets $" + (Amount / 100.0).ToString("0.00") + ", ");
                        else if (Action == 7)
                            strHand.Append(dr["playername"].ToString() + " raises $" + (Amount / 100.0).ToString("0.00") + ", ");
                        else if (Action == 8)//All-In
                        {
                            if (strHand.ToString().EndsWith(", ")) strHand = strHand.Remove(strHand.Length - 2, 2);
                            strHand.Append(" and is all-in, ");
                        }
                        else if (Action == 9)//STARTS SHOWDOWN!
                        {
                            firstAllInHasHappened = true;
                        }
                    }
                    if (strHand.ToString().EndsWith(", "))
                    {
                        strHand = strHand.Remove(strHand.Length - 2, 2);
                        strHand.Append(".\n");
                    }
                    strHand.Append("\n");
                }
                // The river follows the same rules as the turn, with five cards; missing positions
                // are filled one card at a time from index 0 upward.
                if (dtRiverActions.Rows.Count > 0 || lstCommunityCardStrings.Count == 5)
                {
                    strHand.Append("RIVER [ board cards ");
                    for (int i = 0; i < lstCommunityCardStrings.Count; i++)
                    {
                        if (i < 4)
                            strHand.Append(lstCommunityCardStrings[i] + ",");
                        else if (i == 4)
                            strHand.Append(lstCommunityCardStrings[i] + " ]\n");
                    }

                    //fix for situation when board was run twice
                    if (lstCommunityCardStrings.Count < 5)
                    {
                        string strCardToAdd = "";
                        for (int i = 0; i < 51; i++)
                        {
                            if (lstCommunityCardStrings.Contains(CommonFunctions.GetCardStringFromInt52(i)) == false)
                            {
                                strCardToAdd = CommonFunctions.GetCardStringFromInt52(i);
                                break;
                            }
                        }
                        strHand.Append(strCardToAdd + " ]\n");
                    }

                    foreach (System.Data.DataRow dr in dtRiverActions.Rows)
                    {
                        int Amount = int.Parse(dr["amount"].ToString());
                        int Action = int.Parse(dr["action"].ToString());
                        if (Action == 0 && !firstAllInHasHappened)
                            strHand.Append(dr["playername"].ToString() + " folds, ");
                        else if (Action == 1)
                            strHand.Append(dr["playername"].ToString() + " checks, ");
                        else if (Action == 2)
                            strHand.Append(dr["playername"].ToString() + " calls $" + (Amount / 100.0).ToString("0.00") + ", ");
                        else if (Action == 3)
                            strHand.Append(dr["playername"].ToString() + " bets $" + (Amount / 100.0).ToString("0.00") + ", ");
                        else if (Action == 7)
                            strHand.Append(dr["playername"].ToString() + " raises $" + (Amount / 100.0).ToString("0.00") + ", ");
                        else if (Action == 8)//All-In
                        {
                            if (strHand.ToString().EndsWith(", ")) strHand = strHand.Remove(strHand.Length - 2, 2);
                            strHand.Append(" and is all-in, ");
                        }
                        else if (Action == 9)//STARTS SHOWDOWN!
                        {
                            firstAllInHasHappened = true;
                        }
                    }
                    if (strHand.ToString().EndsWith(", "))
                    {
                        strHand = strHand.Remove(strHand.Length - 2, 2);
                        strHand.Append(".\n");
                    }
                    strHand.Append("\n");
                }
                strHand.Append("SHOWDOWN\n");
                if (dtPlayerCard.Rows.Count > 0)
                {
                    // The dictionary is rebuilt from shown cards of rounds above 0, so this
                    // section can list a player the seat line did not, and the reverse.
                    dicShowdowns = new Dictionary<string, List<string>>();
                    foreach (System.Data.DataRow dr in dtPlayerCard.Rows)
                    {
                        int Round = int.Parse(dr["round"].ToString());
                        string strPlayerName = dr["playername"].ToString();
                        if (dr["cardisshown"].ToString() == "1" && Round > 0)
                        {
                            if (dicShowdowns.ContainsKey(strPlayerName))
                            {
                                string tmp = GetCardFromRow(dr);
                                if (!dicShowdowns[strPlayerName].Contains(tmp)) dicShowdowns[strPlayerName].Add(tmp);
                            }
                            else
                            {
                                dicShowdowns.Add(strPlayerName, new List<string>());
                                dicShowdowns[strPlayerName].Add(GetCardFromRow(dr));
                            }
                        }
                    }
                    foreach (KeyValuePair<string, List<string>> item in dicShowdowns)
                    {
                        if (item.Value.Count > 1)
                        {
                            strHand.Append(item.Key + " shows [ ");
                            if (item.Value.Count == 4)
                                strHand.Append(item.Value[0] + ", " + item.Value[1] + ", " + item.Value[2] + ", " + item.Value[3] + " ]\n");
                            else
                                strHand.Append(item.Value[0] + ", " + item.Value[1] + " ]\n");
                        }
                    }
                }
                // Every player with a positive pot share is listed as a winner, amounts in cents;
                // several lines appear for split pots.
                foreach (System.Data.DataRow dr in dtPlayer.Rows)
                {
                    int Amount = int.Parse(dr["potshare"].ToString());
                    if (Amount > 0)
                    {
                        strHand.Append(dr["name"] + " wins $" + (Amount / 100.0).ToString("0.00") + ".\n");
                    }
                }

                strHand.Append("\nSUMMARY\n\n\n");
                // Moves the shared mark forward to this hand's end key, so the next auto import of
                // the database starts near here.
                if (lastOnGameHandGrabbed < Inittime.Year * 10000000000 + Inittime.Month * 100000000 + Inittime.Day * 1000000 + Inittime.Hour * 10000 + Inittime.Minute * 100 + Inittime.Second)
                    lastOnGameHandGrabbed = Inittime.Year * 10000000000 + Inittime.Month * 100000000 + Inittime.Day * 1000000 + Inittime.Hour * 10000 + Inittime.Minute * 100 + Inittime.Second;
                return strHand.ToString();
            }
            catch (Exception err)
            {
                // Any failure, such as a missing column or a non-numeric field, is logged with the
                // error message only, and the hand is dropped.
                string strErrorFile = CommonFunctions.ApplicationPath() + "\\logs\\ongameextractor.log";
                CommonFunctions.Log(strErrorFile, DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString() + " ERROR: "
                    + err.Message + ".  \r\n");
                return "";
            }

        }

        /// <summary>
        /// Holds the separator line that ended the previous block, so the next block starts with it
        /// and no hand header is lost between pieces.
        /// </summary>
        string FirstLineOfNextBlock = "";
        /// <summary>
        /// Reads up to 200,000 lines or 2,000,000 characters and then keeps reading until a line
        /// holding a separator, so a block never ends inside a hand. Adds HeaderText and FooterText
        /// when the block lacks them and reports through IsCompletelyRead whether the stream is at
        /// its end.
        /// </summary>
        private string GetBlock(System.IO.StreamReader sr, out bool IsCompletelyRead, string SplitText, ref string HeaderText, ref string FooterText)
        {
            int iLineCount = 0;
            StringBuilder strBlock = new StringBuilder();
            if (FirstLineOfNextBlock != "") strBlock.Append(FirstLineOfNextBlock + "\n");
            string[] splitTexts = SplitText.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
            while (!sr.EndOfStream)
            {
                strBlock.Append(sr.ReadLine() + "\n");
                iLineCount++;
                // The limit is checked after each line is added, so a block can pass 2,000,000
                // characters by part of one line before the extension below.
                if (iLineCount > 200000 || strBlock.Length > 2000000)
                {
                    break;
                }
            }
            // At end of stream there is nothing to extend, and FirstLineOfNextBlock keeps its old
            // value.
            if (!sr.EndOfStream)
            {
                bool foundSplit = false;
                while (!foundSplit && !sr.EndOfStream)
                {
                    string addLine = sr.ReadLine();
                    // In the nested game-code format an XML declaration line also starts a new
                    // block, because every document in such files begins with one.
                    if (SplitText == "<game gamecode||GAME #" && addLine.Contains("<?xml version=\"1.0\" encoding=\"utf-8\"?>"))
                    {
                        foundSplit = true;
                    }
                    else
                    {
                        for (int i = 0; i < splitTexts.Length; i++)
                        {
                            if (addLine.Contains(splitTexts[i]))
                            {
                                foundSplit = true;
                            }
                        }
                    }
                    if (!foundSplit) strBlock.Append(addLine + "\n");
                    else
                    {
                        // The separator line is not added to this block. It is held for the next
                        // call and will be its first line.
                        FirstLineOfNextBlock = addLine;
                        break;
                    }
                }
            }
            string strBlockAsString = strBlock.ToString();
            // Both checks use the text before the header is inserted, so a block that already
            // starts with the header, as the first one does, doesn't get it twice.
            if (HeaderText != "" && !strBlockAsString.StartsWith(HeaderText))
                strBlock.Insert(0, HeaderText);
            if (FooterText != "" && !strBlockAsString.EndsWith(FooterText))
                strBlock.Append(FooterText);
            strBlockAsString = strBlock.ToString();
            // True also when the stream ended while the extension loop was still looking for a
            // separator, so the caller stops after this block.
            IsCompletelyRead = sr.EndOfStream;
            return strBlockAsString;

        }

        /// <summary>
        /// Card values count from 0 for a two, so 0 to 7 print as "2" to "9" (value + 2), and 8 to
        /// 12 print as T, J, Q, K, A. Colors 0, 1 and 2 are c, s and h, and any other value is d:
        /// value 8 with color 2 gives "Th".
        /// </summary>
        private string GetCardFromRow(System.Data.DataRow row)
        {
            int cardvalue = int.Parse(row["cardvalue"].ToString());
            int cardColor = int.Parse(row["cardColor"].ToString());
            StringBuilder strResult = new StringBuilder();
            if (cardvalue == 12) strResult.Append("A");
            else if (cardvalue == 11) strResult.Append("K");
            else if (cardvalue == 10) strResult.Append("Q");
            else if (cardvalue == 9) strResult.Append("J");
            else if (cardvalue == 8) strResult.Append("T");
            else strResult.Append((cardvalue + 2).ToString());
            if (cardColor == 0) strResult.Append("c");
            else if (cardColor == 1) strResult.Append("s");
            else if (cardColor == 2) strResult.Append("h");
            else strResult.Append("d");
            return strResult.ToString();
        }

        /// <summary>
        /// Maps 1 to 12 to three-letter English month names; any other number gives an empty
        /// string, leaving a double space in the time line.
        /// </summary>
        private string GetMonthName(int MonthInt)
        {
            if (MonthInt == 1) return "Jan";
            if (MonthInt == 2) return "Feb";
            if (MonthInt == 3) return "Mar";
            if (MonthInt == 4) return "Apr";
            if (MonthInt == 5) return "May";
            if (MonthInt == 6) return "Jun";
            if (MonthInt == 7) return "Jul";
            if (MonthInt == 8) return "Aug";
            if (MonthInt == 9) return "Sep";
            if (MonthInt == 10) return "Oct";
            if (MonthInt == 11) return "Nov";
            if (MonthInt == 12) return "Dec";
            return "";
        }

        /// <summary>
        /// Adds the hand and updates the distinct table, game-type and player name lists, plus the
        /// tournament data for tournament hands. Every exception is swallowed and the result is
        /// true in every case. A failure after hands.Add leaves the hand stored but the name lists
        /// or tournament data unchanged.
        /// </summary>
        public bool AddHand(Hand NewHand)
        {
            try
            {
                //Cap table name at 70 characters
                if (NewHand.TableName.Length > 70) { NewHand.TableName = NewHand.TableName.Substring(0, 70); }

                // The table name is shortened before it is stored, so TableNames holds the
                // shortened form.
                hands.Add(NewHand);
                if (!tableNames.Contains(NewHand.TableName)) tableNames.Add(NewHand.TableName);
                if (!gameTypes.Contains(NewHand.GameType)) gameTypes.Add(NewHand.GameType);

                //add players to playerNames
                if (NewHand.Players.PlayerCount > 500)
                { //Faster when there are large number of players
                    // For a very large player list, the names are collected into a set, names
                    // already present are removed, and the rest are appended. This replaces one
                    // List.Contains scan per player; duplicate names within the hand are kept
                    // once.
                    HashSet<string> playerSet = new HashSet<string>();
                    for (int i = 0; i < NewHand.Players.PlayerCount; i++)
                    {
                        playerSet.Add(NewHand.Players[i].PlayerName);
                    }
                    playerSet.ExceptWith(playerNames);
                    playerNames.AddRange(playerSet);
                }
                else
                {
                    //Faster for smaller lists
                    for (int i = 0; i < NewHand.Players.PlayerCount; i++)
                    {
                        if (!playerNames.Contains(NewHand.Players[i].PlayerName))
                            playerNames.Add(NewHand.Players[i].PlayerName);
                    }
                }
                // The summary flag is raised as soon as one summary hand arrives and is not
                // cleared here.
                if (NewHand.IsTourney)
                {
                    if (NewHand.IsTourneySummary) isTourneySummary = true;
                    UpdateTourneyList(NewHand);
                }
            }
            catch
            {
            }
            return true;
        }

        // For merge tournaments 
        private void UpdateTourneyList(Hand NewHand)
        {
            // Applies only when a tourney with this key already exists. It searches the key and
            // its suffixed forms for one that can take this hand.
            if (NewHand.TourneyNumber != "" && NewHand.SiteID == (int)Parsers.SitesType.Merge
                && tourneyList.TourneyList.ContainsKey(NewHand.SiteID.ToString() + "0" + NewHand.TourneyNumber))
            {
                string initialtn = NewHand.SiteID.ToString() + "0" + NewHand.TourneyNumber;
                string tnSuffix = "";
                bool tourneyFound = false;
                do
                {
                    Tourney t = tourneyList.TourneyList[initialtn + tnSuffix];
                    // A candidate qualifies if its last hand is no more than 20 minutes before
                    // this hand starts. It must also have no player with a stated or calculated
                    // finish of 1 or 2; a candidate with such a player gets no hand.
                    if (t.LastHandTimeStamp >= NewHand.StartDate.AddMinutes(-20))
                    {
                        bool isNotEnded = false;
                        foreach (KeyValuePair<string, TourneyPlayer> pair in t.TourneyPlayers)
                        {
                            if ((pair.Value.StatedFinishPosition == 1 || pair.Value.StatedFinishPosition == 2
                                || pair.Value.CalculatedFinishPosition == 1 || pair.Value.CalculatedFinishPosition == 2))
                            { isNotEnded = true; break; }
                        }
                        if (!isNotEnded)
                        {
                            // Reusing the base key appends an empty suffix, leaving the tourney
                            // number unchanged.
                            NewHand.TourneyNumber += tnSuffix;
                            tourneyFound = true;
                            break;
                        }
                    }
                    if (tnSuffix == "") { tnSuffix = "1"; }
                    // The suffix runs "", then "0002", "0003" and so on, because the step from ""
                    // first goes through "1". With keys X and X0002 both rejected, the loop ends
                    // at X0003, which does not exist, and the hand is numbered with suffix 0003,
                    // creating a new tourney below.
                    tnSuffix = (int.Parse(tnSuffix) + 1).ToString("D4");
                } while (tourneyList.TourneyList.ContainsKey(initialtn + tnSuffix));
                if (!tourneyFound)
                {
                    NewHand.TourneyNumber += tnSuffix;
                }
            }
            // Creates the entry when no tourney exists under the final key, including a key just
            // created by a suffix.
            if (NewHand.TourneyNumber != "" && !tourneyList.TourneyList.ContainsKey(NewHand.SiteID.ToString() + "0" + NewHand.TourneyNumber))
            {
                Tourney NewTourney = new Tourney();
                NewTourney.Buyin = Convert.ToInt32(NewHand.TourneyBuyin * 100);
                // Start chips are set only when every player in the hand has the same positive
                // stack: 1500, 1500, 1500 gives 1500, while 1500 and 1490 leave the value unset.
                decimal TSC = -1;
                foreach (PlayerHand ph in NewHand.Players.Player)
                {
                    if (TSC < 0)
                    {
                        TSC = ph.StackSize;
                    }
                    else
                    {
                        if (ph.StackSize != TSC)
                        {
                            TSC = -1;
                            break;
                        }
                    }
                }
                if (TSC > 0) NewTourney.TourneyStartChips = TSC;
                // Filename is the name part of fullFilename. When it is empty, the modification
                // time is set to one hour before now; otherwise the file's last write time is
                // read.
                if (Filename == "")
                {
                    NewTourney.Filename = fullFilename;
                    NewTourney.FileLastModifiedTime = System.DateTime.Now.AddHours(-1);
                }
                else
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(fullFilename);
                    NewTourney.Filename = fullFilename;
                    NewTourney.FileLastModifiedTime = fi.LastWriteTime;
                }
                NewTourney.FirstHandTimeStamp = NewHand.StartDate;
                if (NewHand.IsTourneySummary) NewTourney.ImportType_ID = (int)eImportType.Summary;
                else NewTourney.ImportType_ID = (int)eImportType.History;
                // A summary's end time, when present, becomes the last-hand time; otherwise the
                // hand's start time is used.
                if (NewHand.TourneySummaryEndTime != null) NewTourney.LastHandTimeStamp = NewHand.TourneySummaryEndTime.Value;
                else NewTourney.LastHandTimeStamp = NewHand.StartDate;
                // The game enum is offset by 1 for PokerGame_id, while the game type is stored as
                // is.
                NewTourney.PokerGame_id = Convert.ToInt32(NewHand.PokerGame) + 1;
                NewTourney.PokerGameType_id = Convert.ToInt32(NewHand.PokerGameType);
                NewTourney.Rake = Convert.ToInt32(NewHand.TourneyEntryFee * 100);
                NewTourney.Site_id = NewHand.SiteID;
                NewTourney.SpeedType_id = NewHand.TourneySpeed;
                NewTourney.TourneyTables = NewHand.TourneyTables;
                NewTourney.TourneyNumber = NewHand.TourneyNumber;
                NewTourney.TourneySize = NewHand.TourneySize;
                // The type is appended to the comma list only if that text is not already a
                // substring of it.
                if (NewHand.TourneyType != null && !NewTourney.TourneyType.Contains(NewHand.TourneyType))
                {
                    if (NewTourney.TourneyType != "") NewTourney.TourneyType += ",";
                    NewTourney.TourneyType += NewHand.TourneyType;
                }
                tourneyList.TourneyList.Add(NewHand.SiteID.ToString() + "0" + NewHand.TourneyNumber, NewTourney);
            }

            // Runs for every tournament hand, new tourney or not, and only widens the stored
            // ranges: DateTime.MinValue start times are ignored, and size and table counts keep
            // their maxima.
            if (tourneyList.TourneyList.ContainsKey(NewHand.SiteID.ToString() + "0" + NewHand.TourneyNumber))
            {
                Tourney curTourney = tourneyList.TourneyList[NewHand.SiteID.ToString() + "0" + NewHand.TourneyNumber];
                if (curTourney.FirstHandTimeStamp > NewHand.StartDate && NewHand.StartDate != DateTime.MinValue)
                    curTourney.FirstHandTimeStamp = NewHand.StartDate;
                if (curTourney.LastHandTimeStamp < NewHand.StartDate && NewHand.StartDate != DateTime.MinValue)
                    curTourney.LastHandTimeStamp = NewHand.StartDate;
                if (curTourney.TourneySize < NewHand.TourneySize)
                    curTourney.TourneySize = NewHand.TourneySize;
                if (curTourney.TourneyTables < NewHand.TourneyTables)
                    curTourney.TourneyTables = NewHand.TourneyTables;
                if (NewHand.TourneyType != null && NewHand.TourneyType != ""
                    && !curTourney.TourneyType.Contains(NewHand.TourneyType))
                    curTourney.TourneyType = curTourney.TourneyType + "," + NewHand.TourneyType;
                foreach (PlayerHand ph in NewHand.Players.Player)
                {
                    // A player first seen in this hand gets times from stated start and end when
                    // the hand has them. Otherwise the times come from the hand start, and from
                    // the summary end when there is one.
                    if (!curTourney.TourneyPlayers.ContainsKey(ph.PlayerName))
                    {
                        TourneyPlayer NewTourneyPlayer = new TourneyPlayer();
                        if (ph.StatedTourneyStart == DateTime.MinValue)
                        {
                            NewTourneyPlayer.FirstHandTimeStamp = NewHand.StartDate;
                            if (NewHand.TourneySummaryEndTime != null)
                            {
                                if (ph.StatedTourneyFinishPosition == 1 || ph.StatedTourneyFinishPosition == 2)
                                    NewTourneyPlayer.LastHandTimeStamp = NewHand.TourneySummaryEndTime.Value;
                                else if (ph.StatedTourneyFinishPosition > 2)
                                {
                                    try
                                    {
                                        // For finishers below second, the exit time is estimated
                                        // by scaling the tourney's length by 1 - (place - 2) /
                                        // players. Place 6 of 10 over 3600 seconds gives 0.4, so
                                        // 2160 seconds, and the player's last time becomes hand
                                        // start plus 36 minutes.
                                        double denorm = ((double)(ph.StatedTourneyFinishPosition - 2) / (double)NewHand.Players.PlayerCount);
                                        TimeSpan ts = curTourney.LastHandTimeStamp - curTourney.FirstHandTimeStamp;
                                        int seconds = Convert.ToInt32((double)(ts.TotalSeconds - ts.TotalSeconds * denorm));
                                        NewTourneyPlayer.LastHandTimeStamp = NewHand.StartDate.AddSeconds(seconds);
                                    }
                                    catch { NewTourneyPlayer.LastHandTimeStamp = NewHand.TourneySummaryEndTime.Value; }
                                }
                                else NewTourneyPlayer.LastHandTimeStamp = NewHand.TourneySummaryEndTime.Value;
                            }
                            else NewTourneyPlayer.LastHandTimeStamp = NewHand.StartDate;
                        }
                        else
                        {
                            NewTourneyPlayer.FirstHandTimeStamp = ph.StatedTourneyStart;
                            NewTourneyPlayer.LastHandTimeStamp = ph.StatedTourneyEnd;
                        }
                        NewTourneyPlayer.PlayerName = ph.PlayerName;
                        NewTourneyPlayer.TheTourney = curTourney;
                        curTourney.TourneyPlayers.Add(ph.PlayerName, NewTourneyPlayer);
                    }
                    // The same rules are applied again to every player, new or existing. Without a
                    // summary end time, the last time only moves forward.
                    TourneyPlayer player = curTourney.TourneyPlayers[ph.PlayerName];
                    if (player.FirstHandTimeStamp > NewHand.StartDate && NewHand.StartDate != DateTime.MinValue) player.FirstHandTimeStamp = NewHand.StartDate;
                    if (ph.StatedTourneyStart == DateTime.MinValue)
                    {
                        if (NewHand.TourneySummaryEndTime != null)
                        {
                            if (ph.StatedTourneyFinishPosition == 1 || ph.StatedTourneyFinishPosition == 2)
                                player.LastHandTimeStamp = NewHand.TourneySummaryEndTime.Value;
                            else if (ph.StatedTourneyFinishPosition > 2)
                            {
                                try
                                {
                                    double denorm = ((double)(ph.StatedTourneyFinishPosition - 2) / (double)NewHand.Players.PlayerCount);
                                    TimeSpan ts = curTourney.LastHandTimeStamp - curTourney.FirstHandTimeStamp;
                                    int seconds = Convert.ToInt32((double)(ts.TotalSeconds - ts.TotalSeconds * denorm));
                                    player.LastHandTimeStamp = NewHand.StartDate.AddSeconds(seconds);
                                }
                                catch { player.LastHandTimeStamp = NewHand.TourneySummaryEndTime.Value; }
                            }
                            else player.LastHandTimeStamp = NewHand.TourneySummaryEndTime.Value;
                        }
                        else
                        {
                            if (player.LastHandTimeStamp < NewHand.StartDate) player.LastHandTimeStamp = NewHand.StartDate;
                        }
                    }
                    else
                    {
                        player.FirstHandTimeStamp = ph.StatedTourneyStart;
                        player.LastHandTimeStamp = ph.StatedTourneyEnd;
                    }
                    // Finish positions and finished flags are overwritten by every hand, so the
                    // last hand seen for a player decides them.
                    player.StatedFinishPosition = ph.StatedTourneyFinishPosition;
                    player.CalculatedFinishPosition = ph.CalculatedTourneyFinishPosition;
                    player.StatedTourneyEnded = ph.StatedTourneyOverForPlayer;
                    player.CalculatedTourneyEnded = ph.CalculatedTourneyOverForPlayer;
                    // Bounty tournaments add each hand's stated winnings to the total, and other
                    // tournaments replace the total with the latest value.
                    if (NewHand.IsTourney && NewHand.TourneyBounty > 0) player.StatedWinnings += Convert.ToInt32(ph.StatedTourneyWinnings * 100);
                    else player.StatedWinnings = Convert.ToInt32(ph.StatedTourneyWinnings * 100);
                    player.StatedICMWinnings = Convert.ToInt32(ph.StatedTourneyICMWinnings * 100);
                    // For the listed SiteID values, rebuys are added up across hands; for other
                    // sites the latest value replaces the total.
                    if ((NewHand.SiteID == 2 || NewHand.SiteID == 1
                        || NewHand.SiteID == 17 || NewHand.SiteID == 19
                        || NewHand.SiteID == 4 || NewHand.SiteID == 0) && NewHand.IsTourney)
                        player.RebuyAmounts += Convert.ToInt32(ph.StatedTourneyRebuys * 100);
                    else player.RebuyAmounts = Convert.ToInt32(ph.StatedTourneyRebuys * 100);
                    player.CalculatedWinnings = Convert.ToInt32(ph.CalculatedTourneyWinnings * 100);
                }
            }
        }

        public int HandCount
        {
            get { return hands.Count; }
        }

        public string FullFilename
        {
            get { return fullFilename; }
            set { fullFilename = value; }
        }

        public string Filename
        {
            // Only the name part of FullFilename, so an empty FullFilename gives an empty
            // Filename; UpdateTourneyList tests that case.
            get { return System.IO.Path.GetFileName(FullFilename); }
        }

        long lastImportedHandNumber = 0;
        public long LastImportedHandNumber
        {
            get { return lastImportedHandNumber; }
            set { lastImportedHandNumber = value; }
        }

        public bool IsOngameSplit
        {
            get { return isOngameSplit; }
            set { isOngameSplit = value; }
        }

        public bool IsTourneySummary
        {
            get { return isTourneySummary; }
            set { isTourneySummary = value; }
        }

        public bool IsPrimaSplit
        {
            get { return isPrimaSplit; }
            set { isPrimaSplit = value; }
        }

        public int HandsThatCouldNotBeParsed
        {
            get { return handsThatCouldNotBeParsed; }
        }

        public int HandsThatWereIncomplete
        {
            get { return handsThatWereIncomplete; }
        }

        public int HandsThatImportedWithErrors
        {
            get { return handsThatImportedWithErrors; }
        }

        public int HandsFromInvalidGames
        {
            get { return handsFromInvalidGames; }
        }

        List<string> importedHandedNumbers = new List<string>();
        public List<string> ImportedHandedNumbers
        {
            get { return importedHandedNumbers; }
            set { importedHandedNumbers = value; }
        }

        /// <summary>
        /// Setting at index HandCount goes through AddHand, so the name lists and tournament data
        /// are updated. Setting an existing index replaces the hand without touching those lists.
        /// </summary>
        public Hand this[int index]
        {
            get { return hands[index]; }
            set
            {
                if (index == hands.Count) AddHand(value);
                else hands[index] = value;
            }
        }

        private string fullFilename = "";
        private int handsThatCouldNotBeParsed = 0;
        private int handsThatWereIncomplete = 0;
        private int handsThatImportedWithErrors = 0;
        private int handsFromInvalidGames = 0;
        private bool isOngameSplit = false;
        private bool isTourneySummary = false;
        private bool isPrimaSplit = false;



        /// <summary>
        /// Distinct table names in insertion order, filled by AddHand.
        /// </summary>
        List<string> tableNames = new List<string>();
        public List<string> TableNames
        {
            get { return tableNames; }
        }
        List<GameType> gameTypes = new List<GameType>();
        public List<GameType> GameTypes
        {
            get { return gameTypes; }
        }
        /// <summary>
        /// Distinct player names across all added hands; AddHand appends to this list and never
        /// removes from it.
        /// </summary>
        List<string> playerNames = new List<string>();

        public List<string> PlayerNames
        {
            get { return playerNames; }
        }

        /// <summary>
        /// Hands in the order added; HandCount and the indexer read this list.
        /// </summary>
        List<Hand> hands = new List<Hand>();


    }
}
