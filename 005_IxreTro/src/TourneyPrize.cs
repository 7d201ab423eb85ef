/*
 * Describes one prize table (a tournament size, buy-in, rake and the prize for each paid place)
 * and keeps a static list of such tables loaded from configuration text. Each line of text is
 * parsed by the string constructor. LoadPrizes fills the list once from a resource embedded in the
 * executing assembly. LoadPrizesFromFile rebuilds the list from a base file and a custom file in
 * the application's Config folder whenever either has been written since the last load. The
 * TourneyPrizes getter loads the embedded table on first read if nothing is loaded yet, and lines
 * that fail to parse are dropped without notice.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Globalization;

namespace IxreTro {
    public class TourneyPrize 
    {
        /// <summary>
        /// Write times recorded at the last file load, one per file, which LoadPrizesFromFile
        /// compares against to decide whether to rebuild.
        /// </summary>
        private static DateTime LastModifiedDate;
        private static DateTime LastModifiedUserDate;
        private static List<TourneyPrize> tourneyPrizes;
        private static CultureInfo usCulture = new System.Globalization.CultureInfo("en-US");
        private static string fileName = null;
        private static string userFileName = null;

        private decimal buyin;
        public decimal BuyIn {
            get { return buyin; }
            private set { buyin = value; }
        }

        private decimal rake;
        public decimal Rake {
            get { return rake; }
            private set { rake = value; }
        }

        private int tourneySize;
        public int TourneySize {
            get { return tourneySize; }
            private set { tourneySize = value; }
        }

        private decimal[] prizes;
        public decimal[] Prizes {
            get { return prizes; }
            private set { prizes = value; }
        }

        private int placesPaid;
        public int PlacesPaid {
            get { return placesPaid; }
            private set { placesPaid = value; }
        }

        private int lastPlayerToEliminate;
        public int LastPlayerToEliminate {
            get { return lastPlayerToEliminate; }
            private set { lastPlayerToEliminate = value; }
        }

        /// <summary>
        /// The first read loads the embedded table, so callers never see null unless that load
        /// throws.
        /// </summary>
        public static List<TourneyPrize> TourneyPrizes {
            get {
                if (tourneyPrizes == null)
                    LoadPrizes();
                return tourneyPrizes;
            }
            private set { tourneyPrizes = value; }
        }

        /// <summary>
        /// Parses "size, buyin, rake, prize1, prize2, ...". Split with a count of 4 leaves every
        /// prize in the fourth piece, which is then split again; e.g. "6, 10, 1, 39, 21" gives size
        /// 6, buy-in 10, rake 1 and prizes [39, 21]. Fewer than four pieces throws
        /// ArgumentException, and a malformed number throws FormatException.
        /// </summary>
        public TourneyPrize(string line) {
            int tourneySize;
            decimal buyin;
            decimal rake;
            decimal[] winningData;
            {
                string[] splitdata = line.Split(new char[] { ',' }, 4);
                if (splitdata.Length <= 3)
                    throw new ArgumentException();
                tourneySize = int.Parse(splitdata[0].Trim(), usCulture);
                buyin = decimal.Parse(splitdata[1].Trim(), usCulture);
                rake = decimal.Parse(splitdata[2].Trim(), usCulture);
                // A zero size or a zero buy-in rejects the line; a zero rake is accepted.
                if (tourneySize == 0 || buyin == 0)
                    throw new ArgumentException();
                string[] winningstring = splitdata[3].Trim().Split(',');
                winningData = new decimal[winningstring.Length];
                for (int i = 0; i < winningstring.Length; i++) {
                    winningData[i] = decimal.Parse(winningstring[i].Trim(), usCulture);
                }
                this.Initialize(tourneySize, buyin, rake, winningData);
            }

        }

        public TourneyPrize(int TourneySize, decimal BuyIn, decimal Rake, decimal[] Prizes) {
            this.Initialize(TourneySize, BuyIn, Rake, Prizes);
        }

        /// <summary>
        /// PlacesPaid is the prize count. LastPlayerToEliminate counts prizes up to and including
        /// the first one that differs from the first prize, or all of them if every prize is equal,
        /// and drops to 0 if that count is 2 or less. E.g. [10, 10, 10, 5] gives 4, [20, 10] gives
        /// 2 and then 0, and [15, 15, 15] gives 3. An empty array makes Prizes[0] throw.
        /// </summary>
        private void Initialize(int TourneySize, decimal BuyIn, decimal Rake, decimal[] Prizes) {
            this.TourneySize = TourneySize;
            this.BuyIn = BuyIn;
            this.Rake = Rake;
            this.Prizes = Prizes;
            this.PlacesPaid = Prizes.Length;
            this.LastPlayerToEliminate = 0;
            decimal firstprize = Prizes[0];
            foreach (decimal prize in Prizes) {
                this.LastPlayerToEliminate++;
                if (firstprize != prize)
                    break;
            }
            if (this.LastPlayerToEliminate <= 2)
                this.LastPlayerToEliminate = 0;
        }
            
        public static void LoadPrizes() {
            Assembly asm = Assembly.GetExecutingAssembly();
            List<string> lines = new List<string>();
            string line;
            // The resource name is the assembly name followed by ".StarsHyperTurbos.cfg". If no
            // such resource exists, GetManifestResourceStream returns null and the StreamReader
            // constructor throws ArgumentNullException.
            using (StreamReader reader = new StreamReader(asm.GetManifestResourceStream(asm.GetName().Name + ".StarsHyperTurbos.cfg"))) {
                while ((line = reader.ReadLine()) != null)
                    lines.Add(line);
            }

            // The resource is read before this check, so a call made after the list exists reads
            // it again and then keeps the current list unchanged.
            if (tourneyPrizes != null)
                return;

            tourneyPrizes = new List<TourneyPrize>();
            foreach (string prizeline in lines) {
                try {
                    // Text from the first '#' onward is a comment, and a line with nothing before
                    // the '#' is skipped. Lines without '#' go straight to the parser, where blank
                    // or malformed ones throw and are swallowed by the catch.
                    if (prizeline.Contains("#")) {
                        string textBeforecoma = prizeline.Substring(0, prizeline.IndexOf('#')).Trim();
                        if (textBeforecoma.Length == 0)
                            continue;
                        tourneyPrizes.Add(new TourneyPrize(textBeforecoma));
                    }
                    else
                        tourneyPrizes.Add(new TourneyPrize(prizeline));
                }
                catch {
                }
            }
        }
        public static void LoadPrizesFromFile() {
            
            // The two paths are built once, on the first call, from the application path.
            if (fileName == null) {
                    fileName = Path.Combine(CommonFunctions.ApplicationPath(), "Config\\StarsHyperTurbos.cfg");
                    userFileName = Path.Combine(CommonFunctions.ApplicationPath(), "Config\\StarsHyperTurbosCustom.cfg");
            }
            
            if (File.Exists(fileName) || File.Exists(userFileName)) {
                //Get last modified date of file
                FileInfo fileInfo = new FileInfo(fileName);
                FileInfo userfileInfo = new FileInfo(userFileName);
                // Only reload the file if the file date has changed
                if (TourneyPrizes == null || fileInfo.LastWriteTime > LastModifiedDate || userfileInfo.LastWriteTime > LastModifiedUserDate) {
                    TourneyPrizes = new List<TourneyPrize>();
                    string[] lines;
                    if (File.Exists(fileName)) {
                        LastModifiedDate = fileInfo.LastWriteTime;
                        lines = File.ReadAllLines(fileName);
                        foreach (string prizeline in lines) {
                            try {
                                if (prizeline.Contains("#")) {
                                    string textBeforecoma = prizeline.Substring(0, prizeline.IndexOf('#')).Trim();
                                    if (textBeforecoma.Length == 0)
                                        continue;
                                    TourneyPrizes.Add(new TourneyPrize(textBeforecoma));
                                }
                                else
                                    TourneyPrizes.Add(new TourneyPrize(prizeline));
                            }
                            catch {
                            }
                        }
                    }
                    // Custom file entries are appended after the base file's, so both sets stay in
                    // the list.
                    if (File.Exists(userFileName)) {
                        LastModifiedUserDate = userfileInfo.LastWriteTime;
                        lines = File.ReadAllLines(userFileName);
                        foreach (string prizeline in lines) {
                            try {
                                if (prizeline.Contains("#")) {
                                    string textBeforecoma = prizeline.Substring(0, prizeline.IndexOf('#')).Trim();
                                    if (textBeforecoma.Length == 0)
                                        continue;
                                    TourneyPrizes.Add(new TourneyPrize(textBeforecoma));
                                }
                                else
                                    TourneyPrizes.Add(new TourneyPrize(prizeline));
                            }
                            catch {
                            }
                        }
                    }
                }
            }
        }
    }
}
