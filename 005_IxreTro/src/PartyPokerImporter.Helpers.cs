/*
 * Static helpers for the partial importer class, shared by its other parts. Two methods search
 * seat numbers 1 to 10 in a dictionary keyed by seat. One splits a space-separated date string and
 * builds a DateTime from it, using GetMonthInteger for the month word. Another resets every
 * player's amount for the current street to zero. The rest is fixed data: a three-column decimal
 * table and DateTime constants parsed once when the class is first used.
 */
using System;
using System.Collections.Generic;
using System.Globalization;


namespace IxreTro
{
    public partial class PartyPokerImporter
    {
        /// <summary>
        /// Returns the lowest seat from 1 to 10 that has no entry in PlayersAtSeats. For occupied
        /// seats {1,2,4} it returns 3. If all ten are taken it still returns 1, even though seat 1
        /// is occupied.
        /// </summary>
        private static int GetAvailableSeatForLateJoiner(Dictionary<int, PlayerSeat> PlayersAtSeats)
        {
            for (int i = 1; i < 11; i++)
            {
                if (!PlayersAtSeats.ContainsKey(i)) return i;
            }

            return 1;

        }

        /// <summary>
        /// Full month names must match case exactly, while three-letter abbreviations match in any
        /// case, so "march" returns 0 but "mar" returns 3. Any other input returns 0, and the
        /// DateTime constructor rejects month 0.
        /// </summary>
        private static int GetMonthInteger(string MonthName)
        {
            if (MonthName == "January" || MonthName.ToUpper() == "JAN") return 1;
            if (MonthName == "February" || MonthName.ToUpper() == "FEB") return 2;
            if (MonthName == "March" || MonthName.ToUpper() == "MAR") return 3;
            if (MonthName == "April" || MonthName.ToUpper() == "APR") return 4;
            if (MonthName == "May" || MonthName.ToUpper() == "MAY") return 5;
            if (MonthName == "June" || MonthName.ToUpper() == "JUN") return 6;
            if (MonthName == "July" || MonthName.ToUpper() == "JUL") return 7;
            if (MonthName == "August" || MonthName.ToUpper() == "AUG") return 8;
            if (MonthName == "September" || MonthName.ToUpper() == "SEP") return 9;
            if (MonthName == "October" || MonthName.ToUpper() == "OCT") return 10;
            if (MonthName == "November" || MonthName.ToUpper() == "NOV") return 11;
            if (MonthName == "December" || MonthName.ToUpper() == "DEC") return 12;

            return 0;
        }

        
        /// <summary>
        /// Chooses a layout by the number of space-separated tokens and by which token starts with
        /// "20", which is taken as the year. Any token that fails int.Parse, or a month word that
        /// maps to 0, makes this throw.
        /// </summary>
        private static DateTime GetStartDateFromPartyString(string DateString)
        {
            string[] DateComponents = DateString.Split(' ');

            // In this layout the time in token 5 may have unpadded parts. For "21:5:3" the seconds
            // part "3" becomes "03", the minutes part "5" becomes "05" and the hour stays "21",
            // giving 21:05:03.
            if ((DateComponents.Length > 7) && DateComponents[7].StartsWith("20") && DateComponents[5].Length > 5)
            {
                string sec = "";
                string min = "";
                string hour = "";
                try
                {
                    // If the time has fewer than three colon-separated parts, indexing throws and
                    // the catch reads fixed two-character positions 6, 3 and 0 instead, as in an
                    // "HH:mm:ss" string.
                    sec = DateComponents[5].Split(':')[2];
                    if (sec.Length == 1)
                        sec = "0" + sec;
                    else if (sec == "")
                        sec = DateComponents[5].Substring(6, 2);

                }
                catch
                {
                    sec = DateComponents[5].Substring(6, 2);
                }

                try
                {
                    min = DateComponents[5].Split(':')[1];
                    if (min.Length == 1)
                        min = "0" + min;
                    else if (min == "")
                        min = DateComponents[5].Substring(3, 2);
                }
                catch
                {
                    min = DateComponents[5].Substring(3, 2);
                }

                try
                {
                    hour = DateComponents[5].Split(':')[0];
                    if (hour == "")
                        hour = DateComponents[5].Substring(0, 2);
                }
                catch
                {
                    hour = DateComponents[5].Substring(0, 2);
                }
                return new DateTime(int.Parse(DateComponents[7]), GetMonthInteger(DateComponents[3]), int.Parse(DateComponents[4].Replace(",", "")), int.Parse(hour), int.Parse(min), int.Parse(sec));
            }
            else if ((DateComponents.Length == 8) && DateComponents[7].StartsWith("20"))
            {
                return new DateTime(int.Parse(DateComponents[7]), GetMonthInteger(DateComponents[2]), int.Parse(DateComponents[3].Replace(",", "")), int.Parse(DateComponents[4].Substring(0, 2)), int.Parse(DateComponents[4].Substring(3, 2)), int.Parse(DateComponents[4].Substring(6, 2)));
            }
            else if ((DateComponents.Length == 6) && DateComponents[5].StartsWith("20"))
            {
                return new DateTime(int.Parse(DateComponents[5]), GetMonthInteger(DateComponents[2]), int.Parse(DateComponents[3].Replace(",", "")), int.Parse(DateComponents[4].Substring(0, 2)), int.Parse(DateComponents[4].Substring(3, 2)), int.Parse(DateComponents[4].Substring(6, 2)));
            }
            else
            {
                return new DateTime(int.Parse(DateComponents[6]), GetMonthInteger(DateComponents[2]), int.Parse(DateComponents[3].Replace(",", "")), int.Parse(DateComponents[4].Substring(0, 2)), int.Parse(DateComponents[4].Substring(3, 2)), int.Parse(DateComponents[4].Substring(6, 2)));
            }
        }

        /// <summary>
        /// Each row holds three decimals, and the first column runs from 1 to 47 in order. The last
        /// row is all zeros.
        /// </summary>
        public static decimal[,] PokerFest2Events = new decimal[,] {
        {1,200,15},
        {2,0.01M,0},
        {3,20,2},
        {4,500,30},
        {5,0.01M,0},
        {6,5.5M,.5M},
        {7,50,5},
        {8,0.01M,0},
        {9,10,1},
        {10,90,9},
        {11,0.01M,0},
        {12,10,1},
        {13,90,9},
        {14,0.01M,0},
        {15,10,1},
        {16,90,9},
        {17,0.01M,0},
        {18,10,1},
        {19,90,9},
        {20,0.01M,0},
        {21,10,1},
        {22,90,9},
        {23,200,15},
        {24,0.01M,0},
        {25,20,2},
        {26,1000,60},
        {27,0.01M,0},
        {28,5.5M,.5M},
        {29,50,5},
        {30,0.01M,0},
        {31,5.5M,.5M},
        {32,50,5},
        {33,0.01M,0},
        {34,10,1},
        {35,90,9},
        {36,0.01M,0},
        {37,5.5M,.5M},
        {38,50,5},
        {39,0.01M,0},
        {40,10,1},
        {41,90,9},
        {42,0.01M,0},
        {43,20,2},
        {44,200,15},
        {45,0.01M,0},
        {46,30,3},
        {47,600,40},
        {0,0,0}
        };



        /// <summary>
        /// new DateTimeFormatInfo() is culture-independent, so these parsed values do not depend on
        /// the machine's regional settings.
        /// </summary>
        private static DateTime RakeFreeStart = DateTime.ParseExact("20110704000000", "yyyyMMddHHmmss", new DateTimeFormatInfo());
        private static DateTime RakeFreeEnd = DateTime.ParseExact("20110801000000", "yyyyMMddHHmmss", new DateTimeFormatInfo());

        private static DateTime RakeFreeStart2 = DateTime.ParseExact("20120101000000", "yyyyMMddHHmmss", new DateTimeFormatInfo());
        private static DateTime RakeFreeEnd2 = DateTime.ParseExact("20120131235959", "yyyyMMddHHmmss", new DateTimeFormatInfo());

        private static DateTime Sep19Update = DateTime.ParseExact("20110919000001", "yyyyMMddHHmmss", new DateTimeFormatInfo());
        private static DateTime Jan2013Update = DateTime.ParseExact("20130101000001", "yyyyMMddHHmmss", new DateTimeFormatInfo());


        /// <summary>
        /// The keys are copied to a list first, so that the dictionary is not written to while it
        /// is being enumerated. Keys are kept and only their values become 0.
        /// </summary>
        private static void ZeroOutPlayerPutIn(Dictionary<string, decimal> playerPutInThisStreet)
        {
            List<string> players = new List<string>();
            foreach (KeyValuePair<string, decimal> player in playerPutInThisStreet)
            {
                players.Add(player.Key);
            }
            for (int i = 0; i < players.Count; i++)
            {
                playerPutInThisStreet[players[i]] = new decimal(0);
            }
        }

        /// <summary>
        /// Returns the first seat after Seat that has an entry in PlayersAtSeats, going upward and
        /// wrapping once past 10 back to 1. For entries {2,5,9} and Seat 9, seat 10 is empty, the
        /// search wraps and it returns 2. When the only entry is Seat itself, it returns Seat. Seat
        /// 0 is never checked, and 0 is returned if nothing is found.
        /// </summary>
        private static int GetNextAvailableSeat(int Seat, Dictionary<int, PlayerSeat> PlayersAtSeats)
        {
            int LocalSeat = Seat;
            bool WrapAroundAlready = false;
            do
            {
                LocalSeat++;

                if ((LocalSeat > 10) && !(WrapAroundAlready))
                {
                    // Setting the seat to 0 and continuing means the next pass increments it to 1,
                    // so the search restarts at seat 1.
                    LocalSeat = 0;
                    WrapAroundAlready = true;
                    continue;
                }
                else if ((LocalSeat > 10) && WrapAroundAlready)
                {
                    return 0;
                }

                if (PlayersAtSeats.ContainsKey(LocalSeat))
                {
                    return LocalSeat;
                }

            }
            while (LocalSeat < 11);

            return 0;
        }

    }
}
