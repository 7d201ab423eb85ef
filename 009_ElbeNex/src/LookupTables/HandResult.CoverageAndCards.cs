/*
 * Runs hand-history report queries and renders card images. The static constructor sets up a
 * cache, a list of nine HandField values and a card sheet from resources. QueryHands uses those
 * values to build one large SQL string, runs it through DatabaseConnection, and groups the rows
 * into CoverageNode objects keyed by hand and position. GetCardImage crops one card from the
 * sheet, and GetHandImage draws cards from CardImages side by side.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Npgsql;

namespace LookupTables
{
    internal partial class HandResult
    {
        #region Constructors
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public HandResult()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static HandResult()
        {
            Cache = new Hashtable();
            HandField[] fields = new HandField[9];
            // Casts the integers 0 to 8 to HandField in order, so Entries lists those nine values;
            // QueryHands walks them for every position.
            for (int i = 0; i < fields.Length; i++) fields[i] = (HandField)i;
            Entries = new List<HandField>(fields);
            CardSheet = ElbeNex.Properties.Resources.Cards31;
        }

        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<Reporting.CoverageNode> QueryHands(BreachReports.BreachRecord player, string stakes, bool allDates, bool useHeroRank, bool highRank,
                                                                DateTime startDate, DateTime endDate, string filter, int threshold, bool summaryOnly,
                                                                Reporting.CoverageNode selectedNode)
        {
            string havingClause = "";
            // Stakes choose a range on the summed pfBet, e.g. "50s" keeps groups whose sum is 130
            // to 219; any other stakes string adds no range.
            if (stakes.Equals("20s")) havingClause = "HAVING (SUM(rph.pfBet) < 129) ";
            else if (stakes.Equals("50s")) havingClause = "HAVING (SUM(rph.pfBet) BETWEEN 130 AND 219) ";
            else if (stakes.Equals("100s")) havingClause = "HAVING (SUM(rph.pfBet) > 220) ";

            // A null player adds no player condition; otherwise the player's Source is appended as
            // the PlayerID value.
            havingClause += player == null ? "" : "AND PT.PlayerID = " + player.Source + " ";

            string dateClause = "";

            // Limits EndDateTime to whole days: dates are written M/d/yyyy, from 12:00:00 AM on
            // startDate through 11:59:59 PM on endDate.
            if (!allDates)
            {
                dateClause = dateClause + "AND gph.EndDateTime BETWEEN '" + $"{startDate:M'/'d'/'yyyy}" + " 12:00:00 AM' AND '" + $"{endDate:M'/'d'/'yyyy}" +
                     " 11:59:59 PM'" +
                     " ";
            }

            string unionQuery = "";

            // Two passes build the two arms of a UNION. Pass 0 names each column after its field
            // and joins on PT.PlayerID; pass 1 names it after its position and joins on
            // PointPlayerID.
            for (int pass = 0; pass < 2; pass++)
            {
                string select = "SELECT *, (pp.SeatNumber-gph.HeroPosition) as PositionDiff, ";
                List<string> positions = new List<string> { "EC1", "EC2", "MP1", "MP2", "MP3", "OS1", "OS2", "OS3", "CO", "SB", "BB",
                                                            "POSITION_12", "POSITION_13", "POSITION_14", "POSITION_15", "POSITION_16", "POSITION_17" };
                // There are 17 positions and 9 fields, so each arm gets up to 153 correlated
                // NetAmountWon columns, one per pair that has cached text.
                foreach (string position in positions)
                {
                    foreach (HandField field in Entries)
                    {
                        string fieldName = GetFieldName(field);
                        string cachedText = GetCachedIntText(field, position);
                        // Pairs with no cached text get no column.
                        if (cachedText.Equals(""))
                        {
                            continue;
                        }
                        select = select + "(select vppfsd.NetAmountWon from Public.View_PokerHandPositionFoldStateDetail vppfsd WHERE vppfsd.PokerHand_ID = gph.PokerHand_ID AND Position = '" +
                              cachedText + "' LIMIT 1) as \"" + (pass == 0 ? fieldName : position) + "\", ";
                    }

                }

                // Removes the trailing ", " left by the last column. If no column was added, this
                // removes the one after PositionDiff instead.
                select = select.Substring(0, select.Length - 2);


                select = select + " FROM Public.GeneralPokerHand gph " +
                     "INNER JOIN Public.PokerHandHoleCards hhc ON gph.PokerHand_ID = hhc.PokerHand_ID " +
                     "INNER JOIN Public.PokerHandPosition pp ON pp.PokerHand_ID=gph.PokerHand_ID AND pp.PlayerID = " +
                     (pass == 0 ? "PT.PlayerID " : "PointPlayerID ");
                // Only pass 0 is followed by "UNION ", so the joined text has exactly two arms.
                unionQuery = unionQuery + select + (pass == 0 ? "UNION " : "");
            }

            // The string from GetLicenseKey is placed between the derived table and WHERE, so it
            // has to read as valid SQL at that spot.
            string query = "SELECT * FROM (" + unionQuery + ") as rph " +
                Registration.RegistrationState.GetLicenseKey() +
                "WHERE pp.PlayerID = PT.PlayerID ";


            // Detail mode joins positions back onto every hand in rph and keeps only seats with a
            // nonzero player and status.
            if (!summaryOnly) query = "SELECT * FROM (" + unionQuery + ") as rph " +
                          "INNER JOIN Public.PokerHandPosition pp ON pp.PokerHand_ID=rph.PokerHand_ID " +
                          Registration.RegistrationState.GetLicenseKey() +
                          "WHERE pp.PlayerID != 0 AND pp.SeatStatus != 0 ";

            string filterName = filter;

            // The filter must match one of the four names exactly, spacing included. The "r" names
            // need more than threshold rows and the "e" names fewer; null or any other name adds
            // nothing.
            if (filterName != null)
                switch (filterName)
                {
                    case "Hero r80%":
                        query = query + "AND pp.SeatStatus != 0 AND pp.SeatNumber IN (SELECT SeatNumber FROM Public.PokerHandPosition WHERE " +
                             "PlayerID = (SELECT PlayerID FROM Public.PokerHand WHERE PokerHand_ID = gph.PokerHand_ID) AND CurrentIteration = " +
                             "(SELECT Iteration FROM Public.PokerHand WHERE PokerHand_ID = gph.PokerHand_ID)) AND pp.SeatStatus != 0 AND pp.PositionName NOT IN ('BB', 'BB/SB', 'SB') " +
                             "AND pp.PositionName != (SELECT PositionName FROM Public.PokerHandPosition WHERE PokerHand_ID = gph.PokerHand_ID AND PlayerID = PT.PlayerID) " +
                             "AND pp.PlayerID != 0 AND pp.SeatStatus != 0 AND PositionDiff > 0 HAVING COUNT(*) > " + threshold + " ";
                        break;
                    case "Hero e80%":
                        query = query + "AND pp.SeatStatus != 0 AND pp.SeatNumber IN (SELECT SeatNumber FROM Public.PokerHandPosition WHERE " +
                             "PlayerID = (SELECT PlayerID FROM Public.PokerHand WHERE PokerHand_ID = gph.PokerHand_ID) AND CurrentIteration = " +
                             "(SELECT Iteration FROM Public.PokerHand WHERE PokerHand_ID = gph.PokerHand_ID)) AND pp.SeatStatus != 0 AND pp.PositionName NOT IN ('BB', 'BB/SB', 'SB') " +
                             "AND pp.PositionName != (SELECT PositionName FROM Public.PokerHandPosition WHERE PokerHand_ID = gph.PokerHand_ID AND PlayerID = PT.PlayerID) " +
                             "AND pp.PlayerID != 0 AND pp.SeatStatus != 0 AND PositionDiff > 0 HAVING COUNT(*) < " + threshold + " ";
                        break;
                    case "Pos r80%":
                        query = query + "AND pp.SeatStatus != 0 AND pp.SeatNumber IN (SELECT SeatNumber FROM Public.PokerHandPosition WHERE " +
                             "PlayerID = (SELECT PlayerID FROM Public.PokerHand WHERE PokerHand_ID = gph.PokerHand_ID) AND CurrentIteration = " +
                             "(SELECT Iteration FROM Public.PokerHand WHERE PokerHand_ID = gph.PokerHand_ID)) AND pp.SeatStatus != 0 AND pp.PositionName NOT IN ('BB', 'BB/SB', 'SB') " +
                             "AND pp.PositionName != (SELECT PositionName FROM Public.PokerHandPosition WHERE PokerHand_ID = gph.PokerHand_ID AND PlayerID = PT.PlayerID) " +
                             "AND pp.PlayerID != 0 AND pp.SeatStatus != 0 AND PositionDiff > 0 HAVING COUNT(*) > " + threshold + " ";
                        break;
                    case "Pos e  80%":
                        query = query + "AND pp.SeatStatus != 0 AND pp.SeatNumber IN (SELECT SeatNumber FROM Public.PokerHandPosition WHERE " +
                             "PlayerID = (SELECT PlayerID FROM Public.PokerHand WHERE PokerHand_ID = gph.PokerHand_ID) AND CurrentIteration = " +
                             "(SELECT Iteration FROM Public.PokerHand WHERE PokerHand_ID = gph.PokerHand_ID)) AND pp.SeatStatus != 0 AND pp.PositionName NOT IN ('BB', 'BB/SB', 'SB') " +
                             "AND pp.PositionName != (SELECT PositionName FROM Public.PokerHandPosition WHERE PokerHand_ID = gph.PokerHand_ID AND PlayerID = PT.PlayerID) " +
                             "AND pp.PlayerID != 0 AND pp.SeatStatus != 0 AND PositionDiff > 0 HAVING COUNT(*) < " + threshold + " ";
                        break;
                }

            string rankPrefix = "AND ";
            string rankClause;
            // Rank 10 is used for an unverified player, or for a null player when useHeroRank is
            // false. A verified player, or a null player with useHeroRank set, gets 9 if highRank
            // is set and 8 if not.
            if ((player == null || !player.IsVerified) && (player != null || !useHeroRank)) rankClause = "(r1.HandRank = 10) ";
            else rankClause = highRank ? "(r1.HandRank = 9) " : "(r1.HandRank = 8) ";

            string orderClause = rankPrefix + rankClause + "ORDER BY gph.PokerHand_ID DESC";

            // Registered, unexpired installs add the NotAllHoleCardsKnown condition.
            query += Registration.RegistrationState.Registered && !Registration.RegistrationState.GetExpired() ? "AND NotAllHoleCardsKnown = TRUE " : "";

            // selectedNode is read only in detail mode, so it may be null when summaryOnly is
            // true.
            if (summaryOnly)
                query = query + orderClause +
                     " WHERE PT.PlayerID " + havingClause + " r1.TotalHandsPlayed > 0 " +
                     dateClause + " ORDER BY HR4Pos";
            else query = query + orderClause + "UNION " +
                      GetCachedIntText(selectedNode.Kind, selectedNode.Name) + " WHERE PT.PlayerID " + havingClause +
                      " r1.TotalHandsPlayed > 0 " +
                      dateClause + " ORDER BY HR4Pos";

            // Outside demo mode the DEMO_FILTER marker is deleted; in demo mode it stays in the
            // text as written.
            if (!Registration.RegistrationState.GetDemoMode()) query = query.Replace("DEMO_FILTER", "");

            Database.DatabaseConnection connection = new Database.DatabaseConnection();
            NpgsqlDataReader reader = connection.ExecuteReader(query);


            // Rows are grouped by hand text joined with position text. The first row for a key
            // creates the node and appends it to nodes, so the list follows first appearance.
            Hashtable seen = new Hashtable();
            List<Reporting.CoverageNode> nodes = new List<Reporting.CoverageNode>();
            while (reader.Read())
            {
                // A row that throws, such as from a missing column or an unparsable number, is
                // dropped and reading continues. A node added to nodes before the failure stays in
                // the list.
                try
                {
                    Reporting.CoverageNode node = new Reporting.CoverageNode();
                    string hand = reader["Hand"].ToString();
                    string handPosition = reader["Position"].ToString();
                    node.Name = hand;
                    node.Kind = ParseFieldName(handPosition);
                    // Name and Kind are set first, but rows with an empty hand or position are
                    // skipped before the node is stored.
                    if (hand.Equals("") || handPosition.Equals(""))
                    {
                        continue;
                    }
                    if (seen.ContainsKey(hand + handPosition)) node = seen[hand + handPosition] as Reporting.CoverageNode;
                    else
                    {
                        nodes.Add(node);
                        seen.Add(hand + handPosition, node);
                    }
                    HandResult result = new HandResult();
                    // The stored amount is divided by 100 and kept as text, e.g. 1250 becomes
                    // "12.5".
                    result.NetAmountWon = (double.Parse(reader["NetAmountWon"].ToString()) / 100).ToString();
                    result.HandAmount = Convert.ToDouble(reader["BB"].ToString());
                    result.GameType = threshold;
                    // Summary rows overwrite the node's totals, so the last row for a key wins.
                    // Detail rows instead add one HandResult to the node's Entries.
                    if (summaryOnly)
                    {
                        node.Total = int.Parse(reader["Overlimps"].ToString());
                        node.Ratio = double.Parse(result.NetAmountWon);
                        node.Covered = result.HandAmount;
                        node.Depth = result.GameType;
                    }
                    else
                    {
                        result.PokerHand_ID = reader["Hand ID"].ToString();
                        result.HandTimeStamp = reader["End Date/Time"].ToString();
                        // In detail mode the BB value read above is replaced by the Board column.
                        result.HandAmount = Convert.ToDouble(reader["Board"].ToString());
                        node.Entries.Add(result);
                    }
                }
                catch (Exception )
                {
                    
                }
                
    
            }

            // The reader is closed before the connection; an exception from ExecuteReader or Read
            // leaves this step unreached.
            reader.Close();
            connection.CloseConnection();

            return nodes;
        }

 

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Image GetCardImage(int card)
        {
            int width = 16;
            int height = 22;
            Image image = new Bitmap(width * 3, height);
            int cardWidth = 30;
            int cardHeight = 42;
            Graphics graphics = Graphics.FromImage(image);
            int offset = 0;

            try
            {
                // Cards are numbered from 1. Suit is ceil(card/13), which picks the sheet row from
                // the bottom, and rank is card mod 13, which picks the column in 30×42 cells.
                int suit = (int)Math.Ceiling((decimal)card / 13);
                int rank = card - ((int)Math.Floor((decimal)card / 13)) * 13;
                Bitmap clip;
                // Example: card 13 has suit 1 and rank 0, giving column 1 at y=126. Card 14 has
                // rank 1, giving column 0 at y=84. Card 5 has rank 5, giving x=(14-5)*30=270.
                if (rank == 0)
                    clip = CardSheet.Clone(
                        new Rectangle(cardWidth, (4 - suit) * cardHeight, cardWidth, cardHeight), CardSheet.PixelFormat);
                else if (rank != 1)
                    clip = CardSheet.Clone(
                        new Rectangle((14 - rank) * cardWidth, (4 - suit) * cardHeight, cardWidth, cardHeight),
                        CardSheet.PixelFormat);
                else
                    clip = CardSheet.Clone(new Rectangle(0, (4 - suit) * cardHeight, cardWidth, cardHeight),
                                                            CardSheet.PixelFormat);
                // On success the full 30×42 cell is returned, not the smaller bitmap made above.
                return clip;
            }
            catch (Exception )
            {
                // If the crop throws, for example because the rectangle falls outside the sheet, a
                // blank 64×22 bitmap is returned instead.
                image = new Bitmap(width * 4, height);
            }

            return image;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Image GetHandImage(string[] cards)
        {
            int width = 16;
            int height = 22;
            Image image = new Bitmap(width * 4, height);
            foreach (string card in cards)
            {
                // A null or "0" entry anywhere means the whole hand is returned as a 1×1 bitmap,
                // before anything is drawn.
                if (card == null || card.Equals("0"))
                    return new Bitmap(1, 1);
            }
            int cardWidth = 30;
            int cardHeight = 42;
            Graphics graphics = Graphics.FromImage(image);
            int offset = 0;

            try
            {
                // Each card is scaled to 16×22 and placed left to right, so four cards fill the
                // 64-pixel width; card numbers index CardImages from 1.
                for (int i = 0; i < cards.Length; i++)
                {
                    int cardNumber = int.Parse(cards[i]);
                    int suit = (int)Math.Ceiling((decimal)cardNumber / 13);
                    int rank = cardNumber - ((int)Math.Floor((decimal)cardNumber / 13)) * 13;
                    Bitmap cardImage = (Bitmap)CardImages[cardNumber - 1];
                    graphics.DrawImage(cardImage, new Rectangle(offset, 0, width, height));
                    offset += width;
                }
            }
            catch (Exception )
            {
                // A parse or index failure discards any partial drawing and returns a blank 48×22
                // bitmap.
                image = new Bitmap(width * 3, height);
            }

            return image;
        }
    }
}
