/*
 * Cleans up a parsed tourney hand in place. Players who only sat down and posted, with a stack
 * above the ante, lose their hand lines and all their per-player entries. If the hand history does
 * not name who posted the blinds, every posted-blind line is then removed and its amount deducted,
 * and manuallyAddBlinds reposts the blinds from the remaining seats around the button.
 * isPlayerPostOnly picks the players to drop, and getSeat maps a name back to its seat key. The
 * hand lines, the put-in, stack and winnings dictionaries and the seat map are all changed
 * together so that they stay consistent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

namespace IxreTro
{
    public partial class PartyPokerImporter
    {

        /// <summary>
        /// Nothing changes for cash games, or when blind posters are listed and there is no ante;
        /// only tourney hands with antes or with unlisted blind posters are cleaned.
        /// </summary>
        private static void adjustPlayersWaiting(ref List<HandLine> handLines, ref Dictionary<string, decimal> playerPutInThisHand, ref Dictionary<string, decimal> playerPutInThisStreet, ref Dictionary<int, PlayerSeat> playersAtSeats, ref Dictionary<string, decimal> playerStackSizes, ref Dictionary<string, decimal> playerWinnings, HandDetails HD, bool NoSmallBlind, bool BlindPostersInHH)
        {
            // Names are gathered here and removed only after the loop, because removing entries
            // from playerPutInThisHand while enumerating it would throw.
            List<string> removePlayer = new List<string>();

            if (!HD.IsTourney || (BlindPostersInHH && !(HD.Ante > 0)))
            { // if cash game or blind posters listed without antes, then return without a change
            }
            else
            {
                // remove players if at tourney and player is a waiting player or was moved off the table
                foreach (KeyValuePair<string, decimal> p in playerPutInThisHand)
                {
                    // A player qualifies only if the stack is above the ante and every one of
                    // their lines is a seat or posting line; with an ante of 10, a stack of 10
                    // keeps the player and a stack of 11 removes them.
                    if (playerStackSizes[p.Key] > HD.Ante && isPlayerPostOnly(handLines, p.Key))
                    {
                        // remove all these hand lines
                        for (var h = 0; h < handLines.Count; h++)
                        {
                            if (handLines[h].PlayerName == p.Key)
                            {
                                handLines.RemoveAt(h);
                                // Stepping back after RemoveAt keeps the index on the line that
                                // slid into position h, so consecutive lines of the same player
                                // are all removed.
                                h--;
                            }
                        }
                        removePlayer.Add(p.Key);
                    }
                }

                if (removePlayer.Count > 0)
                { // hands changed
                    foreach (string pName in removePlayer)
                    {
                        if (playerPutInThisHand.ContainsKey(pName)) playerPutInThisHand.Remove(pName);
                        if (playerStackSizes.ContainsKey(pName)) playerStackSizes.Remove(pName);
                        if (playerPutInThisStreet.ContainsKey(pName)) playerPutInThisStreet.Remove(pName);
                        if (playerWinnings.ContainsKey(pName)) playerWinnings.Remove(pName);
                        // playersAtSeats is keyed by seat number, so the seat is found by name
                        // first; -1 means the player has no seat and nothing is removed.
                        int s = getSeat(playersAtSeats, pName);
                        if (s > -1) playersAtSeats.Remove(s);
                    }

                    // if blind posters are not listed, remove posted blinds and add them manually
                    if (BlindPostersInHH == false)
                    {
                        // first remove
                        for (var h = 0; h < handLines.Count; h++)
                        {
                            if (handLines[h].Action == "PostedSB")
                            {
                                // Take back the posted amount so the reposted blind is not counted
                                // twice; both playerPutInThisHand and
                                // playerPutInThisStreet are reduced.
                                if (playerPutInThisHand.ContainsKey(handLines[h].PlayerName)) playerPutInThisHand[handLines[h].PlayerName] -= HD.SmallBlindAmount;
                                if (playerPutInThisStreet.ContainsKey(handLines[h].PlayerName)) playerPutInThisStreet[handLines[h].PlayerName] -= HD.SmallBlindAmount;
                                handLines.RemoveAt(h);
                                h--;
                            }
                            else
                            if (handLines[h].Action == "PostedBB")
                            {
                                if (playerPutInThisHand.ContainsKey(handLines[h].PlayerName)) playerPutInThisHand[handLines[h].PlayerName] -= HD.BigBlindAmount;
                                if (playerPutInThisStreet.ContainsKey(handLines[h].PlayerName)) playerPutInThisStreet[handLines[h].PlayerName] -= HD.BigBlindAmount;
                                handLines.RemoveAt(h);
                                h--;
                            }
                        }
                        // and manually add

                        manuallyAddBlinds(ref handLines, ref playerPutInThisHand, ref playerPutInThisStreet, ref playersAtSeats, HD, NoSmallBlind);
                    }
                }


            }

        }

        private static bool isPlayerPostOnly(List<HandLine> handLines, string PlayerName)
        {
            // returns true if player has only actions with POSTED or SEAT
            try
            {
                for (int x = 0; x < handLines.Count; x++)
                {
                    if (handLines[x].PlayerName == PlayerName)
                    {
                        // Matching is by substring, so any action containing Seat or Posted
                        // counts; a player with no lines at all also yields true.
                        if (!handLines[x].Action.Contains("Seat") && !handLines[x].Action.Contains("Posted")) return false;
                    }
                }
                return true;
            }
            catch
            {
                // Any exception during the scan, such as a null Action, makes the player count as
                // having acted, so that player is kept.
                return false;
            }
        }

        private static void manuallyAddBlinds(ref List<HandLine> handLines, ref Dictionary<string, decimal> playerPutInThisHand, ref Dictionary<string, decimal> playerPutInThisStreet, ref Dictionary<int, PlayerSeat> playersAtSeats, HandDetails HD, bool NoSmallBlind)
        {

            // set blinds
            bool butIsEmpty = false;
            // The button seat counts as empty for placing blinds only when exactly two players
            // remain.
            if (!playersAtSeats.ContainsKey(HD.ButtonSeat) && playersAtSeats.Count == 2) butIsEmpty = true;
            int sbSeat = 0;
            int bbSeat = 0;

            if (!NoSmallBlind)
            {
                if (playersAtSeats.Count > 2)
                {
                    // With three or more players, the small blind is the next available seat after
                    // the button and the big blind is the next one after the small blind.
                    sbSeat = GetNextAvailableSeat(HD.ButtonSeat, playersAtSeats); bbSeat = GetNextAvailableSeat(sbSeat, playersAtSeats);
                }
                else
                {
                    if (butIsEmpty)
                    {
                        // Heads-up with an empty button seat, the big blind takes the seat after
                        // the button and the small blind the seat after the big blind.
                        bbSeat = GetNextAvailableSeat(HD.ButtonSeat, playersAtSeats); sbSeat = GetNextAvailableSeat(bbSeat, playersAtSeats);
                    }
                    else
                    {
                        // Heads-up with the button seated, the button posts the small blind.
                        sbSeat = HD.ButtonSeat; bbSeat = GetNextAvailableSeat(sbSeat, playersAtSeats);
                    }
                }
            }
            else
            {
                // Without a small blind, sbSeat stays 0 and is never read; only the big blind is
                // placed, at the seat after the button.
                sbSeat = 0; bbSeat = GetNextAvailableSeat(HD.ButtonSeat, playersAtSeats);
            }

            decimal blindSize = 0;
            // insert lines

            if (!NoSmallBlind)
            {
                // add small blind
                blindSize = HD.SmallBlindAmount;
                // A short stack posts all it has: a small blind of 50 against a stack of 30 posts
                // 30.
                if (blindSize > playersAtSeats[sbSeat].StackSize) blindSize = playersAtSeats[sbSeat].StackSize;
                for (var h = 0; h < handLines.Count; h++)
                {
                    if (handLines[h].Action == "DealingDownCards")
                    {
                        // The blind line goes just before the first DealingDownCards line; if
                        // there is none, no line is added, but the totals below are still
                        // increased.
                        handLines.Insert(h, new HandLine(playersAtSeats[sbSeat].PlayerName, "PostedSB", blindSize, ""));
                        break;
                    }
                }
                // The += needs existing entries for the poster in both put-in dictionaries.
                playerPutInThisHand[playersAtSeats[sbSeat].PlayerName] += blindSize;
                playerPutInThisStreet[playersAtSeats[sbSeat].PlayerName] += blindSize;
            }
            // add big blind
            blindSize = HD.BigBlindAmount;
            if (blindSize > playersAtSeats[bbSeat].StackSize) blindSize = playersAtSeats[bbSeat].StackSize;
            for (var h = 0; h < handLines.Count; h++)
            {
                if (handLines[h].Action == "DealingDownCards")
                {
                    // The big blind is inserted at the same position as the small blind, just
                    // before DealingDownCards, so it lands after the small blind line.
                    handLines.Insert(h, new HandLine(playersAtSeats[bbSeat].PlayerName, "PostedBB", blindSize, ""));
                    break;
                }
            }
            playerPutInThisHand[playersAtSeats[bbSeat].PlayerName] += blindSize;
            playerPutInThisStreet[playersAtSeats[bbSeat].PlayerName] += blindSize;


        }

        private static int getSeat(Dictionary<int, PlayerSeat> playersAtSeats, string PlayerName)
        {
            // returns -1 if not there
            try
            {
                foreach (KeyValuePair<int, PlayerSeat> p in playersAtSeats)
                {
                    // The first seat whose player name matches is returned.
                    if (p.Value.PlayerName == PlayerName) return p.Key;
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }

    }
}
