using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using SitNGoWizard;
using Xunit;

namespace Tests.SitNGoWizard
{
    using Options = global::SitNGoWizard.Options; // 009 has a namespace of that name

    /// <summary>
    /// Hand histories of every site PokerSiteManager registers, opened as the program opens a file: the
    /// tournaments it lists, then the games of one of them. Each made-up hand is the same deal: Alice (seat 1,
    /// button, 3000) folds, hero (seat 2, small blind, 2000, Ah 9d) pushes, Bob (seat 3, big blind, 5000), 100/200.
    /// </summary>
    // PokerSiteManager keeps the sites' tournament structures in static tables: its users (MainForm too) run one at a time.
    [Collection("011 MainForm")]
    public class ParsersTests
    {
        static string Hands([CallerFilePath] string source = "") => Path.Combine(Path.GetDirectoryName(source), "hands");

        static Options ParserOptions() => new Options { ["caseInsensitiveParser"] = false };

        [Theory]
        [InlineData("FullTilt.txt", "FullTilt", "55667788", "13579246801")]
        [InlineData("Party.txt", "Party", "55667788", "8123456789")]
        [InlineData("Absolute.txt", "Absolute", "55667788", "1234567890")]
        [InlineData("Betfair.txt", "Betfair", "55667788", "1234567890")]
        [InlineData("Bodog.txt", "Bodog", "55667788", "1234567890", "Dealer,Small Blind [ME],Big Blind")]
        [InlineData("Cake.txt", "Cake", "776611", "TT1A0BD9A3-17")]
        [InlineData("CryptoLogic.txt", "Cryptologic", "55667788", "1234567890")]
        // Entraction prints the stacks after the blinds are posted; Everest counts hundredths of a chip.
        [InlineData("Entraction.txt", "Entraction", "55667788", "1234567890")]
        [InlineData("Everest.txt", "Everest", "55667788", "1234567890")]
        [InlineData("GiocoDigitale.txt", "GiocoDigitale", "55667788", "1234567890")]
        [InlineData("Microgaming.txt", "Microgaming", "55667788", "1234567890")]
        [InlineData("OnGameNetwork.txt", "OnGameNetwork", "55667788", "R5-1234567-890")]
        [InlineData("Pacific.txt", "Pacific", "55667788", "1234567890")]
        [InlineData("PKR.txt", "PKR", "55667788", "1234567890")]
        [InlineData("Winamax.txt", "Winamax", "55667788", "55667788-17-1241486763")]
        [InlineData("WPEX.txt", "WPEX", "55667788", "1234567890")]
        [InlineData("Merge.xml", "Merge", "55667788", "017")]
        [InlineData("IPoker.xml", "IPoker", "55667788", "1234567890")]
        [InlineData("UltimateBet.txt", "UltimateBet", "55667788", "33333333-17")]
        // A converted hand counts as a hand of the site its title names.
        [InlineData("ConvertedHand.txt", "PokerStars", "55667788", "27853607745", "BTN,Hero,BB")]
        public void A_tournament_hand_of_each_site_parses_into_its_game(string file, string site, string tournamentID, string name, string players = "Alice,Hero,Bob")
        {
            var options = ParserOptions();
            var manager = new PokerSiteManager(options);
            string path = Path.Combine(Hands(), file);

            Hashtable tournaments = manager.ParseTournamentDescriptionsFromFile(path);
            Assert.Equal(new object[] { tournamentID }, tournaments.Keys.Cast<object>().ToArray());

            var game = (Game)Assert.Single(manager.ParseHandHistoryFile(tournamentID, options, path, true));
            Assert.Equal(site, game.SiteID);
            Assert.Equal(tournamentID, game.TournamentID);
            Assert.Equal(name, game.Name);
            string[] ids = players.Split(',');
            Assert.Equal(ids, game.Players.Cast<Player>().Select(p => p.ID));
            Assert.Equal(new[] { 3000, 2000, 5000 }, game.Players.Cast<Player>().Select(p => p.Stack));
            Assert.Equal(100, game.SmallBlind);
            Assert.Equal(200, game.BigBlind);
            Assert.Equal(ids[1], game.Hero.ID);
            Assert.Equal(ids[2], game.BigBlindPlayer.ID);
            Assert.Equal(new[] { "Ah", "9d" }, game.HeroHoleCards);
            Assert.Equal(Action.ActionType.Fold, ((Player)game.Players[0]).Action.Type);
            Assert.Equal(Action.ActionType.Push, game.Hero.Action.Type);
        }

        [Fact]
        public void A_saved_tournament_reopens_through_the_programs_own_parser()
        {
            var options = ParserOptions();
            var manager = new PokerSiteManager(options);
            Tournament tournament = manager.ParseHandHistoryText(options, File.ReadAllText(Path.Combine(Hands(), "FullTilt.txt")), true)["55667788"];
            string file = Path.Combine(Path.GetTempPath(), "55667788.xml");
            tournament.Save(file);

            Assert.Equal("FullTilt 55667788 " + tournament.StartTime, manager.ParseTournamentDescriptionsFromFile(file)["55667788"]);
            var game = (Game)Assert.Single(manager.ParseHandHistoryFile("55667788", options, file, true));
            Assert.Equal("FullTilt", game.SiteID);
            Assert.Equal("13579246801", game.Name);
            Assert.Equal(new[] { 3000, 2000, 5000 }, game.Players.Cast<Player>().Select(p => p.Stack));
            Assert.Equal(new[] { 100, 200 }, new[] { game.SmallBlind, game.BigBlind });
            Assert.Equal("Hero", game.Hero.ID);
            Assert.Equal("Bob", game.BigBlindPlayer.ID);
            Assert.Equal(new[] { "Ah", "9d" }, game.HeroHoleCards);
        }

        [Fact]
        public void Text_of_no_known_site_gives_no_tournament()
        {
            var options = ParserOptions();
            var manager = new PokerSiteManager(options);
            Assert.Empty(manager.ParseHandHistoryText(options, "Lucky Casino Hand 42: Alice wins 300\nBob leaves the table\n", true));
            Assert.Null(manager.GetPokerSite("LuckyCasino"));
            Assert.Equal("FullTilt", manager.GetPokerSite("FullTilt Poker").ID);
        }

        [Fact]
        public void A_truncated_hand_is_dropped_or_fails_validation()
        {
            var options = ParserOptions();
            var manager = new PokerSiteManager(options);
            string[] lines = File.ReadAllLines(Path.Combine(Hands(), "FullTilt.txt"));

            // Cut before hero's cards: no hero, so no game and no error.
            Assert.Empty(manager.ParseHandHistoryText(options, string.Join("\n", lines.Take(5)), true));

            // Cut before the big blind is posted: the game stands without a big blind player.
            string noBigBlind = string.Join("\n", lines.Take(5).Concat(lines.Skip(8).Take(2)));
            var e = Assert.Throws<System.ApplicationException>(() => manager.ParseHandHistoryText(options, noBigBlind, true));
            Assert.Contains("no big blind player", e.Message);
            Assert.Empty(manager.ParseHandHistoryText(options, noBigBlind, false));
        }

        [Fact]
        public void Tournament_summary_lines_are_no_hand_and_the_hands_after_them_parse()
        {
            const string Summary =
@"PokerStars Tournament #55667788, No Limit Hold'em
Buy-In: $10.00/$1.00
9 players
Total Prize Pool: $90.00
Tournament started 2009/05/04 21:00:00 ET
  1: Bob (Germany), $45.00 (50%)
  2: Alice (USA), $27.00 (30%)
  3: Hero (Canada), $18.00 (20%)
You finished in 3rd place.
";
            var options = ParserOptions();
            var manager = new PokerSiteManager(options);
            Assert.Empty(manager.ParseHandHistoryText(options, Summary, true));

            // A summary, then two hands: each hand ends at its summary line and the next starts after it.
            string hand = File.ReadAllText(Path.Combine(Hands(), "FullTilt.txt"));
            var games = Assert.Single(manager.ParseHandHistoryText(options, Summary + hand + "\n" + hand.Replace("#13579246801", "#13579246802"), true)).Value.Games;
            Assert.Equal(new[] { "13579246801", "13579246802" }, games.Cast<Game>().Select(g => g.Name));
        }

        [Fact]
        public void A_second_merge_file_of_the_same_length_gives_its_own_hand()
        {
            var options = ParserOptions();
            var manager = new PokerSiteManager(options);
            string first = File.ReadAllText(Path.Combine(Hands(), "Merge.xml"));
            string second = first.Replace("55667788-17", "55667788-18");
            Assert.Equal("017", ((Game)Assert.Single(manager.ParseHandHistoryText(options, first, true)["55667788"].Games)).Name);
            Assert.Equal("018", ((Game)Assert.Single(manager.ParseHandHistoryText(options, second, true)["55667788"].Games)).Name);
        }

        [Fact]
        public void A_file_of_the_same_length_as_the_last_one_parses_into_its_own_game()
        {
            var options = ParserOptions();
            var manager = new PokerSiteManager(options);
            string text = File.ReadAllText(Path.Combine(Hands(), "IPoker.xml"));
            string next = text.Replace("1234567890", "1234567891");
            Assert.Equal(text.Length, next.Length);
            Assert.Equal("1234567890", ((Game)Assert.Single(manager.ParseHandHistoryText("55667788", options, string.Empty, text, true))).Name);
            Assert.Equal("1234567891", ((Game)Assert.Single(manager.ParseHandHistoryText("55667788", options, string.Empty, next, true))).Name);
        }

        [Fact]
        public void An_ultimatebet_hand_right_after_a_walk_to_the_hero_parses()
        {
            // Hero is the big blind and everyone folds to him; the next hand follows on the next line.
            const string Walk =
@"UltimateBet Game #33333333-16: Tournament #55667788 $10+$1 - Hold'em No Limit - Blinds 100/200 - 2009/05/04 21:25:03
Alice is in seat 1 with 3,100. Hero is in seat 2 with 1,900. Bob is in seat 3 with 5,000.
The button is in seat 3.
Alice posts the small blind of 100. Hero posts the big blind of 200.
Hero is dealt [Kc 7s].
Bob folds. Alice folds.
Hero wins 300.
";
            var options = ParserOptions();
            var manager = new PokerSiteManager(options);
            string hand = File.ReadAllText(Path.Combine(Hands(), "UltimateBet.txt"));
            var games = Assert.Single(manager.ParseHandHistoryText(options, Walk + hand, false)).Value.Games;
            Assert.Equal(new[] { "33333333-16", "33333333-17" }, games.Cast<Game>().Select(g => g.Name));
        }

        [Fact]
        public void Antes_are_kept_per_player_and_the_largest_is_the_games()
        {
            var options = ParserOptions();
            var game = (Game)Assert.Single(new PokerSiteManager(options).ParseHandHistoryText(options, File.ReadAllText(Path.Combine(Hands(), "Winamax.txt")), true)["55667788"].Games);
            Assert.Equal(25, game.Ante);
            Assert.All(game.Players.Cast<Player>(), p => Assert.Equal(25, p.Ante));
            Assert.Equal(1975, game.Hero.Action.Amount);
        }
    }
}
