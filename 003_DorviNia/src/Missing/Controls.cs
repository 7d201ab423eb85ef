// Selection controls the part's XAML places but the sources lack, written from their callers; built in code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DorviNia
{
    /// <summary>Tournament filter: poker site and a big-blind range.</summary>
    public class TourneySelection : UserControl
    {
        public ComboBox PokerSites { get; } = new ComboBox { Margin = new Thickness(4) };
        public TextBox BlindsMin { get; } = new TextBox { Text = "0", Width = 50 };
        public TextBox BlindsMax { get; } = new TextBox { Text = "0", Width = 50 };

        public TourneySelection()
        {
            var blinds = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(4) };
            blinds.Children.Add(new TextBlock { Text = "Big blind " });
            blinds.Children.Add(BlindsMin);
            blinds.Children.Add(new TextBlock { Text = " - " });
            blinds.Children.Add(BlindsMax);
            var panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = "Poker Site" });
            panel.Children.Add(PokerSites);
            panel.Children.Add(blinds);
            Content = new Expander { Header = "Tournament", IsExpanded = true, Content = panel };
        }

        /// <summary>Index 0 of the site list means any site (the Tag of the others holds the site id).</summary>
        public List<string> GetFilterExpressions()
        {
            return BelteLinDataAccess.BuildTourneyFilters(PokerSites.SelectedIndex > 0 ? ((ComboBoxItem)PokerSites.SelectedItem).Tag : null, BlindsMin.Text, BlindsMax.Text);
        }
    }

    /// <summary>Tournament filter of the player screens: poker site of the player.</summary>
    public class TourneyPlayerSelection : UserControl
    {
        public ComboBox PokerSites { get; } = new ComboBox { Margin = new Thickness(4) };

        public TourneyPlayerSelection()
        {
            var panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = "Poker Site" });
            panel.Children.Add(PokerSites);
            Content = new Expander { Header = "Tournament", IsExpanded = true, Content = panel };
        }

        public List<string> GetFilterExpressions()
        {
            var filters = new List<string>();
            if (PokerSites.SelectedIndex > 0)
                filters.Add(" players.site_id = " + ((ComboBoxItem)PokerSites.SelectedItem).Tag + " ");
            return filters;
        }
    }

    /// <summary>Showdown hands to chart: a check box per made-hand group; the group's made-hand values are in its Tag.</summary>
    public class MadeHandSelection : UserControl
    {
        static int[] Codes(int first, int last) { return Enumerable.Range(first, last - first + 1).ToArray(); }

        static readonly (string Name, int[] Codes)[] Groups =
        {
            ("No pair", new[] { 0, 10, 11 }), ("Pair", Codes(20, 32)), ("Two pair", Codes(40, 49)), ("Set / trips", Codes(60, 69)), ("Straight", Codes(80, 84)),
            ("Flush", Codes(100, 108)), ("Full house", Codes(120, 126)), ("Four of a kind", Codes(140, 142)), ("Straight flush", Codes(160, 162)),
        };
        readonly StackPanel _panel = new StackPanel();

        public MadeHandSelection()
        {
            foreach (var g in Groups)
                _panel.Children.Add(new CheckBox { Content = g.Name, Tag = g.Codes });
            Content = new Expander { Header = "Showdown hands", IsExpanded = true, Content = _panel };
        }

        /// <summary>The made-hand values (codes of BuildShowdownWinProbabilityQuery) of the checked groups.</summary>
        public List<int> GetSelectedHands()
        {
            return _panel.Children.OfType<CheckBox>().Where(c => c.IsChecked == true).SelectMany(c => (int[])c.Tag).ToList();
        }
    }

    /// <summary>Which street-action charts to draw.</summary>
    public class StreetActionsChartSelection : UserControl
    {
        readonly CheckBox _bets = Box("Bets"), _calledBets = Box("Called bets"), _raises = Box("Raises"), _calledRaises = Box("Called raises"),
            _foldToRaises = Box("Action facing raise"), _foldToBet = Box("Action facing bet"), _checks = Box("Checks"), _allIn = Box("All-in hand strength");

        static CheckBox Box(string text) { return new CheckBox { Content = text, IsChecked = true }; }

        public StreetActionsChartSelection()
        {
            var panel = new StackPanel();
            foreach (var box in new[] { _bets, _calledBets, _raises, _calledRaises, _foldToRaises, _foldToBet, _checks, _allIn })
                panel.Children.Add(box);
            Content = new Expander { Header = "Charts", IsExpanded = true, Content = panel };
        }

        public bool ShowBetsChart { get { return _bets.IsChecked == true; } }
        public bool ShowCalledBetsChart { get { return _calledBets.IsChecked == true; } }
        public bool ShowRaisesChart { get { return _raises.IsChecked == true; } }
        public bool ShowCalledRaisesChart { get { return _calledRaises.IsChecked == true; } }
        public bool ShowFoldToRaisesChart { get { return _foldToRaises.IsChecked == true; } }
        public bool ShowFoldToBetChart { get { return _foldToBet.IsChecked == true; } }
        public bool ShowChecksChart { get { return _checks.IsChecked == true; } }
        public bool ShowAllInChart { get { return _allIn.IsChecked == true; } }
    }

    /// <summary>
    /// Suggests completions for the TextBox next to it (in the same panel): the last comma-separated name typed is
    /// passed to SearchMethod and the answers are listed under the box; picking one replaces that name.
    /// </summary>
    public class TextBoxAutoCompleteProvider : FrameworkElement
    {
        readonly Popup _popup = new Popup { StaysOpen = false };
        readonly ListBox _list = new ListBox { MaxHeight = 150 };
        TextBox _box;

        public Func<string, IEnumerable<string>> SearchMethod { get; set; }

        public TextBoxAutoCompleteProvider()
        {
            _popup.Child = _list;
            Loaded += (s, e) =>
            {
                _box = (Parent as Panel)?.Children.OfType<TextBox>().FirstOrDefault();
                if (_box == null) return;
                _popup.PlacementTarget = _box;
                _box.TextChanged += (s2, e2) => Suggest();
            };
            _list.SelectionChanged += (s, e) =>
            {
                if (_list.SelectedItem == null) return;
                int cut = _box.Text.LastIndexOf(',') + 1;
                _box.Text = _box.Text.Substring(0, cut) + (cut > 0 ? " " : "") + _list.SelectedItem;
                _box.CaretIndex = _box.Text.Length;
                _popup.IsOpen = false;
            };
        }

        void Suggest()
        {
            string word = _box.Text.Substring(_box.Text.LastIndexOf(',') + 1).Trim();
            if (SearchMethod == null || word.Length < 2) { _popup.IsOpen = false; return; }
            _list.ItemsSource = SearchMethod(word).ToList();
            _popup.IsOpen = _list.Items.Count > 0;
        }
    }
}

namespace DorviNia.Windows
{
    /// <summary>Shown while hands are fetched for export, viewing or replay.</summary>
    public class RetrievingHands : Window
    {
        public RetrievingHands()
        {
            Title = "Hold'em Vision";
            Width = 260;
            Height = 90;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Content = new TextBlock { Text = "Retrieving hands...", Margin = new Thickness(20) };
        }
    }
}
