/*
 * Static helpers for a partial importer class that reads hand-history text. They parse start
 * timestamps from three text layouts, step through occupied seats, track how much each player put
 * in per street, and recognise rush tables from the line or file name. They also look up
 * sit-and-go and step tournaments. The date parsers split on spaces, slashes and colons and pass
 * the pieces straight to the DateTime constructor, so badly shaped input shows up as parse, index
 * or range exceptions. FindTourney normalises the tournament name taken from the hand header and
 * then searches the static newTourneys table. The step helpers turn a step number, speed and table
 * size into a buy-in, a prize amount or filled-in finish positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxreTro
{
    /// <summary>
    /// FullTiltPoker.com importer
    /// </summary>
    public partial class FullTiltImporter
    {
        /// <summary>
        /// Expects "Y/M/D H:M:S" in the first two space-separated tokens. The first token's slash
        /// parts go to year, month and day in that order, and the second token's colon parts go to
        /// hour, minute and second. Any later tokens are ignored.
        /// </summary>
        private static DateTime GetStartDateFromFullTiltSummaryString(string DateString)
        {
            var s = DateString.Split(' ');
            var d = s[0].Split('/');
            var t = s[1].Split(':');
            return new DateTime(int.Parse(d[0]), int.Parse(d[1]), int.Parse(d[2]), int.Parse(t[0]), int.Parse(t[1]), int.Parse(t[2]));
        }

        /// <summary>
        /// Expects the time as the first token and a year/month/day date as the fourth token,
        /// shaped like "HH:MM:SS x y YYYY/MM/DD". Any leading words before the time are stripped
        /// off first.
        /// </summary>
        private static DateTime GetStartDateFromFullTiltString(string DateString)
        {
            // A one-digit hour such as "9:05:00" is padded to "09:05:00" so the colon sits at
            // index 2. The loop below uses that position to tell that the string now starts with a
            // time. The added zero does not change int.Parse's result.
            if (DateString[1] == ':')
                DateString = "0" + DateString;
            // Drops one leading word per pass until the string starts with a time. It stops early
            // if no space is left or the next space lies within the last 10 characters, and then
            // the split below works on whatever remains.
            while (DateString[2] != ':')
            {
                var i = DateString.IndexOf(' ');
                if (i == -1 || i >= DateString.Length - 10)
                    break;
                DateString = DateString.Substring(i + 1);
                // Each newly exposed first token gets the same one-digit-hour padding before the
                // loop checks index 2 again.
                if (DateString[1] == ':')
                    DateString = "0" + DateString;
            }
            // After trimming, token 0 is the time and token 3 is the date. Tokens 1 and 2 are not
            // read.
            var s = DateString.Split(' ');
            var d = s[3].Split('/');
            var t = s[0].Split(':');
            return new DateTime(int.Parse(d[0]), int.Parse(d[1]), int.Parse(d[2]), int.Parse(t[0]), int.Parse(t[1]), int.Parse(t[2]));
        }

        /// <summary>
        /// Case-sensitive English month name to 1 through 12. Any other text returns 0, which the
        /// DateTime constructor in the new-format parser rejects with ArgumentOutOfRangeException.
        /// </summary>
        private static int GetMonthInteger(string MonthName)
        {
            switch (MonthName)
            {
                case "January":
                    return 1;
                case "February":
                    return 2;
                case "March":
                    return 3;
                case "April":
                    return 4;
                case "May":
                    return 5;
                case "June":
                    return 6;
                case "July":
                    return 7;
                case "August":
                    return 8;
                case "September":
                    return 9;
                case "October":
                    return 10;
                case "November":
                    return 11;
                case "December":
                    return 12;
            }
            return 0;
        }

        /// <summary>
        /// Commas are removed before splitting on spaces. Token 0 is an "H:MM" time, token 4 the
        /// month name, token 5 the day and token 6 the year. Seconds are always 0, and any seconds
        /// part in token 0 is ignored.
        /// </summary>
        private static DateTime GetStartDateFromFullTiltStringNewFormat(string DateString)
        {
            var s = DateString.Replace(",", "").Split(' ');
            var t = s[0].Split(':');
            return new DateTime(int.Parse(s[6]), GetMonthInteger(s[4]), int.Parse(s[5]), int.Parse(t[0]), int.Parse(t[1]), 0);
        }

        /// <summary>
        /// Finds the next occupied seat by increasing seat number, wrapping from 10 back to 1 once.
        /// Example: Seat 9 with seats {2, 9} occupied tries 10, wraps to 1, then returns 2. If only
        /// Seat itself is occupied, the search comes back round to it and returns Seat.
        /// </summary>
        private static int GetNextAvailableSeat(int Seat, Dictionary<int, PlayerSeat> PlayersAtSeats)
        {
            var i = Seat;
            var inc = false;
            do
            {
                i++;
                // The first pass beyond seat 10 restarts at 1. A second pass beyond 10 means no
                // key in 1 to 10 matched, for instance an empty dictionary, and throws "Seat Not
                // Found".
                if (i > 10 && !inc)
                {
                    i = 1;
                    inc = true;
                }
                else if (i > 10 && inc)
                    throw new Exception("Seat Not Found");
                if (PlayersAtSeats.ContainsKey(i))
                    return i;
            } while (i < 11);
            return 0;
        }

        /// <summary>
        /// Keys are collected into a separate list first, so the dictionary is not written while
        /// its own enumerator is running. The values are then set to 0 and the keys are kept.
        /// </summary>
        private static void ZeroOutPlayerPutIn(Dictionary<string, decimal> playerPutInThisStreet)
        {
            var keys = new List<string>();
            foreach (var key in playerPutInThisStreet)
                keys.Add(key.Key);
            for (var i = 0; i < keys.Count; i++)
                playerPutInThisStreet[keys[i]] = 0;
        }

        /// <summary>
        /// Copies this street's amounts into the last-street-with-action dictionary, but only when
        /// the street's total is above zero. A street where nobody put money in leaves the earlier
        /// street's figures in place. Keys found only in the target dictionary are never removed.
        /// </summary>
        private static void UpdateLastStreetBets(Dictionary<string, decimal> playerPutInThisStreet, Dictionary<string, decimal> playerPutInLastStreetWithAction)
        {
            decimal sum = 0;
            foreach (var player in playerPutInThisStreet)
                sum += player.Value;
            if (sum > 0)
            {
                foreach (var player in playerPutInThisStreet)
                    playerPutInLastStreetWithAction[player.Key] = player.Value;
            }
        }

        /// <summary>
        /// Checks run in a fixed order. First the line is tested against the known rush strings,
        /// then against the rush table names, then the file name's "- Entry " marker, and finally
        /// the line's "Entry " marker. The first hit decides the result.
        /// </summary>
        private static bool IsRushTable(string CurLine, string Filename)
        {
            foreach (var rushstring in FTPRushTables.GetRushStrings())
                if (CurLine.Contains(rushstring))
                    return true;
            // If the table list cannot be loaded, the method returns false at once, and the Entry
            // checks below are not reached.
            Dictionary<string, RushTable> RushTables;
            try
            {
                RushTables = FTPRushTables.GetTableList();
            }
            catch
            {
                return false;
            }
            foreach (var rushtable in RushTables)
            {
                // The "Table KEY " pattern is tested with commas stripped from the line. The ":
                // KEY," pattern keeps the line as it is, because it needs the trailing comma.
                if (CurLine.Replace(",", "").Contains("Table " + rushtable.Key + " ") || CurLine.Contains(": " + rushtable.Key + ","))
                    return true;
            }
            // A '#' or a digit from 1 to 4 right after "- Entry " marks rush, unless the file name
            // also has a parenthesised all-digit number. A match at position 0 is skipped because
            // of the > 0 test.
            var EntryStr = "- Entry ";
            var EntryLoc = Filename.IndexOf(EntryStr);
            if (EntryLoc > 0)
            {
                switch (Filename[EntryStr.Length + EntryLoc])
                {
                    case '#':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                        return !ContainsTournamentNumber(Filename);
                    default:
                        break;
                }
            }
            // The same test is repeated on the line itself, using the shorter "Entry " marker
            // without the leading dash.
            EntryStr = "Entry ";
            EntryLoc = CurLine.IndexOf(EntryStr);
            if (EntryLoc > 0)
            {
                switch (CurLine[EntryLoc + EntryStr.Length])
                {
                    case '#':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                        return !ContainsTournamentNumber(CurLine);
                }
            }
            return false;
        }

        /// <summary>
        /// Looks only at the first '('. It returns true when every character up to the next ')' is
        /// a digit, so "(123)" and "()" both give true and "(12a)" gives false. A string with no
        /// '(' gives false.
        /// </summary>
        private static bool ContainsTournamentNumber(string FileName)
        {
            var i = FileName.IndexOf('(');
            if (i < 0)
                return false;
            else
            {
                for (int x = i + 1; FileName[x] != ')'; x++)
                {
                    if (FileName[x] < '0' || FileName[x] > '9')
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Rows of buy-in, rake and name. Players is left at 0, so FindTourney's player-count
        /// filter accepts any count. The names use the "Sup Turbo" and "Heads-Up" spellings that
        /// FindTourney produces when it normalises a header.
        /// </summary>
        static List<FTPTourney> newTourneys = new List<FTPTourney> { new FTPTourney { BuyIn = 1, Rake = (decimal).16, Name = "" }, new FTPTourney { BuyIn = 1, Rake = (decimal).14, Name = "Turbo" }, new FTPTourney { BuyIn = 1, Rake = (decimal).09, Name = "Sup Turbo" }, new FTPTourney { BuyIn = (decimal)2.25, Rake = (decimal).25, Name = "" }, new FTPTourney { BuyIn = (decimal)2.25, Rake = (decimal).23, Name = "Turbo" }, new FTPTourney { BuyIn = (decimal)2.25, Rake = (decimal).15, Name = "Sup Turbo" }, new FTPTourney { BuyIn = (decimal)5, Rake = (decimal).45, Name = "" }, new FTPTourney { BuyIn = (decimal)5, Rake = (decimal).38, Name = "Turbo" }, 
            new FTPTourney { BuyIn = (decimal)5, Rake = (decimal).28, Name = "Sup Turbo" }, new FTPTourney { BuyIn = 10, Rake = (decimal).9, Name = "" }, new FTPTourney { BuyIn = 10, Rake = (decimal).76, Name = "Turbo" }, new FTPTourney { BuyIn = 10, Rake = (decimal).47, Name = "Sup Turbo" }, new FTPTourney { BuyIn = 20, Rake = (decimal)1.8, Name = "" }, new FTPTourney { BuyIn = 20, Rake = (decimal)1.52, Name = "Turbo" }, new FTPTourney { BuyIn = 20, Rake = (decimal).86, Name = "Sup Turbo" }, new FTPTourney { BuyIn = 35, Rake = (decimal)3.15, Name = "" }, 
            new FTPTourney { BuyIn = 35, Rake = (decimal)2.66, Name = "Turbo" }, new FTPTourney { BuyIn = 35, Rake = (decimal)1.44, Name = "Sup Turbo" }, new FTPTourney { BuyIn = 60, Rake = (decimal)5.4, Name = "" }, new FTPTourney { BuyIn = 60, Rake = (decimal)4.56, Name = "Turbo" }, new FTPTourney { BuyIn = 60, Rake = (decimal)2.3, Name = "Sup Turbo" }, new FTPTourney { BuyIn = 115, Rake = (decimal)9.5, Name = "" }, new FTPTourney { BuyIn = 115, Rake = (decimal)8.7, Name = "Turbo" }, 
            new FTPTourney { BuyIn = 115, Rake = (decimal)4, Name = "Sup Turbo" }, new FTPTourney { BuyIn = 216, Rake = (decimal)15, Name = "" }, new FTPTourney { BuyIn = 216, Rake = (decimal)14, Name = "Turbo" }, new FTPTourney { BuyIn = 216, Rake = (decimal)7, Name = "Sup Turbo" }, new FTPTourney { BuyIn = 375, Rake = (decimal)23, Name = "" }, new FTPTourney { BuyIn = 375, Rake = (decimal)21, Name = "Turbo" }, new FTPTourney { BuyIn = 375, Rake = (decimal)10, Name = "Sup Turbo" }, 
            new FTPTourney { BuyIn = 640, Rake = (decimal)36, Name = "" }, new FTPTourney { BuyIn = 640, Rake = (decimal)34, Name = "Turbo" }, new FTPTourney { BuyIn = 640, Rake = (decimal)15, Name = "Sup Turbo" }, new FTPTourney { BuyIn = 1000, Rake = (decimal)47, Name = "" }, new FTPTourney { BuyIn = 1000, Rake = (decimal)45, Name = "Turbo" }, new FTPTourney { BuyIn = 1000, Rake = (decimal)21, Name = "Sup Turbo" }, new FTPTourney { BuyIn = 2100, Rake = (decimal)90, Name = "" }, 
            new FTPTourney { BuyIn = 2100, Rake = 80, Name = "Turbo" }, new FTPTourney { BuyIn = 2100, Rake = 40, Name = "Sup Turbo" }, new FTPTourney { BuyIn = 1, Rake = (decimal)0.09, Name = "Heads-Up" }, new FTPTourney { BuyIn = 1, Rake = (decimal)0.08, Name = "Heads-Up Turbo" }, new FTPTourney { BuyIn = 1, Rake = (decimal)0.05, Name = "Heads-Up Sup Turbo" }, new FTPTourney { BuyIn = (decimal)2.25, Rake = (decimal)0.15, Name = "Heads-Up" }, new FTPTourney { BuyIn = (decimal)2.25, Rake = (decimal)0.13, Name = "Heads-Up Turbo" }, 
            new FTPTourney { BuyIn = (decimal)2.25, Rake = (decimal)0.1, Name = "Heads-Up Sup Turbo" }, new FTPTourney { BuyIn = 5, Rake = (decimal)0.23, Name = "Heads-Up" }, new FTPTourney { BuyIn = 5, Rake = (decimal)0.2, Name = "Heads-Up Turbo" }, new FTPTourney { BuyIn = 5, Rake = (decimal)0.14, Name = "Heads-Up Sup Turbo" }, new FTPTourney { BuyIn = 10, Rake = (decimal)0.46, Name = "Heads-Up" }, new FTPTourney { BuyIn = 10, Rake = (decimal)0.4, Name = "Heads-Up Turbo" }, 
            new FTPTourney { BuyIn = 10, Rake = (decimal)0.24, Name = "Heads-Up Sup Turbo" }, new FTPTourney { BuyIn = 20, Rake = (decimal)0.92, Name = "Heads-Up" }, new FTPTourney { BuyIn = 20, Rake = (decimal)0.8, Name = "Heads-Up Turbo" }, new FTPTourney { BuyIn = 20, Rake = (decimal)0.44, Name = "Heads-Up Sup Turbo" }, new FTPTourney { BuyIn = 35, Rake = (decimal)1.61, Name = "Heads-Up" }, new FTPTourney { BuyIn = 35, Rake = (decimal)1.4, Name = "Heads-Up Turbo" }, 
            new FTPTourney { BuyIn = 35, Rake = (decimal)0.73, Name = "Heads-Up Sup Turbo" }, new FTPTourney { BuyIn = 60, Rake = (decimal)2.76, Name = "Heads-Up" }, new FTPTourney { BuyIn = 60, Rake = (decimal)2.4, Name = "Heads-Up Turbo" }, new FTPTourney { BuyIn = 60, Rake = (decimal)1.17, Name = "Heads-Up Sup Turbo" }, new FTPTourney { BuyIn = 115, Rake = (decimal)5.29, Name = "Heads-Up" }, new FTPTourney { BuyIn = 115, Rake = (decimal)4.6, Name = "Heads-Up Turbo" }, 
            new FTPTourney { BuyIn = 115, Rake = (decimal)2.24, Name = "Heads-Up Sup Turbo" }, new FTPTourney { BuyIn = 200, Rake = (decimal)9.2, Name = "Heads-Up" }, new FTPTourney { BuyIn = 200, Rake = (decimal)8.00, Name = "Heads-Up Turbo" }, new FTPTourney { BuyIn = 200, Rake = (decimal)3.44, Name = "Heads-Up Sup Turbo" }, new FTPTourney { BuyIn = 350, Rake = (decimal)16.1, Name = "Heads-Up" }, new FTPTourney { BuyIn = 350, Rake = (decimal)14.00, Name = "Heads-Up Turbo" }, 
            new FTPTourney { BuyIn = 350, Rake = (decimal)4.9, Name = "Heads-Up Sup Turbo" }, new FTPTourney { BuyIn = 600, Rake = (decimal)23.00, Name = "Heads-Up" }, new FTPTourney { BuyIn = 600, Rake = (decimal)21.00, Name = "Heads-Up Turbo" }, new FTPTourney { BuyIn = 600, Rake = (decimal)7.10, Name = "Heads-Up Sup Turbo" }, new FTPTourney { BuyIn = 1000, Rake = (decimal)29.00, Name = "Heads-Up" }, new FTPTourney { BuyIn = 1000, Rake = (decimal)26.00, Name = "Heads-Up Turbo" }, 
            new FTPTourney { BuyIn = 1000, Rake = (decimal)10.90, Name = "Heads-Up Sup Turbo" }, new FTPTourney { BuyIn = 2000, Rake = (decimal)48.00, Name = "Heads-Up" }, new FTPTourney { BuyIn = 2000, Rake = (decimal)44.00, Name = "Heads-Up Turbo" }, new FTPTourney { BuyIn = 5000, Rake = 98, Name = "Heads-Up" }, new FTPTourney { BuyIn = 5000, Rake = 89, Name = "Heads-Up Turbo" } };

        /// <summary>
        /// Returns the amount credited for a finish in a step tournament; unknown step strings and
        /// finishes past the last band give 0. TourneySpeed 3 is checked before TourneySize, so
        /// speed 3 overrides the size bands. FinishPosition has no lower bound check, so 0 or a
        /// negative value counts as first. Example: step "2", speed 1, size 6, finish 3 returns
        /// 8.7.
        /// </summary>
        private static decimal GetStepsWinnings(string StepNumber, int FinishPosition, int TourneySpeed, int TourneySize)
        {
            // Step "0" ignores speed and size and pays the same amount to finishes 1 through 30.
            if (StepNumber == "0")
            {
                if (FinishPosition <= 30) return (decimal)3.3;
            }
            else if (StepNumber == "1")
            {
                decimal rakeback600 = (decimal)8.7;
                decimal rakeback60 = (decimal)3.3;
                if (TourneySpeed == 3)
                {
                    if (FinishPosition <= 2) return rakeback600;
                    else if (FinishPosition <= 5) return rakeback60;
                    else if (FinishPosition <= 6) return (decimal)0.6;
                }
                else if (TourneySize == 6)
                {
                    if (FinishPosition <= 1) return rakeback600;
                    else if (FinishPosition <= 3) return rakeback60;
                    else if (FinishPosition <= 4) return (decimal)2.7;
                }
                else if (TourneySize == 9)
                {
                    if (FinishPosition <= 2) return rakeback600;
                    else if (FinishPosition <= 5) return rakeback60;
                }
                else
                {
                    if (FinishPosition <= 4) return rakeback600;
                    else if (FinishPosition <= 10) return rakeback60;
                }
            }
            else if (StepNumber == "2")
            {
                decimal rakeback2600 = 26;
                decimal rakeback600 = (decimal)8.7;
                decimal rakeback60 = (decimal)3.3;
                if (TourneySpeed == 3)
                {
                    if (FinishPosition <= 2) return rakeback2600;
                    else if (FinishPosition <= 4) return rakeback600;
                    else if (FinishPosition <= 5) return rakeback60;
                }
                else if (TourneySize == 6)
                {
                    if (FinishPosition <= 1) return rakeback2600;
                    else if (FinishPosition <= 3) return rakeback600;
                    else if (FinishPosition <= 4) return rakeback60;
                }
                else if (TourneySize == 9)
                {
                    if (FinishPosition <= 2) return rakeback2600;
                    else if (FinishPosition <= 4) return rakeback600;
                    else if (FinishPosition <= 5) return rakeback60;
                }
                else
                {
                    if (FinishPosition <= 5) return rakeback2600;
                    else if (FinishPosition <= 6) return rakeback600;
                    else if (FinishPosition <= 8) return rakeback60;
                }
            }
            else if (StepNumber == "3")
            {
                decimal rakeback7500 = 75;
                decimal rakeback2600 = 26;
                decimal rakeback600 = (decimal)8.7;
                if (TourneySpeed == 3)
                {
                    if (FinishPosition <= 2) return rakeback7500;
                    else if (FinishPosition <= 4) return rakeback2600;
                    else if (FinishPosition <= 6) return rakeback600;
                }
                else if (TourneySize == 6)
                {
                    if (FinishPosition <= 1) return rakeback7500;
                    else if (FinishPosition <= 3) return rakeback2600;
                    else if (FinishPosition <= 5) return rakeback600;
                }
                else if (TourneySize == 9)
                {
                    if (FinishPosition <= 2) return rakeback7500;
                    else if (FinishPosition <= 4) return rakeback2600;
                    else if (FinishPosition <= 5) return rakeback600;
                }
                else
                {
                    if (FinishPosition <= 5) return rakeback7500;
                    else if (FinishPosition <= 7) return rakeback2600;
                    else if (FinishPosition <= 8) return rakeback600;
                }
            }
            else if (StepNumber == "4")
            {
                decimal rakeback21600 = 216;
                decimal rakeback7500 = 75;
                decimal rakeback2600 = 26;
                if (TourneySpeed == 3)
                {
                    if (FinishPosition <= 2) return rakeback21600;
                    else if (FinishPosition <= 4) return rakeback7500;
                    else if (FinishPosition <= 6) return rakeback2600;
                }
                else if (TourneySize == 6)
                {
                    if (FinishPosition <= 1) return rakeback21600;
                    else if (FinishPosition <= 3) return rakeback7500;
                    else if (FinishPosition <= 5) return rakeback2600;
                }
                else
                {
                    if (FinishPosition <= 2) return rakeback21600;
                    else if (FinishPosition <= 4) return rakeback7500;
                    else if (FinishPosition <= 6) return rakeback2600;
                }
            }
            else if (StepNumber == "5")
            {
                decimal rakeback64000 = 640;
                decimal rakeback21600 = 216;
                decimal rakeback7500 = 75;
                if (TourneySpeed == 3)
                {
                    if (FinishPosition <= 2) return rakeback64000;
                    else if (FinishPosition <= 4) return rakeback21600;
                    else if (FinishPosition <= 6) return rakeback7500;
                }
                else if (TourneySize == 6)
                {
                    if (FinishPosition <= 1) return rakeback64000;
                    else if (FinishPosition <= 3) return rakeback21600;
                    else if (FinishPosition <= 5) return rakeback7500;
                }
                else
                {
                    if (FinishPosition <= 2) return rakeback64000;
                    else if (FinishPosition <= 4) return rakeback21600;
                    else if (FinishPosition <= 5) return rakeback7500;
                }
            }
            else if (StepNumber == "6")
            {
                decimal rakeback210000 = 2100;
                decimal rakeback64000 = 640;
                decimal rakeback21600 = 216;
                if (TourneySpeed == 3)
                {
                    if (FinishPosition <= 2) return rakeback210000;
                    else if (FinishPosition <= 3) return rakeback64000;
                    else if (FinishPosition <= 6) return rakeback21600;
                }
                else if (TourneySize == 6)
                {
                    if (FinishPosition <= 1) return rakeback210000;
                    else if (FinishPosition <= 3) return rakeback64000;
                    else if (FinishPosition <= 4) return rakeback21600;
                }
                else
                {
                    if (FinishPosition <= 2) return rakeback210000;
                    else if (FinishPosition <= 3) return rakeback64000;
                    else if (FinishPosition <= 5) return rakeback21600;
                }
            }
            else if (StepNumber == "7")
            {
                // Step "7" ignores speed and size completely.
                decimal rakeback1200000 = 12000;
                decimal rakeback210000 = 2100;
                decimal rakeback64000 = 640;
                if (FinishPosition <= 1) return rakeback1200000;
                else if (FinishPosition <= 3) return rakeback210000;
                else if (FinishPosition <= 6) return rakeback64000;
            }
            return (decimal)0;
        }

        /// <summary>
        /// When the lowest finish recorded so far is within a step-specific threshold, every player
        /// still holding a stack but lacking a finish is given position 1. The players already in
        /// FinishPositions are left as they are.
        /// </summary>
        private static void AddStepsFinishes(string StepNumber, int TourneySpeed, int TourneySize, Dictionary<string, int> FinishPositions, Dictionary<string, decimal> playerStackSizes)
        {
            // Threshold per step, speed and size, using the same speed-before-size order as
            // GetStepsWinnings. Unknown step strings leave it at 0.
            var addto = 0;
            if (StepNumber == "0")
                addto = 31;
            else if (StepNumber == "1")
            {
                if (TourneySpeed == 3)
                    addto = 3;
                else if (TourneySize == 6)
                    addto = 2;
                else if (TourneySize == 9)
                    addto = 3;
                else
                    addto = 5;
            }
            else if (StepNumber == "2")
            {
                if (TourneySpeed == 3)
                    addto = 3;
                else if (TourneySize == 6)
                    addto = 2;
                else if (TourneySize == 9)
                    addto = 3;
                else
                    addto = 6;
            }
            else if (StepNumber == "3")
            {
                if (TourneySpeed == 3)
                    addto = 3;
                else if (TourneySize == 6)
                    addto = 2;
                else if (TourneySize == 9)
                    addto = 3;
                else
                    addto = 6;
            }
            else if (StepNumber == "4")
            {
                if (TourneySpeed == 3)
                    addto = 3;
                else if (TourneySize == 6)
                    addto = 2;
                else
                    addto = 3;
            }
            else if (StepNumber == "5")
            {
                if (TourneySpeed == 3)
                    addto = 3;
                else if (TourneySize == 6)
                    addto = 2;
                else
                    addto = 3;
            }
            else if (StepNumber == "6")
            {
                if (TourneySpeed == 3)
                    addto = 3;
                else if (TourneySize == 6)
                    addto = 2;
                else
                    addto = 3;
            }
            else if (StepNumber == "7")
            {
                addto = 2;
            }
            // A threshold of 2 or less means no change. That covers step "7", every size-6 case
            // and any unknown step.
            if (addto <= 2)
                return;
            // Finds the smallest finish value recorded. An empty dictionary leaves 999, which is
            // always above the threshold, so nothing is added.
            var high = 999;
            foreach (var finish in FinishPositions)
            {
                if (finish.Value < high)
                    high = finish.Value;
            }
            if (high > addto)
                return;
            // Example: step "1", speed 1, size 9 gives a threshold of 3. With finishes {A:3, B:4}
            // the lowest is 3, so every other player in playerStackSizes gets 1. Several players
            // can end up sharing position 1.
            foreach (var player in playerStackSizes)
            {
                if (!FinishPositions.ContainsKey(player.Key))
                {
                    FinishPositions.Add(player.Key, 1);
                }
            }
        }

        /// <summary>
        /// Step "1" to "7" map to fixed amounts, and "0" or any other string gives 0. Several of
        /// these values match the amounts GetStepsWinnings returns.
        /// </summary>
        private static decimal GetStepsBuyIn(string StepNumber)
        {
            switch (StepNumber)
            {
                case "1":
                    return (decimal)3.3;
                case "2":
                    return (decimal)8.7;
                case "3":
                    return 26;
                case "4":
                    return 75;
                case "5":
                    return 216;
                case "6":
                    return 640;
                case "7":
                    return 2100;
            }
            return 0;
        }

        /// <summary>
        /// Builds a normalised tournament name from the hand's header line and returns the first
        /// table row with the same buy-in and name. It returns null whenever the header lacks the
        /// expected markers or no row matches.
        /// </summary>
        private static FTPTourney FindTourney(decimal TotalBuyIn, string Hand, int Players, decimal TotalStackSize)
        {
            // The header is the text between the literal prefix and the next newline. Without ":
            // $" in it, there is no price to anchor the name, so the method gives up.
            var s = CommonFunctions.GetBetween(Hand, "Full Tilt ", "\n", false);
            if (!s.Contains(": $"))
                return null;
            // The name is first taken up to ") (". If that comes back empty, it is taken up to the
            // first " (" instead.
            var name = CommonFunctions.GetBetween(s, ": $", ") (", false);
            if (name == string.Empty)
                name = CommonFunctions.GetBetween(s, ": $", " (", false);
            if (name == string.Empty || !name.Contains(" "))
                return null;
            // Everything up to the first space (the token right after '$') is dropped, and the
            // rest is normalised. Example: "10 Heads-Up Super Turbo" becomes "Heads-Up Sup Turbo".
            // Removing "Sit & Go" and the parentheses can leave an empty name, which matches the
            // plain rows.
            name = name.Split(new char[] { ' ' }, 2)[1].Replace("Super Turbo", "Sup Turbo").Replace("SupTurbo", "Sup Turbo").Replace("Sit & Go", "").Replace("(", "").Replace(")", "").Replace("  ", " ").Trim();
            // An average starting stack of exactly 500 turns the name into a "Sup Turbo" one.
            // Example: "Turbo" with 6 players and 3000 total becomes "Sup Turbo", and an empty
            // name becomes "Sup Turbo" after TrimStart. The Players > 0 test keeps the division
            // from running with zero players.
            if (Players > 0 && TotalStackSize / Players == 500 && !name.Contains("Sup Turbo"))
            {
                if (name.Contains("Turbo"))
                    name = name.Replace("Turbo", "Sup Turbo");
                else
                    name = (name + " Sup Turbo").TrimStart();
            }
            // BuyIn and Name must match exactly, and Players must be 0 or equal to the hand's
            // player count. Only the first match is returned.
            var TNs = System.Linq.Enumerable.Where<FTPTourney>(newTourneys, t => t.BuyIn == TotalBuyIn && t.Name == name && (t.Players == 0 || t.Players == Players));
            if (TNs.Count() > 0)
                return TNs.First();
            return null;
        }
    }

    /// <summary>
    /// Plain data row for the tournament table. A Players value of 0 tells FindTourney to accept
    /// any player count.
    /// </summary>
    class FTPTourney
    {
        public decimal BuyIn;
        public decimal Rake;
        public string Name;
        public int Players;
        public decimal[] Prizes;
    }
}
