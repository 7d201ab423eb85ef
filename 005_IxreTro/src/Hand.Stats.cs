using System;
using System.Collections.Generic;
using System.Linq;

namespace IxreTro
{
    public partial class Hand
    {
        /// <summary>
        /// Walks the detail lines once: builds the players, the board, the pots and each player's
        /// street actions ("F", "X", "C", "B", "R" per street), their bet/raise and call counts,
        /// check-raises, who acts last on each street and preflop/c-bet/steal stats.
        /// </summary>
        private void ReadLines()
        {
            Dictionary<string, PlayerHand> byName = new Dictionary<string, PlayerHand>();
            Func<string, PlayerHand> get = name =>
            {
                PlayerHand p;
                if (!byName.TryGetValue(name, out p))
                {
                    p = new PlayerHand();
                    p.PlayerName = name;
                    p.ThePlayedHand = this;
                    p.GameDate = StartDate;
                    for (int s = 0; s < 4; s++) p.StreetUnopened[s] = true;
                    byName.Add(name, p);
                    Players.Player.Add(p);
                }
                return p;
            };

            int street = 0;
            decimal pot = 0;
            decimal[] putInStreet = null;
            Dictionary<string, decimal> putIn = new Dictionary<string, decimal>();
            decimal currentBet = 0;
            int preflopRaises = 0, preflopCallers = 0, limpers = 0;
            string lastPreflopRaiser = null, sbName = null, bbName = null;
            string streetAggressor = null, previousAggressor = null;
            bool betThisStreet = false;
            bool stealAttempt = false;
            bool[] cbetMade = new bool[4];
            PlayerHand[] lastToAct = new PlayerHand[4];
            HashSet<string> folded = new HashSet<string>(), shown = new HashSet<string>(), acted = new HashSet<string>();

            foreach (HandLine line in Lines)
            {
                string name = line.PlayerName ?? "";
                decimal amount = line.Amount;
                switch (line.Action)
                {
                    case "Seat":
                        PlayerHand ps = get(name);
                        ps.SeatNumber = (int)amount;
                        ps.StackSize = Dec(line.Cards);
                        continue;
                    case "DealingFlop":
                    case "DealingTurn":
                    case "DealingRiver":
                        street = line.Action == "DealingFlop" ? 1 : line.Action == "DealingTurn" ? 2 : 3;
                        PotSizePerStreet[street - 1] = pot;
                        List<Card> board = BoardCards(line.Cards);
                        if (street == 1) { FlopHappened = true; foreach (Card c in board.Take(3)) FlopCards.AddCard(c); }
                        if (street == 2) { TurnHappened = true; if (board.Count > 0) TurnCard = board[board.Count - 1]; }
                        if (street == 3) { RiverHappened = true; if (board.Count > 0) RiverCard = board[board.Count - 1]; }
                        putIn.Clear();
                        currentBet = 0;
                        betThisStreet = false;
                        previousAggressor = streetAggressor;
                        streetAggressor = null;
                        foreach (PlayerHand p in Players.Player.Where(x => acted.Contains(x.PlayerName) && !folded.Contains(x.PlayerName)))
                        {
                            if (street == 1) p.SawFlop = true;
                            if (street == 2) p.SawTurn = true;
                            if (street == 3) p.SawRiver = true;
                        }
                        continue;
                    case "HeroCards":
                        PlayerHand hero = get(name);
                        hero.IsHero = true;
                        SetCards(hero, line.Cards);
                        continue;
                    case "Shows":
                    case "Mucks":
                        PlayerHand sh = get(name);
                        if (sh.DealtCards.CardCount == 0) SetCards(sh, line.Cards);
                        if (line.Action == "Shows") shown.Add(name);
                        continue;
                    case "Wins":
                        get(name).AmountWon += amount;
                        continue;
                    case "Returned":
                        PlayerHand pr = get(name);
                        pr.ReturnedAmount += amount;
                        pr.AmountWagered -= amount;
                        pot -= amount;
                        continue;
                    case "TourneyFinished":
                        PlayerHand pf = get(name);
                        pf.StatedTourneyFinishPosition = (int)amount;
                        pf.StatedTourneyOverForPlayer = true;
                        continue;
                    case "TourneyWinnings":
                        get(name).StatedTourneyWinnings += amount;
                        continue;
                    case "TourneyWinningsAndFinished":
                        PlayerHand pw = get(name);
                        pw.StatedTourneyWinnings += amount;
                        pw.StatedTourneyFinishPosition = Int(line.Cards);
                        pw.StatedTourneyOverForPlayer = true;
                        continue;
                    case "TourneyICMWinnings":
                        get(name).StatedTourneyICMWinnings += amount;
                        continue;
                    case "TourneyRebuys":
                        get(name).StatedTourneyRebuys += amount;
                        continue;
                }

                if (!line.Action.StartsWith("Posted") && line.Action != "Folds" && line.Action != "Checks" && line.Action != "Calls"
                    && line.Action != "Bets" && line.Action != "Raises")
                    continue;

                PlayerHand ph = get(name);
                acted.Add(name);
                decimal before = putIn.ContainsKey(name) ? putIn[name] : 0;
                if (line.Action.StartsWith("Posted"))
                {
                    ph.AmountWagered += amount;
                    pot += amount;
                    if (line.Action == "PostedAnte") continue;
                    if (line.Action == "PostedDead") { ph.DeadBlindAmountPosted += amount; continue; }
                    ph.LiveBlindAmountPosted += amount;
                    if (line.Action == "PostedSB" && sbName == null) sbName = name;
                    if (line.Action == "PostedBB" && bbName == null) bbName = name;
                    putIn[name] = before + amount;
                    currentBet = Math.Max(currentBet, before + amount);
                    continue;
                }

                // The player's first voluntary preflop action fixes the situation he acted in.
                if (street == 0 && ph.PreFlopActionStatus == -1)
                {
                    ph.PreFlopActionStatus = preflopRaises >= 2 ? 5 : preflopRaises == 1 ? (preflopCallers > 0 ? 4 : 3) : limpers >= 2 ? 2 : limpers;
                    ph.PreFlopFirstAction = line.Action == "Folds" ? (int)PlayerPreFlopAction.Fold : line.Action == "Checks" ? (int)PlayerPreFlopAction.Check
                        : line.Action == "Calls" ? (int)PlayerPreFlopAction.Call : (int)PlayerPreFlopAction.Raise;
                }
                if (ph.StreetActions[street] == null) ph.StreetUnopened[street] = street == 0 ? preflopRaises == 0 : !betThisStreet;
                // Whoever makes the street's last first move acts last on it.
                if (ph.StreetActions[street] == null) lastToAct[street] = ph;

                // Facing a continuation bet: the street's only bet so far is the preflop raiser's.
                if (street > 0 && streetAggressor != null && streetAggressor != name && cbetMade[street] && currentBet > 0 && NoRaiseAfterCBet(street, ph))
                {
                    bool f = line.Action == "Folds", c = line.Action == "Calls", r = line.Action == "Raises";
                    if (street == 1) { ph.FacingFlopContinuationBet = true; ph.FoldedToFlopContinuationBet = f; ph.CalledFlopContinuationBet = c; ph.RaisedFlopContinuationBet = r; }
                    if (street == 2) { ph.FacingTurnContinuationBet = true; ph.FoldedToTurnContinuationBet = f; ph.CalledTurnContinuationBet = c; ph.RaisedTurnContinuationBet = r; }
                    if (street == 3) { ph.FacingRiverContinuationBet = true; ph.FoldedToRiverContinuationBet = f; ph.CalledRiverContinuationBet = c; ph.RaisedRiverContinuationBet = r; }
                }

                if (street == 0 && stealAttempt && preflopRaises == 1 && ph.PreFlopFirstAction != -1)
                {
                    bool defended = line.Action == "Calls" || line.Action == "Raises";
                    if (name == sbName && name != lastPreflopRaiser && !ph.SmallBlindStealAttempted)
                    { ph.SmallBlindStealAttempted = true; ph.SmallBlindStealDefended = defended; ph.SmallBlindStealReRaised = line.Action == "Raises"; }
                    if (name == bbName && name != lastPreflopRaiser && !ph.BigBlindStealAttempted)
                    { ph.BigBlindStealAttempted = true; ph.BigBlindStealDefended = defended; ph.BigBlindStealReRaised = line.Action == "Raises"; }
                }

                // Facing a 3-bet as the first raiser, or a 4-bet as the 3-bettor.
                if (street == 0 && preflopRaises == 2 && ph.PFR && !ph.ThreeBetPreflop)
                {
                    ph.FacedThreeBetPreflop = true;
                    ph.FoldedToThreeBetPreflop = line.Action == "Folds";
                    ph.CalledThreeBetPreflop = line.Action == "Calls";
                    ph.RaisedThreeBetPreflop = line.Action == "Raises";
                }
                if (street == 0 && preflopRaises == 3 && ph.ThreeBetPreflop)
                {
                    ph.FacedFourBetPreflop = true;
                    ph.FoldedToFourBetPreflop = line.Action == "Folds";
                    ph.CalledFourBetPreflop = line.Action == "Calls";
                    ph.RaisedFourBetPreflop = line.Action == "Raises";
                }
                if (street == 0 && ph.LimpPreflop && preflopRaises > 0) ph.LimpReraised = true;

                string letter = line.Action == "Folds" ? "F" : line.Action == "Checks" ? "X" : line.Action == "Calls" ? "C" : line.Action == "Bets" ? "B" : "R";
                ph.StreetActions[street] = (ph.StreetActions[street] ?? "") + letter;
                switch (line.Action)
                {
                    case "Folds":
                        folded.Add(name);
                        ph.DidFold = true;
                        break;
                    case "Checks":
                        if (street > 0 && name == previousAggressor && !betThisStreet && cbetPossibleFor(street, ph, cbetMade)) SetCBet(ph, street, false);
                        break;
                    case "Calls":
                        ph.CallAmount[street] += amount;
                        if (street == 0) ph.TotalPreflopCalls++; else if (street == 1) ph.TotalFlopCalls++; else if (street == 2) ph.TotalTurnCalls++; else ph.TotalRiverCalls++;
                        if (street == 0)
                        {
                            ph.VPIP = true;
                            if (preflopRaises == 0) { limpers++; ph.LimpPreflop = name != bbName; if (PositionOfFirstLimperPreflop == -1) PositionOfFirstLimperPreflop = -2 - Players.Player.IndexOf(ph); }
                            else preflopCallers++;
                        }
                        break;
                    case "Bets":
                    case "Raises":
                        ph.BetAmount[street] += amount;
                        if (street == 0) ph.TotalPreflopBets++; else if (street == 1) ph.TotalFlopBets++; else if (street == 2) ph.TotalTurnBets++; else ph.TotalRiverBets++;
                        // A check then a raise on the street check-raises the one who bet.
                        if (street > 0 && ph.StreetActions[street] == "XR" && streetAggressor != null) byName[streetAggressor].WasCheckRaised[street] = true;
                        if (street > 0 && name == previousAggressor && !betThisStreet && cbetPossibleFor(street, ph, cbetMade))
                        {
                            SetCBet(ph, street, true);
                            cbetMade[street] = true;
                        }
                        betThisStreet = true;
                        streetAggressor = name;
                        if (street == 0)
                        {
                            ph.VPIP = true;
                            ph.PFR = true;
                            preflopRaises++;
                            if (preflopRaises == 1)
                            {
                                stealAttempt = limpers == 0 && name != bbName;
                                PositionOfFirstRaiserPreflop = -2 - Players.Player.IndexOf(ph);
                            }
                            if (preflopRaises == 2) { ph.ThreeBetPreflop = true; PositionOfFirstThreeBetPreflop = -2 - Players.Player.IndexOf(ph); }
                            if (ph.BetAmount[0] > amount) ph.TwoPreflopRaises = true;
                            lastPreflopRaiser = name;
                            preflopCallers = 0;
                        }
                        break;
                }
                if (line.Action != "Folds" && line.Action != "Checks")
                {
                    ph.AmountWagered += amount;
                    pot += amount;
                    putIn[name] = before + amount;
                    currentBet = Math.Max(currentBet, before + amount);
                }
                if (street == 0) streetAggressor = lastPreflopRaiser;
            }
            PotSizePerStreet[3] = pot;
            if (lastToAct[1] != null) lastToAct[1].LastToActOnFlop = true;
            if (lastToAct[2] != null) lastToAct[2].LastToActOnTurn = true;
            if (lastToAct[3] != null) lastToAct[3].LastToActOnRiver = true;
            if (!FlopHappened) PotSizePerStreet[0] = pot;
            IsLimpedFlop = FlopHappened && lastPreflopRaiser == null;

            List<PlayerHand> dealt = Players.Player.Where(p => acted.Contains(p.PlayerName)).ToList();
            NumberOfPlayers = dealt.Count;
            int live = dealt.Count(p => !folded.Contains(p.PlayerName));
            foreach (PlayerHand p in dealt)
            {
                p.PlayedHand = true;
                p.SawShowdown = shown.Contains(p.PlayerName) || live > 1 && !folded.Contains(p.PlayerName);
                decimal others = dealt.Where(o => o != p).Select(o => o.StackSize).DefaultIfEmpty(0).Max();
                p.EffectiveStackSize = Math.Min(p.StackSize, others);
            }
            SetPositions(dealt, sbName, bbName);

            // The -2 - index marks above name a player; they become his seat position now.
            Func<int, int> position = v => v <= -2 ? (int)Players.Player[-2 - v].SeatPosition : v;
            PositionOfFirstRaiserPreflop = position(PositionOfFirstRaiserPreflop);
            PositionOfFirstThreeBetPreflop = position(PositionOfFirstThreeBetPreflop);
            PositionOfFirstLimperPreflop = position(PositionOfFirstLimperPreflop);

            if (IsTourney)
            {
                Dictionary<string, decimal> stacks = dealt.ToDictionary(p => p.PlayerName, p => p.StackSize);
                Dictionary<string, decimal> wagered = dealt.ToDictionary(p => p.PlayerName, p => p.AmountWagered);
                Dictionary<string, decimal> won = dealt.ToDictionary(p => p.PlayerName, p => p.AmountWon);
                foreach (KeyValuePair<string, int> finish in CommonFunctions.GetCalculatedFinishes(stacks, wagered, won))
                {
                    byName[finish.Key].CalculatedTourneyFinishPosition = finish.Value;
                    byName[finish.Key].CalculatedTourneyOverForPlayer = finish.Value > 1 || dealt.Count == 1;
                }
            }
            // Rake is what went in and did not come back out.
            RakeAmount = Math.Max(0, Players.Player.Sum(p => p.AmountWagered) - Players.Player.Sum(p => p.AmountWon));
        }

        private bool NoRaiseAfterCBet(int street, PlayerHand ph)
        {
            return !Players.Player.Any(p => p != ph && (p.StreetActions[street] ?? "").Contains("R"));
        }

        /// <summary>A c-bet can be made by the last aggressor of the street before, if he c-bet that street too (after the flop).</summary>
        private static bool cbetPossibleFor(int street, PlayerHand ph, bool[] cbetMade)
        {
            return street == 1 || cbetMade[street - 1] && (street == 2 ? ph.FlopContinuationBetMade : ph.TurnContinuationBetMade);
        }

        private static void SetCBet(PlayerHand ph, int street, bool made)
        {
            if (street == 1) { ph.FlopContinuationBetPossible = true; ph.FlopContinuationBetMade = made; }
            if (street == 2) { ph.TurnContinuationBetPossible = true; ph.TurnContinuationBetMade = made; }
            if (street == 3) { ph.RiverContinuationBetPossible = true; ph.RiverContinuationBetMade = made; }
        }

        private static void SetCards(PlayerHand ph, string Text)
        {
            List<Card> cards = BoardCards(Text);
            if (cards.Count == 0) return;
            Cards dealt = new Cards();
            foreach (Card c in cards) dealt.AddCard(c);
            ph.DealtCards = dealt;
        }

        /// <summary>
        /// Blinds from who posted them; the button from ButtonSeat (else the last to act before
        /// the small blind); the others, in seat order after the big blind, are early, middle and
        /// the cut-off.
        /// </summary>
        private void SetPositions(List<PlayerHand> dealt, string sbName, string bbName)
        {
            foreach (PlayerHand p in Players.Player) p.SeatPosition = SeatPositionType.NotPlaying;
            if (dealt.Count == 0) return;
            List<PlayerHand> bySeat = dealt.OrderBy(p => p.SeatNumber).ToList();
            int start = bySeat.FindIndex(p => p.SeatNumber > ButtonSeat);
            if (start < 0) start = 0;
            List<PlayerHand> order = bySeat.Skip(start).Concat(bySeat.Take(start)).ToList();
            PlayerHand button = order.LastOrDefault(p => p.SeatNumber == ButtonSeat) ?? order[order.Count - 1];
            List<PlayerHand> others = new List<PlayerHand>();
            foreach (PlayerHand p in order)
            {
                if (p.PlayerName == sbName) p.SeatPosition = SeatPositionType.SmallBlind;
                else if (p.PlayerName == bbName) p.SeatPosition = SeatPositionType.BigBlind;
                else if (p == button) p.SeatPosition = SeatPositionType.Button;
                else others.Add(p);
            }
            for (int i = 0; i < others.Count; i++)
            {
                int rest = others.Count - 1;
                others[i].SeatPosition = i == rest ? SeatPositionType.CO : i < (rest + 1) / 2 ? SeatPositionType.Early : SeatPositionType.Middle;
            }
            int buttonIndex = order.IndexOf(button);
            for (int i = 0; i < order.Count; i++)
                order[i].OffTheButton = (buttonIndex - i + order.Count) % order.Count;
        }
    }
}
