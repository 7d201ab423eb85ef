// The preflop equity calculator the range charts open with a position's range (missing from the sources), written
// from its caller HandRangeChart.ShowCalculator(int[,,], int): the user enters a hand and gets its equity against
// that range, played out over random boards with HoldemHand.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using HoldemHand;

namespace DorviNia
{
    public static class PreflopEquityCalculator
    {
        /// <summary>
        /// Equity (wins plus half the ties) of the pocket all-in preflop against the range of one position (the grid of
        /// HandRangeChart: [position, row, col], rank index 0 ace .. 12 deuce, suited above the diagonal). Each
        /// opponent pocket that shares no card with it weighs its cell's hand count over the cell's combinations
        /// (6 pair, 4 suited, 12 offsuit) and is played out over its share of the random boards. NaN for an empty range.
        /// </summary>
        public static double Equity(ulong pocket, int[,,] range, int position, int trials)
        {
            var weights = new List<KeyValuePair<ulong, double>>();
            foreach (ulong villain in Hand.Hands(0, pocket, 2))
            {
                int[] cards = Enumerable.Range(0, 52).Where(c => (villain >> c & 1) != 0).ToArray();
                int high = 12 - Math.Max(Hand.CardRank(cards[0]), Hand.CardRank(cards[1])), low = 12 - Math.Min(Hand.CardRank(cards[0]), Hand.CardRank(cards[1]));
                bool suited = Hand.CardSuit(cards[0]) == Hand.CardSuit(cards[1]);
                int count = suited ? range[position, high, low] : range[position, low, high];
                if (count > 0)
                    weights.Add(new KeyValuePair<ulong, double>(villain, count / (high == low ? 6.0 : suited ? 4.0 : 12.0)));
            }
            double total = weights.Sum(w => w.Value), equity = 0;
            foreach (var w in weights)
            {
                int boards = Math.Max(1, (int)Math.Round(trials * w.Value / total));
                double score = 0;
                foreach (ulong board in Hand.RandomHands(0, pocket | w.Key, 5, boards))
                {
                    uint hero = Hand.Evaluate(pocket | board, 7), villain = Hand.Evaluate(w.Key | board, 7);
                    score += hero > villain ? 1 : hero == villain ? 0.5 : 0;
                }
                equity += w.Value / total * score / boards;
            }
            return total > 0 ? equity : double.NaN;
        }
    }
}

namespace DorviNia.Windows
{
    /// <summary>Asks for a hand and shows its preflop equity against the range of one position.</summary>
    public class PreflopEquity : Window
    {
        readonly TextBox _hand = new TextBox { Width = 80, Margin = new Thickness(4) };
        readonly Button _calculate = new Button { Content = "Calculate", Margin = new Thickness(4), Padding = new Thickness(8, 2, 8, 2) };
        readonly TextBlock _result = new TextBlock { Margin = new Thickness(4), TextWrapping = TextWrapping.Wrap };

        public void ShowCalculator(int[,,] startingHandRangeMatrix, int position)
        {
            int hands = 0;
            for (int i = 0; i < 13; i++)
                for (int j = 0; j < 13; j++)
                    hands += startingHandRangeMatrix[position, i, j];
            string against = String.Format("the {0} range ({1} hands)", BelteLinDataAccess.PositionTypeIDToString(position), hands);
            var input = new StackPanel { Orientation = Orientation.Horizontal };
            input.Children.Add(new TextBlock { Text = "Your hand (e.g. AsKd):", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4) });
            input.Children.Add(_hand);
            input.Children.Add(_calculate);
            var panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(new TextBlock { Text = "Preflop equity against " + against, Margin = new Thickness(4) });
            panel.Children.Add(input);
            panel.Children.Add(_result);
            _calculate.Click += (s, e) =>
            {
                ulong pocket = 0;
                try { pocket = Hand.ParseHand(_hand.Text); }
                catch (ArgumentException) { }
                if (Enumerable.Range(0, 52).Count(c => (pocket >> c & 1) != 0) != 2)
                {
                    _result.Text = "Enter two cards, such as AsKd.";
                    return;
                }
                string hand = _hand.Text.Trim();
                _calculate.IsEnabled = false;
                _result.Text = "Calculating...";
                ThreadPool.QueueUserWorkItem(state =>
                {
                    double equity = PreflopEquityCalculator.Equity(pocket, startingHandRangeMatrix, position, 20000);
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        _result.Text = String.Format("{0}: {1:P1} equity against {2}", hand, equity, against);
                        _calculate.IsEnabled = true;
                    }));
                });
            };
            Title = "Preflop Equity";
            Width = 420;
            Height = 160;
            Content = panel;
            Show();
        }
    }
}
