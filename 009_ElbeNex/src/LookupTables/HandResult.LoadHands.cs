/*
 * Builds a list of HandResult objects from a PostgreSQL query. LoadHands assembles the SQL text
 * from looked-up string pieces, the caller's join text, a date window and the registration state,
 * then passes each row to FromReader. FromReader copies the row's columns into a new object as
 * strings, through setters or properties. Once the reader and the connection are closed,
 * NormalizeHands makes one pass over the list. It turns coded values into labels, fills default
 * action labels, computes an amount and splits the hole-cards text into comment, board and range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using System.Windows.Forms;
using Registration;

namespace LookupTables
{
    partial class HandResult
    {
        /// <summary>
        /// Reads the reader's current row, so the caller must already have called Read and got
        /// true. Database nulls arrive as DBNull, whose ToString gives an empty string, so
        /// unguarded fields get "" rather than null. A missing column at an unguarded line throws
        /// out of this method.
        /// </summary>
        static public HandResult FromReader(NpgsqlDataReader hands)
        {
            HandResult pokerHand = new HandResult();


            pokerHand.PokerHand_ID = hands[Localization.Strings.Get(41378)].ToString();
            try { pokerHand.SetGameId(hands[Localization.Strings.Get(41406)].ToString()); }
            catch { }
            try { pokerHand.SetTableId(hands[Localization.Strings.Get(41428)].ToString()); }
            catch { }
            try { pokerHand.SetPlayerId(hands[Localization.Strings.Get(41452)].ToString()); }
            catch { }
            try { pokerHand.SetTableId(hands[Localization.Strings.Get(41476)].ToString()); }
            catch { }
            pokerHand.PreFlopPlayerActionType_ID = hands[Localization.Strings.Get(41500)].ToString();
            pokerHand.StreetWentAllin = hands[Localization.Strings.Get(41556)].ToString();
            pokerHand.HandTimeStamp = hands[Localization.Strings.Get(41590)].ToString();
            pokerHand.GameTypeDescription = hands[Localization.Strings.Get(41620)].ToString();
            pokerHand.PokerGame = hands[Localization.Strings.Get(41662)].ToString();
            pokerHand.SetChipStack((hands[Localization.Strings.Get(41684)].ToString()));
            pokerHand.SetSeatNumber(hands[Localization.Strings.Get(41712)].ToString());
            pokerHand.SetRank(hands[Localization.Strings.Get(41740)].ToString());
            pokerHand.SetSuit(hands[Localization.Strings.Get(41768)].ToString());
            pokerHand.FlopCard1int = hands[Localization.Strings.Get(41796)].ToString();
            pokerHand.SetTableSize(hands[Localization.Strings.Get(41824)].ToString());
            pokerHand.SetDealerSeat(hands[Localization.Strings.Get(41852)].ToString());
            pokerHand.TurnCardint = hands[Localization.Strings.Get(41880)].ToString();
            pokerHand.RiverCardint = hands[Localization.Strings.Get(41906)].ToString();
            pokerHand.SetStreet(hands[Localization.Strings.Get(41934)].ToString());
            pokerHand.SetPot(hands[Localization.Strings.Get(41984)].ToString());
            pokerHand.SetBet(hands[Localization.Strings.Get(42034)].ToString());
            pokerHand.NetAmountWon = hands[Localization.Strings.Get(42086)].ToString();
            pokerHand.BigBlind = hands[Localization.Strings.Get(42114)].ToString();
            pokerHand.PositionType_ID = hands[Localization.Strings.Get(42134)].ToString();
            pokerHand.SetAnte(hands[Localization.Strings.Get(42168)].ToString());
            pokerHand.SetBlinds(hands[Localization.Strings.Get(42204)].ToString());
            pokerHand.SetKicker(hands[Localization.Strings.Get(42220)].ToString());
            pokerHand.SklanskyBucks = hands[Localization.Strings.Get(42238)].ToString();
            pokerHand.EquityPct = hands[Localization.Strings.Get(42268)].ToString();
            pokerHand.SetHoleCards((hands[Localization.Strings.Get(42290)].ToString()));
            
            // Takes the hole-cards text up to the first looked-up separator and compares it,
            // ignoring case, with the table id. If the separator is absent, IndexOf gives -1,
            // Substring throws and the flag is left unset.
            try { pokerHand.SetIsShowdown(pokerHand.GetHoleCards().Substring(0, pokerHand.GetHoleCards().IndexOf(Localization.Strings.Get(42328))).ToLower().Equals(pokerHand.GetTableId().ToLower())); }
            catch { }
            return pokerHand;
        }

        /// <summary>
        /// joinString goes into the SQL text verbatim. usePFStats matters only when countProbHands
        /// is true, and from and to bound the where clause.
        /// </summary>
        public static List<HandResult> LoadHands(string joinString, bool countProbHands, bool usePFStats, DateTime from, DateTime to)
        {
            Database.DatabaseConnection db = new Database.DatabaseConnection();
            // Both dates are formatted through looked-up format strings, so their text depends on
            // those formats and on the current culture.
            String whereAccount = Localization.Strings.Get(42334) + String.Format(Localization.Strings.Get(42424), from) + Localization.Strings.Get(42474) + String.Format(Localization.Strings.Get(42568), to) + Localization.Strings.Get(42618);
            // The nested conditional picks one of three fragments. With countProbHands false it is
            // always 42772, and with true it is 42962 or 42868 depending on usePFStats.
            String pfStatsSelect = countProbHands ? usePFStats ? Localization.Strings.Get(42962) : Localization.Strings.Get(42868) : Localization.Strings.Get(42772);
            
            // The license key goes in twice: once as returned and once lower-cased with one
            // substring replaced. Fragment 47610 is added only when the state is registered and
            // not expired, and an empty string is added otherwise.
            String sql = Localization.Strings.Get(45412) + RegistrationState.GetLicenseKey() +
                     Localization.Strings.Get(47284) + RegistrationState.GetLicenseKey().ToLower().Replace(Localization.Strings.Get(47298), Localization.Strings.Get(47308)) + Localization.Strings.Get(47320) + joinString +
                     Localization.Strings.Get(47366) + (RegistrationState.Registered && !RegistrationState.GetExpired() ? Localization.Strings.Get(47610) : "") + Localization.Strings.Get(47650) + pfStatsSelect + Localization.Strings.Get(47658) + whereAccount + Localization.Strings.Get(47664);
            String temp = sql;
            // Removes every occurrence of one looked-up substring from the whole statement before
            // it runs.
            temp = temp.Replace(Localization.Strings.Get(47726), "");
            List<HandResult> result = new List<HandResult>();
            NpgsqlDataReader hands = db.ExecuteReader(temp);
                   
            while (hands.Read())
            {
                result.Add(FromReader(hands));
            }
                 
            // The reader is closed before its connection, and both only after every row has been
            // read into memory.
            hands.Close();
            db.CloseConnection();

            // Runs after the connection is closed, since it touches only the loaded objects.
            NormalizeHands(result);

            return result;
        }

        /// <summary>
        /// Mutates each hand in place and returns nothing, so callers see the changes through the
        /// same list. An empty list does nothing.
        /// </summary>
        private static void NormalizeHands(List<HandResult> allHands)
        {
            foreach (var hand in allHands)
            {
                hand.FlopplayerActionType = GetCodeLabel(hand.GetStreet());
                hand.Preflopaction = GetCodeLabel(hand.GetAnte());
                hand.PreFlopPlayerActionType = GetCodeLabel(hand.PreFlopPlayerActionType_ID);
                hand.RiverplayerActionType = GetCodeLabel(hand.GetBet());
                hand.TurnplayerActionType = GetCodeLabel(hand.GetPot());
                // A blank or null label whose card column differs from a looked-up marker gets a
                // looked-up default. The turn and river checks below follow the same rule with
                // their own cards.
                if ((hand.FlopplayerActionType == null || hand.FlopplayerActionType.Trim().Equals("")) && !hand.FlopCard1int.Trim().Equals(Localization.Strings.Get(47740)))
                    hand.FlopplayerActionType = Localization.Strings.Get(47746);
                if ((hand.RiverplayerActionType == null || hand.RiverplayerActionType.Trim().Equals("")) && !hand.RiverCardint.Trim().Equals(Localization.Strings.Get(47758)))
                    hand.RiverplayerActionType = Localization.Strings.Get(47764);
                if ((hand.TurnplayerActionType == null || hand.TurnplayerActionType.Trim().Equals("")) && !hand.TurnCardint.Trim().Equals(Localization.Strings.Get(47776)))
                    hand.TurnplayerActionType = Localization.Strings.Get(47782);

                // Exact, case-sensitive comparison against six codes. A value matching none of
                // them leaves PositionType as it was.
                string positionTypeId = hand.PositionType_ID;
                if (positionTypeId != null)
                {
                    if (positionTypeId == Localization.Strings.Get(47794))
                        hand.PositionType = Localization.Strings.Get(47830);
                    else if (positionTypeId == Localization.Strings.Get(47800))
                        hand.PositionType = Localization.Strings.Get(47838);
                    else if (positionTypeId == Localization.Strings.Get(47806))
                        hand.PositionType = Localization.Strings.Get(47848);
                    else if (positionTypeId == Localization.Strings.Get(47812))
                        hand.PositionType = Localization.Strings.Get(47856);
                    else if (positionTypeId == Localization.Strings.Get(47818))
                        hand.PositionType = Localization.Strings.Get(47864);
                    else if (positionTypeId == Localization.Strings.Get(47824))
                        hand.PositionType = Localization.Strings.Get(47874);
                }

                string ante = hand.GetAnte();
                if (ante != null)
                {
                    if (ante == Localization.Strings.Get(47882))
                        hand.Preflopaction = Localization.Strings.Get(47918);
                    else if (ante == Localization.Strings.Get(47888))
                        hand.Preflopaction = Localization.Strings.Get(47938);
                    else if (ante == Localization.Strings.Get(47894))
                        hand.Preflopaction = Localization.Strings.Get(47958);
                    else if (ante == Localization.Strings.Get(47900))
                        hand.Preflopaction = Localization.Strings.Get(47984);
                    else if (ante == Localization.Strings.Get(47906))
                        hand.Preflopaction = Localization.Strings.Get(48004);
                    else if (ante == Localization.Strings.Get(47912))
                        hand.Preflopaction = Localization.Strings.Get(48044);
                }

                string kicker = hand.GetKicker();
                if (kicker != null)
                {
                    // Only two kicker codes set Action, and any other value leaves Action
                    // unchanged.
                    if (kicker == Localization.Strings.Get(48070))
                        hand.Action = Localization.Strings.Get(48096);
                    else if (kicker == Localization.Strings.Get(48082))
                        hand.Action = Localization.Strings.Get(48106);
                }

                double sklansky;
                double netWon;
                // Only runs when SklanskyBucks and NetAmountWon parse. For example, 2500 and a net win of 1000
                // give (2500 - 1000) / 100 = 15.
                if (Double.TryParse(hand.SklanskyBucks, out sklansky) && Double.TryParse(hand.NetAmountWon, out netWon))
                    hand.SetAmount((sklansky - netWon) / 100);


                // Cuts the hole-cards text into pieces by finding markers and skipping fixed
                // widths of 4 and then 3 characters. For example, a marker found at index 10 keeps
                // the text from index 14 on. If that first marker is missing, IndexOf gives -1 and
                // the cut starts at index 3 without throwing. A null hole-cards value lands in the
                // outer catch.
                try
                {

                    string trimmed = hand.GetHoleCards();
                    trimmed = trimmed.Substring(trimmed.IndexOf(Localization.Strings.Get(48118)) + 4);
                    try
                    {
                        // The setters run in order inside one try, so a failure part-way keeps the
                        // earlier results. For example, the comment is set while the board and
                        // range stay unset when the second marker is missing.
                        hand.SetComment(trimmed.Substring(0, trimmed.IndexOf(Localization.Strings.Get(48130))));
                        trimmed = trimmed.Substring(trimmed.IndexOf(Localization.Strings.Get(48140)) + 3);
                        hand.SetBoard(trimmed.Substring(0, trimmed.IndexOf(Localization.Strings.Get(48150))));
                        trimmed = trimmed.Substring(trimmed.IndexOf(Localization.Strings.Get(48160)) + 3);
                        hand.SetRange(trimmed.Substring(0, trimmed.IndexOf(Localization.Strings.Get(48170))));
                    }
                    catch { }
                }
                catch (Exception) { }
                
            }

        }
    }
}
