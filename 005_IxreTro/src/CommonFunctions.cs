/*
 * Converts between stored numeric or enum codes and display strings for cards, starting-hand
 * classes, action sequences, game variants, game types and currencies, extracts substrings from
 * text lines, and reads ordinal words as numbers. It also assigns finishing places from one hand's
 * stacks, wagers and winnings, groups tournament stacks into big-blind buckets, creates per-user
 * data folders on demand, and appends log text. Most converters return a default such as an empty
 * string, 0, -1 or a fixed enum member instead of throwing, and the paired To/From methods use the
 * same literal strings, so listed values round-trip. One configuration setting is read lazily on
 * first use and cached in a static field until ReloadConfigurationFile reads the file again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;

namespace IxreTro
{
    public static partial class CommonFunctions
    {
        /// <summary>
        /// Cached copy of the alternate date format setting. Only LoadConfiguration writes it, and
        /// it stays false until the configuration has been loaded once.
        /// </summary>
        private static bool williamHillAlternateDateFormat;

        /// <summary>
        /// Reads the configuration file again without checking whether it was already loaded, and
        /// refreshes the cached setting. The property below loads only on its first read, so call
        /// this after the file changes.
        /// </summary>
        public static void ReloadConfigurationFile()
        {
            LoadConfiguration();
        }

        /// <summary>
        /// Lazy accessor: the first read runs LoadConfiguration, and later reads return the cached
        /// field without touching the file.
        /// </summary>
        public static bool WilliamHillAlternateDateFormat
        {
            get
            {
                if (!ConfigurationLoaded)
                    LoadConfiguration();
                return williamHillAlternateDateFormat;
            }
        }

        /// <summary>
        /// Reads the configuration file and caches the one setting this class exposes.
        /// </summary>
        private static void LoadConfiguration()
        {
            try
            {
                // Any exception from the read is swallowed, so a missing or unreadable file still
                // continues to the lines below.
                Configuration.ReadConfigurationFile();
            }
            catch
            {
            }
            // Set even when the read threw, so the property getter does not retry a failed load;
            // only ReloadConfigurationFile reads the file again.
            ConfigurationLoaded = true;
            williamHillAlternateDateFormat = Configuration.WilliamHillAlternateDateFormat;
        }

        /// <summary>
        /// Converts a card number 1..52 to two characters, rank then suit. The numbers run in
        /// blocks of 13 per suit in the order d, c, h, s, and each block goes from A up to K. 0
        /// means no card and gives an empty string.
        /// </summary>
        public static string GetCardStringFromInt52(int CardVal)
        {
            if (CardVal == 0)
                return "";

            // Shifts to zero-based so the range checks pick the suit block and the remainder mod
            // 13 picks the rank. For example, 1 becomes 0 (Ad), 14 becomes 13 (Ac) and 52 becomes
            // 51 (Ks).
            CardVal--;
            string Suit;
            // Any value outside the first three ranges falls through to spades, including values
            // above 52.
            if (CardVal >= 0 && CardVal <= 12)
                Suit = "d";
            else if (CardVal >= 13 && CardVal <= 25)
                Suit = "c";
            else if (CardVal >= 26 && CardVal <= 38)
                Suit = "h";
            else
                Suit = "s";

            string Rank = "";
            // Remainder 0 is the ace, 9 to 12 are T, J, Q and K, and remainders 1 to 8 print as
            // the digits 2 to 9. For example, card 5 becomes 4, which gives rank "5" and the text
            // "5d". A negative remainder matches no branch and leaves the rank empty.
            int CardValMod13 = CardVal % 13;
            if (CardValMod13 == 0)
                Rank = "A";
            else if (CardValMod13 > 0 && CardValMod13 < 9)
                Rank = (CardValMod13 + 1).ToString();
            else if (CardValMod13 == 9)
                Rank = "T";
            else if (CardValMod13 == 10)
                Rank = "J";
            else if (CardValMod13 == 11)
                Rank = "Q";
            else if (CardValMod13 == 12)
                Rank = "K";

            return (Rank + Suit);
        }

        /// <summary>
        /// Reads a number from 1 to 10, written as a digit or as an English ordinal word, as its
        /// integer. Matching ignores case because the text is lowercased first. Anything else gives
        /// 0, such as "11" or text with surrounding spaces, and a null argument throws at ToLower.
        /// </summary>
        public static int GetNumberIntFromText(string Text)
        {
            Text = Text.ToLower();
            switch (Text)
            {
                case "1":
                case "first":
                    return 1;
                case "2":
                case "second":
                    return 2;
                case "3":
                case "third":
                    return 3;
                case "4":
                case "fourth":
                    return 4;
                case "5":
                case "fifth":
                    return 5;
                case "6":
                case "sixth":
                    return 6;
                case "7":
                case "seventh":
                    return 7;
                case "8":
                case "eighth":
                    return 8;
                case "9":
                case "ninth":
                    return 9;
                case "10":
                case "tenth":
                    return 10;
            }
            return 0;
        }

        /// <summary>
        /// Reduces a table name to ASCII letters, digits, spaces and parentheses, dropping every
        /// other character, and then trims the ends. For example, "Table #5 (6-max)" becomes "Table
        /// 5 (6max)". Null or empty input returns an empty string instead of throwing.
        /// </summary>
        public static string FixTableName(string TableName)
        {
            if (TableName == null || TableName == "")
                return "";
            else
            {
                StringBuilder Name = new StringBuilder();

                for (int i = 0; i < TableName.Length; i++)
                {
                    // These checks compare character codes, so accented and other non-ASCII
                    // letters are removed as well.
                    if (
                        (TableName[i] >= '0' && TableName[i] <= '9') ||
                        (TableName[i] >= 'A' && TableName[i] <= 'Z') ||
                        (TableName[i] >= 'a' && TableName[i] <= 'z') ||
                        (TableName[i] == ' ') ||
                        (TableName[i] == '(') ||
                        (TableName[i] == ')')
                        )
                    {
                        Name.Append(TableName[i]);
                    }
                }

                // Trim runs after filtering, so it also removes spaces that dropped characters
                // left at either end. For example, "#  Main" gives "Main".
                return Name.ToString().Trim();
            }
        }
        /// <summary>
        /// Shorthand for the four-argument overload, starting after the first occurrence of
        /// FirstSearch.
        /// </summary>
        public static string GetBetween(string Line, string FirstSearch, string LastSearch)
        {
            return GetBetween(Line, FirstSearch, LastSearch, false);
        }

        /// <summary>
        /// Returns the trimmed text that starts after FirstSearch and ends before the next
        /// LastSearch, or at the end of Line when LastSearch is empty. UseLastIndex starts from the
        /// last occurrence of FirstSearch instead of the first. A missing FirstSearch, or any
        /// exception such as one from a null Line, gives an empty string. For example, ("Seat 3:
        /// Bob (10)", "Seat ", ":") starts at index 5, finds ":" at 6 and returns "3".
        /// </summary>
        public static string GetBetween(string Line, string FirstSearch, string LastSearch, bool UseLastIndex)
        {
            try
            {
                int StartIndex;
                int EndIndex;
                if (UseLastIndex)
                {
                    // Returns early when FirstSearch is absent; otherwise LastIndexOf would give
                    // -1 and the start would land FirstSearch.Length - 1 characters into Line.
                    if (!Line.Contains(FirstSearch))
                        return "";

                    // StartIndex points just past the match, so FirstSearch itself never appears
                    // in the result.
                    StartIndex = Line.LastIndexOf(FirstSearch) + FirstSearch.Length;
                    if (LastSearch == "")
                        EndIndex = Line.Length;
                    else
                        EndIndex = Line.IndexOf(LastSearch, StartIndex);
                    // If LastSearch is not found, IndexOf gives -1 and the length goes negative,
                    // so Substring throws and the catch returns an empty string. A LastSearch
                    // right at the start gives an empty result.
                    return Line.Substring(StartIndex, EndIndex - StartIndex).Trim();
                }
                else
                {
                    if (!Line.Contains(FirstSearch))
                        return "";

                    StartIndex = Line.IndexOf(FirstSearch) + FirstSearch.Length;
                    if (LastSearch == "")
                        EndIndex = Line.Length;
                    else
                        EndIndex = Line.IndexOf(LastSearch, StartIndex);
                    // This branch checks the range before calling Substring, so a LastSearch that
                    // is missing, or found right at the start, returns an empty string without
                    // reaching the catch.
                    if (EndIndex > StartIndex)
                        return Line.Substring(StartIndex, EndIndex - StartIndex).Trim();
                    else
                        return "";
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Works like GetBetween, except that an empty LastSearch ends the result at the first line
        /// feed after the start instead of at the end of Line. Neither UseLastIndex branch checks
        /// the range, so a LastSearch that is not found makes Substring throw and the catch returns
        /// an empty string.
        /// </summary>
        public static string GetBetweenStoppingAtLineBreak(string Line, string FirstSearch, string LastSearch, bool UseLastIndex)
        {
            try
            {
                int StartIndex;
                int EndIndex;
                if (UseLastIndex)
                {
                    if (!Line.Contains(FirstSearch))
                        return "";

                    StartIndex = Line.LastIndexOf(FirstSearch) + FirstSearch.Length;
                    if (LastSearch == "")
                    {
                        EndIndex = Line.Length;
                        // Only "\n" is searched for, so with CRLF text the "\r" before it stays in
                        // the slice until the final Trim removes it. For example, "Table:
                        // Alpha\r\nSeat 1" after "Table:" ends at index 13 and gives "Alpha".
                        int LineBreakIndex = Line.IndexOf("\n", StartIndex);
                        if (LineBreakIndex >= 0 && LineBreakIndex < EndIndex)
                            EndIndex = LineBreakIndex;
                    }
                    else
                        EndIndex = Line.IndexOf(LastSearch, StartIndex);
                    return Line.Substring(StartIndex, EndIndex - StartIndex).Trim();
                }
                else
                {
                    if (!Line.Contains(FirstSearch))
                        return "";

                    StartIndex = Line.IndexOf(FirstSearch) + FirstSearch.Length;
                    if (LastSearch == "")
                    {
                        EndIndex = Line.Length;
                        // When no line feed follows, IndexOf gives -1 and EndIndex stays at the
                        // end of Line.
                        int LineBreakIndex = Line.IndexOf("\n", StartIndex);
                        if (LineBreakIndex >= 0 && LineBreakIndex < EndIndex)
                            EndIndex = LineBreakIndex;
                    }
                    else
                        EndIndex = Line.IndexOf(LastSearch, StartIndex);
                    return Line.Substring(StartIndex, EndIndex - StartIndex).Trim();
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Gives the stored text for a game variant. Values without a case are written as
        /// "TexasHoldem", which is also the default of GetPokerGameFromString.
        /// </summary>
        public static string GetPokerGameString(PokerGame Game)
        {
            switch (Game)
            {
                case PokerGame.TexasHoldem:
                    return "TexasHoldem";
                case PokerGame.Omaha:
                    return "Omaha";
                case PokerGame.OmahaHiLo:
                    return "OmahaHiLo";
                default:
                    return "TexasHoldem";
            }
        }
        /// <summary>
        /// Maps a currency to its three-letter ISO 4217 code, with "USD" for any value not listed.
        /// GetCurrencyFromString reads the same codes back.
        /// </summary>
        public static string GetCurrencyString(CurrencyType Currency)
        {
            try
            {
                switch (Currency)
                {
                    case CurrencyType.Currency_USD:
                        return "USD";
                    case CurrencyType.Currency_Euro:
                        return "EUR";
                    case CurrencyType.Currency_GBP:
                        return "GBP";
                    case CurrencyType.Currency_SEK:
                        return "SEK";
                    default:
                        return "USD";
                }
            }
            catch
            {
                return "USD";
            }
        }

        /// <summary>
        /// Writes a game type as its enum member name. Values without a case give an empty string,
        /// which GetPokerGameTypeFromString reads back as NLHoldem, so such values do not
        /// round-trip.
        /// </summary>
        public static string GetPokerGameTypeString(PokerGameType GameType)
        {
            switch (GameType)
            {
                case PokerGameType.LIMHoldem:
                    return "LIMHoldem";
                case PokerGameType.NLHoldem:
                    return "NLHoldem";
                case PokerGameType.PLHoldem:
                    return "PLHoldem";
                case PokerGameType.RushNLHoldem:
                    return "RushNLHoldem";
                case PokerGameType.RushPLHoldem:
                    return "RushPLHoldem";
                case PokerGameType.RushLIMHoldem:
                    return "RushLIMHoldem";
                case PokerGameType.CapNLHoldem:
                    return "CapNLHoldem";
                case PokerGameType.CapPLHoldem:
                    return "CapPLHoldem";
                case PokerGameType.ZoomNLHoldem:
                    return "ZoomNLHoldem";
                case PokerGameType.ZoomPLHoldem:
                    return "ZoomPLHoldem";
                case PokerGameType.ZoomLIMHoldem:
                    return "ZoomLIMHoldem";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Reverses GetCurrencyString. Matching is exact and case-sensitive, so "usd" or " EUR"
        /// give Currency_USD. A null string matches no case and also gives Currency_USD.
        /// </summary>
        public static CurrencyType GetCurrencyFromString(string Currency)
        {
            try
            {
                switch (Currency)
                {
                    case "USD":
                        return CurrencyType.Currency_USD;
                    case "EUR":
                        return CurrencyType.Currency_Euro;
                    case "GBP":
                        return CurrencyType.Currency_GBP;
                    case "SEK":
                        return CurrencyType.Currency_SEK;
                }
                return CurrencyType.Currency_USD;
            }
            catch
            {
                return CurrencyType.Currency_USD;
            }
        }

        /// <summary>
        /// Exact, case-sensitive reverse of GetPokerGameString. Any other text, including null,
        /// gives TexasHoldem.
        /// </summary>
        public static PokerGame GetPokerGameFromString(string Game)
        {
            switch (Game)
            {
                case "TexasHoldem":
                    return PokerGame.TexasHoldem;
                case "Omaha":
                    return PokerGame.Omaha;
                case "OmahaHiLo":
                    return PokerGame.OmahaHiLo;
            }
            return PokerGame.TexasHoldem;
        }

        /// <summary>
        /// Exact, case-sensitive reverse of GetPokerGameTypeString, covering the same members.
        /// Unknown text, an empty string or null gives NLHoldem.
        /// </summary>
        public static PokerGameType GetPokerGameTypeFromString(string GameType)
        {
            switch (GameType)
            {
                case "NLHoldem":
                    return PokerGameType.NLHoldem;
                case "PLHoldem":
                    return PokerGameType.PLHoldem;
                case "LIMHoldem":
                    return PokerGameType.LIMHoldem;
                case "RushNLHoldem":
                    return PokerGameType.RushNLHoldem;
                case "RushPLHoldem":
                    return PokerGameType.RushPLHoldem;
                case "RushLIMHoldem":
                    return PokerGameType.RushLIMHoldem;
                case "CapNLHoldem":
                    return PokerGameType.CapNLHoldem;
                case "CapPLHoldem":
                    return PokerGameType.CapPLHoldem;
                case "ZoomNLHoldem":
                    return PokerGameType.ZoomNLHoldem;
                case "ZoomPLHoldem":
                    return PokerGameType.ZoomPLHoldem;
                case "ZoomLIMHoldem":
                    return PokerGameType.ZoomLIMHoldem;
                default:
                    return PokerGameType.NLHoldem;
            }
        }

        /// <summary>
        /// Assigns finishing places for one hand from each player's starting stack, amount wagered
        /// and amount won, with all three dictionaries using the same player keys. Only players in
        /// Stacks are considered, and a missing entry in Wagered or Won counts as 0. A player whose
        /// stack ends at exactly 0 is eliminated, and every other player is a survivor. A lone
        /// survivor gets place 1, and several survivors get no entry at all. Eliminated players
        /// take the places after the survivors, ranked by starting stack, with ties sharing a
        /// place.
        /// </summary>
        public static Dictionary<string, int> GetCalculatedFinishes(Dictionary<string, decimal> Stacks, Dictionary<string, decimal> Wagered, Dictionary<string, decimal> Won)
        {
            try
            {
                Dictionary<string, int> Ret = new Dictionary<string, int>();

                int PlayersWithStack = 0;
                // Holds each eliminated player's stack from before the hand, not the after-hand
                // value; the ranking below sorts on this pre-hand stack.
                Dictionary<string, decimal> PlayerStacksAfterHand = new Dictionary<string, decimal>();
                foreach (KeyValuePair<string, decimal> KVP in Stacks)
                {
                    decimal ValWagered = 0;
                    decimal ValWon = 0;
                    if (Wagered.ContainsKey(KVP.Key))
                        ValWagered = Wagered[KVP.Key];
                    if (Won.ContainsKey(KVP.Key))
                        ValWon = Won[KVP.Key];
                    decimal StackAfterHand = KVP.Value - ValWagered + ValWon;

                    // The test is exact equality, so a negative result counts as a surviving
                    // stack.
                    if (StackAfterHand == 0)
                        PlayerStacksAfterHand.Add(KVP.Key, KVP.Value);
                    else
                        PlayersWithStack++;
                }

                if (PlayersWithStack == 1)
                {
                    // Takes the first key in Stacks that was not eliminated; with exactly one
                    // survivor there is only one such key.
                    foreach (KeyValuePair<string, decimal> kvp in Stacks)
                    {
                        if (!PlayerStacksAfterHand.ContainsKey(kvp.Key))
                        {
                            Ret.Add(kvp.Key, 1);
                            break;
                        }
                    }
                }

                if (PlayerStacksAfterHand.Count == 1)
                {
                    foreach (KeyValuePair<string, decimal> kvp in PlayerStacksAfterHand)
                    {
                        // A single eliminated player finishes right behind all survivors; with two
                        // survivors that is place 3.
                        Ret.Add(kvp.Key, PlayersWithStack + 1);
                    }
                }
                else if (PlayerStacksAfterHand.Count > 1)
                {
                    // Each eliminated player's stack is added once, so equal stacks appear more
                    // than once in the sorted list.
                    List<decimal> StackSizes = new List<decimal>();
                    foreach (KeyValuePair<string, decimal> kvp in PlayerStacksAfterHand)
                    {
                        StackSizes.Add(kvp.Value);
                    }

                    StackSizes.Sort();

                    int LastAssignedFinish = 0;
                    int Counter = 0;
                    // Walks from the largest pre-hand stack down, so a bigger stack earns a better
                    // place, ties share a place and the next place skips ahead. Example with 2
                    // survivors and eliminated A=100, B=100, C=50: the first 100 gives A and B
                    // place 3 and moves LastAssignedFinish to 2. The second 100 assigns nobody and
                    // leaves it at 2. Then 50 gives C place 5.
                    for (int j = StackSizes.Count - 1; j >= 0; j--)
                    {
                        decimal SH = StackSizes[j];
                        LastAssignedFinish++;
                        Counter = 0;
                        foreach (KeyValuePair<string, decimal> kvp in PlayerStacksAfterHand)
                        {
                            if (kvp.Value == SH)
                            {
                                // Stops a repeated stack value from adding the same players again,
                                // which would make Add throw.
                                if (!Ret.ContainsKey(kvp.Key))
                                {
                                    Ret.Add(kvp.Key, PlayersWithStack + LastAssignedFinish);
                                    Counter++;
                                }
                            }
                        }
                        // Moves past the extra tied players. When Counter is 0 because a repeated
                        // stack value found everyone already placed, this subtracts 1 and cancels
                        // the increment at the top of the loop.
                        LastAssignedFinish += Counter - 1;
                    }
                }
                return Ret;
            }
            catch
            {
                // Any failure, such as a null dictionary, discards partial results and returns an
                // empty map.
                return new Dictionary<string, int>();
            }
        }

        /// <summary>
        /// Groups a tournament stack by its size in big blinds into an id from 1 to 20. Stacks that
        /// round to 1 to 14 big blinds keep that number. Rounded sizes 15-20, 21-30, 31-40, 41-50
        /// and 51-80 get ids 15 to 19, and anything above 80 gets 20.
        /// </summary>
        public static int GetBBGroupID(decimal StackSize, decimal BigBlind, bool IsTourney, bool IsHM2)
        {
            // Non-tournament hands and IsHM2 skip the grouping and get 0, a value the tournament
            // path never returns.
            if (!IsTourney || IsHM2)
                return 0;

            // A BigBlind of 0 makes this decimal division throw DivideByZeroException, and nothing
            // here catches it.
            decimal BBsInStack = StackSize / BigBlind;
            // Halves round away from zero. For example, 1250 chips with a 100 big blind is 12.5,
            // which rounds to 13 and returns 13, while 2500 with a 100 big blind is 25 and returns
            // 16. A ratio beyond the int range makes Convert.ToInt32 throw.
            int RoundedBBsInStack = Convert.ToInt32(Math.Round(BBsInStack, MidpointRounding.AwayFromZero));

            if (RoundedBBsInStack <= 14)
            {
                // Stacks that round to 0 or below still get group 1; for example, 40 chips against
                // a 100 big blind is 0.4, which rounds to 0.
                if (RoundedBBsInStack > 0)
                    return RoundedBBsInStack;
                else
                    return 1;
            }
            else
            {
                if (RoundedBBsInStack > 14 && RoundedBBsInStack <= 20)
                    return 15;
                else if (RoundedBBsInStack > 20 && RoundedBBsInStack <= 30)
                    return 16;
                else if (RoundedBBsInStack > 30 && RoundedBBsInStack <= 40)
                    return 17;
                else if (RoundedBBsInStack > 40 && RoundedBBsInStack <= 50)
                    return 18;
                else if (RoundedBBsInStack > 50 && RoundedBBsInStack <= 80)
                    return 19;
                else
                    return 20;
            }

        }

        /// <summary>
        /// Directory of the assembly that contains this code, taken from its Location.
        /// </summary>
        public static string ApplicationPath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Per-user data folder, built as a Roaming subfolder with an application folder inside the
        /// user's ApplicationData directory. The folder is created when missing, so each call
        /// touches the file system and callers can write into the result straight away.
        /// </summary>
        public static string AppDataPath()
        {
            string AppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Roaming", "BelteLin");
            if (!Directory.Exists(AppDataPath))
                Directory.CreateDirectory(AppDataPath);
            return AppDataPath;
        }

        /// <summary>
        /// The child folders build on AppDataPath, which creates the parent first, and follow the
        /// same create-if-missing pattern.
        /// </summary>
        public static string AppDataConfigPath()
        {
            string AppDataPath = Path.Combine(CommonFunctions.AppDataPath(), "config");
            if (!Directory.Exists(AppDataPath))
                Directory.CreateDirectory(AppDataPath);
            return AppDataPath;
        }

        public static string AppDataImportingPath()
        {
            string AppDataPath = Path.Combine(CommonFunctions.AppDataPath(), "Importing");
            if (!Directory.Exists(AppDataPath))
                Directory.CreateDirectory(AppDataPath);
            return AppDataPath;
        }

        /// <summary>
        /// Work Folder sits inside Importing, so one call creates all three levels when they are
        /// missing.
        /// </summary>
        public static string AppDataImportingWorkFolderPath()
        {
            string AppDataPath = Path.Combine(CommonFunctions.AppDataImportingPath(), "Work Folder");
            if (!Directory.Exists(AppDataPath))
                Directory.CreateDirectory(AppDataPath);
            return AppDataPath;
        }

        /// <summary>
        /// Appends without creating missing folders; any I/O error is swallowed.
        /// </summary>
        public static void Log(string fileName, string message)
        {
            Log(fileName, message, false);
        }

        /// <summary>
        /// Appends the text as it is, with no newline or timestamp added, and creates the file if
        /// it does not exist. When the folder is missing and CreateIfNotExists is true, it creates
        /// the folder and retries once. Every other failure, and a failed retry, is ignored, so
        /// this does not throw to the caller.
        /// </summary>
        public static void Log(string fileName, string message, bool CreateIfNotExists)
        {
            try
            {
                File.AppendAllText(fileName, message);
            }
            catch (DirectoryNotFoundException)
            {
                if (CreateIfNotExists)
                {
                    try
                    {
                        // Retries only when the folder was created; the inner catch swallows any
                        // failure of the retry.
                        if (CreateDirFromFilePath(fileName))
                            File.AppendAllText(fileName, message);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates the folder part of a file path, found by scanning back to the last backslash and
        /// keeping everything before it. For example, "C:\logs\app\run.txt" creates "C:\logs\app"
        /// together with any missing parent folders. Returns false when creation fails.
        /// </summary>
        private static bool CreateDirFromFilePath(string fPath)
        {
            try
            {
                string fDir = string.Empty;
                char[] fPathChars;
                string strCurChar = string.Empty;

                fPathChars = fPath.ToCharArray(0, fPath.Length);
                // Only a backslash counts as a separator, and the loop stops before index 0. A
                // path with no backslash leaves fDir empty, so CreateDirectory throws and the
                // method returns false.
                for (int i = (fPathChars.Length - 1); i > 0; i--)
                {
                    strCurChar = fPathChars[i].ToString();
                    if (strCurChar == @"\")
                    {
                        for (int II = 0; II < i; II++)
                        {
                            // Copies the characters before the backslash, so fDir does not include
                            // the separator itself.
                            fDir = fDir + fPathChars[II];
                        }
                        break;
                    }

                }
                System.IO.Directory.CreateDirectory(fDir);
                return true;
            }
            catch 
            {
                return false;
            }
        }

        /// <summary>
        /// Appends using the given encoding. Unlike the bool overload it never creates missing
        /// folders, and it ignores every error.
        /// </summary>
        public static void Log(string fileName, string message, System.Text.Encoding encoding)
        {
            try
            {
                File.AppendAllText(fileName, message, encoding);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Turns an action-sequence code from 0 to 88 into its letter string. 0 is "F", and the
        /// rest form four blocks of 22 starting with X (1-22), B (23-44), C (45-66) and R (67-88).
        /// Within a block, each prefix lists its F ending first, then the sequences continuing with
        /// C, then those continuing with R, and the bare prefix last, up to four letters. Any other
        /// value gives an empty string, and GetActionInt reverses the mapping.
        /// </summary>
        public static string GetActionString(int ActionInt)
        {
            switch (ActionInt)
            {
                // -1 and 255 both mean no action and print as empty text, but GetActionInt gives
                // back only -1 for that text.
                case -1:
                    return "";
                case 255:
                    return "";
                case 0:
                    return "F";
                case 1:
                    return "XF";
                case 2:
                    return "XCF";
                case 3:
                    return "XCCF";
                case 4:
                    return "XCCC";
                case 5:
                    return "XCCR";
                case 6:
                    return "XCC";
                case 7:
                    return "XCRF";
                case 8:
                    return "XCRC";
                case 9:
                    return "XCRR";
                case 10:
                    return "XCR";
                case 11:
                    return "XC";
                case 12:
                    return "XRF";
                case 13:
                    return "XRCF";
                case 14:
                    return "XRCC";
                case 15:
                    return "XRCR";
                case 16:
                    return "XRC";
                case 17:
                    return "XRRF";
                case 18:
                    return "XRRC";
                case 19:
                    return "XRRR";
                case 20:
                    return "XRR";
                case 21:
                    return "XR";
                case 22:
                    return "X";
                case 23:
                    return "BF";
                case 24:
                    return "BCF";
                case 25:
                    return "BCCF";
                case 26:
                    return "BCCC";
                case 27:
                    return "BCCR";
                case 28:
                    return "BCC";
                case 29:
                    return "BCRF";
                case 30:
                    return "BCRC";
                case 31:
                    return "BCRR";
                case 32:
                    return "BCR";
                case 33:
                    return "BC";
                case 34:
                    return "BRF";
                case 35:
                    return "BRCF";
                case 36:
                    return "BRCC";
                case 37:
                    return "BRCR";
                case 38:
                    return "BRC";
                case 39:
                    return "BRRF";
                case 40:
                    return "BRRC";
                case 41:
                    return "BRRR";
                case 42:
                    return "BRR";
                case 43:
                    return "BR";
                case 44:
                    return "B";
                case 45:
                    return "CF";
                case 46:
                    return "CCF";
                case 47:
                    return "CCCF";
                case 48:
                    return "CCCC";
                case 49:
                    return "CCCR";
                case 50:
                    return "CCC";
                case 51:
                    return "CCRF";
                case 52:
                    return "CCRC";
                case 53:
                    return "CCRR";
                case 54:
                    return "CCR";
                case 55:
                    return "CC";
                case 56:
                    return "CRF";
                case 57:
                    return "CRCF";
                case 58:
                    return "CRCC";
                case 59:
                    return "CRCR";
                case 60:
                    return "CRC";
                case 61:
                    return "CRRF";
                case 62:
                    return "CRRC";
                case 63:
                    return "CRRR";
                case 64:
                    return "CRR";
                case 65:
                    return "CR";
                case 66:
                    return "C";
                case 67:
                    return "RF";
                case 68:
                    return "RCF";
                case 69:
                    return "RCCF";
                case 70:
                    return "RCCC";
                case 71:
                    return "RCCR";
                case 72:
                    return "RCC";
                case 73:
                    return "RCRF";
                case 74:
                    return "RCRC";
                case 75:
                    return "RCRR";
                case 76:
                    return "RCR";
                case 77:
                    return "RC";
                case 78:
                    return "RRF";
                case 79:
                    return "RRCF";
                case 80:
                    return "RRCC";
                case 81:
                    return "RRCR";
                case 82:
                    return "RRC";
                case 83:
                    return "RRRF";
                case 84:
                    return "RRRC";
                case 85:
                    return "RRRR";
                case 86:
                    return "RRR";
                case 87:
                    return "RR";
                case 88:
                    return "R";
            }
            return "";
        }

        /// <summary>
        /// Reverses GetActionString, with case-sensitive matching. Empty or unknown text gives -1,
        /// and a null string throws at the Length check.
        /// </summary>
        public static int GetActionInt(string ActionString)
        {
            string Action = ActionString;
            // Text longer than four characters is cut to its first four, so "XCCRR" is read as
            // "XCCR" and gives 5, whatever follows.
            if (Action.Length > 4)
                Action = Action.Substring(0, 4);
            switch (Action)
            {
                case "":
                    return -1;
                case "F":
                    return 0;
                case "XF":
                    return 1;
                case "XCF":
                    return 2;
                case "XCCF":
                    return 3;
                case "XCCC":
                    return 4;
                case "XCCR":
                    return 5;
                case "XCC":
                    return 6;
                case "XCRF":
                    return 7;
                case "XCRC":
                    return 8;
                case "XCRR":
                    return 9;
                case "XCR":
                    return 10;
                case "XC":
                    return 11;
                case "XRF":
                    return 12;
                case "XRCF":
                    return 13;
                case "XRCC":
                    return 14;
                case "XRCR":
                    return 15;
                case "XRC":
                    return 16;
                case "XRRF":
                    return 17;
                case "XRRC":
                    return 18;
                case "XRRR":
                    return 19;
                case "XRR":
                    return 20;
                case "XR":
                    return 21;
                case "X":
                    return 22;
                case "BF":
                    return 23;
                case "BCF":
                    return 24;
                case "BCCF":
                    return 25;
                case "BCCC":
                    return 26;
                case "BCCR":
                    return 27;
                case "BCC":
                    return 28;
                case "BCRF":
                    return 29;
                case "BCRC":
                    return 30;
                case "BCRR":
                    return 31;
                case "BCR":
                    return 32;
                case "BC":
                    return 33;
                case "BRF":
                    return 34;
                case "BRCF":
                    return 35;
                case "BRCC":
                    return 36;
                case "BRCR":
                    return 37;
                case "BRC":
                    return 38;
                case "BRRF":
                    return 39;
                case "BRRC":
                    return 40;
                case "BRRR":
                    return 41;
                case "BRR":
                    return 42;
                case "BR":
                    return 43;
                case "B":
                    return 44;
                case "CF":
                    return 45;
                case "CCF":
                    return 46;
                case "CCCF":
                    return 47;
                case "CCCC":
                    return 48;
                case "CCCR":
                    return 49;
                case "CCC":
                    return 50;
                case "CCRF":
                    return 51;
                case "CCRC":
                    return 52;
                case "CCRR":
                    return 53;
                case "CCR":
                    return 54;
                case "CC":
                    return 55;
                case "CRF":
                    return 56;
                case "CRCF":
                    return 57;
                case "CRCC":
                    return 58;
                case "CRCR":
                    return 59;
                case "CRC":
                    return 60;
                case "CRRF":
                    return 61;
                case "CRRC":
                    return 62;
                case "CRRR":
                    return 63;
                case "CRR":
                    return 64;
                case "CR":
                    return 65;
                case "C":
                    return 66;
                case "RF":
                    return 67;
                case "RCF":
                    return 68;
                case "RCCF":
                    return 69;
                case "RCCC":
                    return 70;
                case "RCCR":
                    return 71;
                case "RCC":
                    return 72;
                case "RCRF":
                    return 73;
                case "RCRC":
                    return 74;
                case "RCRR":
                    return 75;
                case "RCR":
                    return 76;
                case "RC":
                    return 77;
                case "RRF":
                    return 78;
                case "RRCF":
                    return 79;
                case "RRCC":
                    return 80;
                case "RRCR":
                    return 81;
                case "RRC":
                    return 82;
                case "RRRF":
                    return 83;
                case "RRRC":
                    return 84;
                case "RRRR":
                    return 85;
                case "RRR":
                    return 86;
                case "RR":
                    return 87;
                case "R":
                    return 88;
            }
            // Fallback for text that matches no code; it is the same value the empty string maps
            // to.
            return -1;
        }


        /// <summary>
        /// Names one of the 169 starting-hand classes from its index. 1-13 are the pairs from AA
        /// down to 22. Any other value gives an empty string.
        /// </summary>
        public static string GetHoleCardStringFromInt(int HoleCardInt)
        {
            switch (HoleCardInt)
            {
                case 1:
                    return "AA";
                case 2:
                    return "KK";
                case 3:
                    return "QQ";
                case 4:
                    return "JJ";
                case 5:
                    return "TT";
                case 6:
                    return "99";
                case 7:
                    return "88";
                case 8:
                    return "77";
                case 9:
                    return "66";
                case 10:
                    return "55";
                case 11:
                    return "44";
                case 12:
                    return "33";
                case 13:
                    return "22";
                // The 78 suited hands run from 14 to 91, ordered by the higher card and then the
                // lower card, both descending, so aces come first and 32s is last.
                case 14:
                    return "AKs";
                case 15:
                    return "AQs";
                case 16:
                    return "AJs";
                case 17:
                    return "ATs";
                case 18:
                    return "A9s";
                case 19:
                    return "A8s";
                case 20:
                    return "A7s";
                case 21:
                    return "A6s";
                case 22:
                    return "A5s";
                case 23:
                    return "A4s";
                case 24:
                    return "A3s";
                case 25:
                    return "A2s";
                case 26:
                    return "KQs";
                case 27:
                    return "KJs";
                case 28:
                    return "KTs";
                case 29:
                    return "K9s";
                case 30:
                    return "K8s";
                case 31:
                    return "K7s";
                case 32:
                    return "K6s";
                case 33:
                    return "K5s";
                case 34:
                    return "K4s";
                case 35:
                    return "K3s";
                case 36:
                    return "K2s";
                case 37:
                    return "QJs";
                case 38:
                    return "QTs";
                case 39:
                    return "Q9s";
                case 40:
                    return "Q8s";
                case 41:
                    return "Q7s";
                case 42:
                    return "Q6s";
                case 43:
                    return "Q5s";
                case 44:
                    return "Q4s";
                case 45:
                    return "Q3s";
                case 46:
                    return "Q2s";
                case 47:
                    return "JTs";
                case 48:
                    return "J9s";
                case 49:
                    return "J8s";
                case 50:
                    return "J7s";
                case 51:
                    return "J6s";
                case 52:
                    return "J5s";
                case 53:
                    return "J4s";
                case 54:
                    return "J3s";
                case 55:
                    return "J2s";
                case 56:
                    return "T9s";
                case 57:
                    return "T8s";
                case 58:
                    return "T7s";
                case 59:
                    return "T6s";
                case 60:
                    return "T5s";
                case 61:
                    return "T4s";
                case 62:
                    return "T3s";
                case 63:
                    return "T2s";
                case 64:
                    return "98s";
                case 65:
                    return "97s";
                case 66:
                    return "96s";
                case 67:
                    return "95s";
                case 68:
                    return "94s";
                case 69:
                    return "93s";
                case 70:
                    return "92s";
                case 71:
                    return "87s";
                case 72:
                    return "86s";
                case 73:
                    return "85s";
                case 74:
                    return "84s";
                case 75:
                    return "83s";
                case 76:
                    return "82s";
                case 77:
                    return "76s";
                case 78:
                    return "75s";
                case 79:
                    return "74s";
                case 80:
                    return "73s";
                case 81:
                    return "72s";
                case 82:
                    return "65s";
                case 83:
                    return "64s";
                case 84:
                    return "63s";
                case 85:
                    return "62s";
                case 86:
                    return "54s";
                case 87:
                    return "53s";
                case 88:
                    return "52s";
                case 89:
                    return "43s";
                case 90:
                    return "42s";
                case 91:
                    return "32s";
                // The 78 offsuit hands from 92 to 169 repeat the suited order, so each one's index
                // is its suited index plus 78; for example, AKs is 14 and AKo is 92.
                case 92:
                    return "AKo";
                case 93:
                    return "AQo";
                case 94:
                    return "AJo";
                case 95:
                    return "ATo";
                case 96:
                    return "A9o";
                case 97:
                    return "A8o";
                case 98:
                    return "A7o";
                case 99:
                    return "A6o";
                case 100:
                    return "A5o";
                case 101:
                    return "A4o";
                case 102:
                    return "A3o";
                case 103:
                    return "A2o";
                case 104:
                    return "KQo";
                case 105:
                    return "KJo";
                case 106:
                    return "KTo";
                case 107:
                    return "K9o";
                case 108:
                    return "K8o";
                case 109:
                    return "K7o";
                case 110:
                    return "K6o";
                case 111:
                    return "K5o";
                case 112:
                    return "K4o";
                case 113:
                    return "K3o";
                case 114:
                    return "K2o";
                case 115:
                    return "QJo";
                case 116:
                    return "QTo";
                case 117:
                    return "Q9o";
                case 118:
                    return "Q8o";
                case 119:
                    return "Q7o";
                case 120:
                    return "Q6o";
                case 121:
                    return "Q5o";
                case 122:
                    return "Q4o";
                case 123:
                    return "Q3o";
                case 124:
                    return "Q2o";
                case 125:
                    return "JTo";
                case 126:
                    return "J9o";
                case 127:
                    return "J8o";
                case 128:
                    return "J7o";
                case 129:
                    return "J6o";
                case 130:
                    return "J5o";
                case 131:
                    return "J4o";
                case 132:
                    return "J3o";
                case 133:
                    return "J2o";
                case 134:
                    return "T9o";
                case 135:
                    return "T8o";
                case 136:
                    return "T7o";
                case 137:
                    return "T6o";
                case 138:
                    return "T5o";
                case 139:
                    return "T4o";
                case 140:
                    return "T3o";
                case 141:
                    return "T2o";
                case 142:
                    return "98o";
                case 143:
                    return "97o";
                case 144:
                    return "96o";
                case 145:
                    return "95o";
                case 146:
                    return "94o";
                case 147:
                    return "93o";
                case 148:
                    return "92o";
                case 149:
                    return "87o";
                case 150:
                    return "86o";
                case 151:
                    return "85o";
                case 152:
                    return "84o";
                case 153:
                    return "83o";
                case 154:
                    return "82o";
                case 155:
                    return "76o";
                case 156:
                    return "75o";
                case 157:
                    return "74o";
                case 158:
                    return "73o";
                case 159:
                    return "72o";
                case 160:
                    return "65o";
                case 161:
                    return "64o";
                case 162:
                    return "63o";
                case 163:
                    return "62o";
                case 164:
                    return "54o";
                case 165:
                    return "53o";
                case 166:
                    return "52o";
                case 167:
                    return "43o";
                case 168:
                    return "42o";
                case 169:
                    return "32o";
                default:
                    return "";
            }
        }
    }
}
