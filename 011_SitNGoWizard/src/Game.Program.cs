using System;
using System.Collections;
using SitNGoWizard.General;
using SitNGoWizard.General.Interfaces;
using SitNGoWizard.Poker;

namespace SitNGoWizard
{
    /// <summary>
    /// What the program's windows ask of a game beyond the analysis: view options, player
    /// insertion and removal, hand ranges by node path, hero's push range, saving, and the
    /// jittered opponent ranges of the game simulation chart.
    /// </summary>
    public partial class Game
    {
        /// <summary>The game view options offered in the game options menu.</summary>
        public enum GameViewOptions { ChipEquityMode, GraphicGameView }

        /// <summary>Player IDs taken while a game is being set up (the new game dialog clears it).</summary>
        public Hashtable PlayerIDs { get; } = new Hashtable();

        /// <summary>The ID of the player seated before the given one (the small blind before the big blind).</summary>
        private string PlayerBefore(string playerID)
        {
            Player player = FindPlayerByID(playerID);
            if (null == player || 2 > Players.Count) return string.Empty;
            int index = Players.IndexOf(player);
            return ((Player)Players[(index + Players.Count - 1) % Players.Count]).ID;
        }

        /// <summary>Inserts a new player with the average stack after the given index (-1: first).</summary>
        public void InsertPlayer(int index)
        {
            int stack = 0 < Players.Count ? SumOfStacks / Players.Count : 1500;
            int number = Players.Count + 1;
            while (ContainsPlayer("Player " + number)) number++;
            Players.Insert(index + 1, new Player(this, "Player " + number, -1, stack));
            ResetPlayerIndexes();
        }

        public void DeletePlayer(Player player)
        {
            Players.Remove(player);
            ResetPlayerIndexes();
        }

        private void ResetPlayerIndexes()
        {
            for (int i = 0; i < Players.Count; i++) ((Player)Players[i]).Index = i;
            InvalidateAnalysis();
        }

        public PlayerActionTreeNode FindPlayerActionNode(string path)
        {
            return CanAnalyze ? PlayerActionTree.FindNode(path) as PlayerActionTreeNode : null;
        }

        /// <summary>The user's range for the node at path, else the range the analysis gives it.</summary>
        public HandRange GetHandRange(string path)
        {
            HandRange handRange = GetUserDefinedHandRange(path);
            if (null != handRange) return handRange;
            PlayerActionTreeNode node = FindPlayerActionNode(path);
            return null == node ? new HandRange() : new HandRange(node.HandRange);
        }

        /// <summary>The 13×13 grid (HandPickerControl order) of the hands hero gains by pushing, edge included.</summary>
        public bool[,] HeroHandRangeMask
        {
            get
            {
                bool[,] mask = new bool[13, 13];
                if (null == Hero || !CanAnalyze) return mask;
                string[] cards = HeroHoleCards;
                try
                {
                    for (int row = 0; row < 13; row++)
                        for (int col = 0; col < 13; col++)
                            mask[row, col] = AnalyzeHand(HandPickerControl.HandAt(row, col)) >= Hero.HeroEdge;
                }
                finally
                {
                    HeroHoleCards = cards;
                    Analyze();
                }
                return mask;
            }
        }

        /// <summary>The share of all starting hands in hero's push range.</summary>
        public double HeroHandRange
        {
            get
            {
                bool[,] mask = HeroHandRangeMask;
                int count = 0;
                for (int row = 0; row < 13; row++)
                    for (int col = 0; col < 13; col++)
                        if (mask[row, col]) count += DeckUtil.GetHandCount(HandPickerControl.HandAt(row, col));
                return count / 1326.0;
            }
        }

        public string HeroHandRangeDescription
        {
            get { return string.Format("{0:0.#}%", 100.0 * HeroHandRange); }
        }

        /// <summary>Saves the game alone as a tournament file the program reads back.</summary>
        public void Save(string filename)
        {
            Tournament tournament = new Tournament(PokerSiteManager, Options) { SiteID = SiteID, Name = TournamentID, BuyIn = BuyIn, Rake = Rake };
            tournament.Games.Add(this);
            tournament.Save(filename);
        }

        #region Jitter (game simulation)

        private static readonly Random s_random = new Random();

        /// <summary>The step between the jittered ranges of an opponent node.</summary>
        public double JitterStep { get { return 0.01; } }

        private const double JITTER = 0.1;

        public double GetMinimumJitterHandRange(PlayerActionTreeNode node)
        {
            return Math.Max(JitterStep, node.HandRange.IncludeRange - JITTER);
        }

        public double GetMaximumJitterHandRange(PlayerActionTreeNode node)
        {
            return Math.Min(1.0, node.HandRange.IncludeRange + JITTER);
        }

        /// <summary>A user range for each opponent node, drawn on the jitter steps around its current range.</summary>
        public Hashtable GetJitteredHandRanges()
        {
            Hashtable ranges = new Hashtable();
            foreach (IActionNode n in GetActionNodes() ?? new IActionNode[0])
            {
                PlayerActionTreeNode node = n as PlayerActionTreeNode;
                if (null == node || node.Player == Hero) continue;
                double min = GetMinimumJitterHandRange(node), max = GetMaximumJitterHandRange(node);
                int steps = (int)Math.Round((max - min) / JitterStep);
                ranges[node.Path] = new HandRange(min + s_random.Next(steps + 1) * JitterStep);
            }
            return ranges;
        }

        #endregion
    }
}
