using System.IO;
using SitNGoWizard;
using SitNGoWizard.General;
using SitNGoWizard.Localization;
using SitNGoWizard.Poker;
using Xunit;

namespace Tests.SitNGoWizard
{
    using Options = global::SitNGoWizard.Options; // 009 has a namespace of that name

    [Collection("011 MainForm")]
    public class GameAnalysisTests
    {
        // What the program's PokerSiteManager answers for a 3-player 50/30/20 sit-and-go.
        class Sites : IPokerSiteManager
        {
            public override TournamentStructure GetTournamentStructure(string siteID, string structureID) => null;
            public override TournamentStructure GetDefaultTournamentStructure(string siteID, Options options)
                => new TournamentStructure { Payouts = new double[] { 50, 30, 20 } };
        }

        static Options AppOptions() => new Options
        {
            ["opponentOpenRangeMin"] = "0", ["opponentOpenRangeMax"] = "1",
            ["opponentCall1RangeMin"] = "0", ["opponentCall1RangeMax"] = "1",
            ["showAnalysisDetails"] = false, ["opponentModelName"] = "Average",
            ["showStacksAfterAction"] = false, ["graphicGameView"] = false,
            ["caseInsensitiveParser"] = false,
        };

        internal const string PokerStarsHand =
@"PokerStars Game #27853607745: Tournament #164325788, $10+$1 Hold'em No Limit - Level II (100/200) - 2009/05/04 21:26:03 ET
Table '164325788 1' 9-max Seat #1 is the button
Seat 1: Alice (3000 in chips)
Seat 2: Hero (2000 in chips)
Seat 3: Bob (5000 in chips)
Hero: posts small blind 100
Bob: posts big blind 200
*** HOLE CARDS ***
Dealt to Hero [Ah 9d]
Alice: folds
Hero: raises 1800 to 2000 and is all-in
Bob: folds
Uncalled bet (1800) returned to Hero
Hero collected 400 from pot
*** SUMMARY ***
Total pot 400 | Rake 0
Seat 1: Alice (button) folded before Flop (didn't bet)
Seat 2: Hero (small blind) collected (400)
Seat 3: Bob (big blind) folded before Flop
";

        [Fact]
        public void A_pokerstars_hand_parses_into_the_game_it_describes()
        {
            var options = AppOptions();
            var tournaments = new PokerSiteManager(options).ParseHandHistoryText(options, PokerStarsHand, true);
            var tournament = tournaments["164325788"];
            Assert.Equal("PokerStars", tournament.SiteID);
            var game = (Game)Assert.Single(tournament.Games);
            Assert.Equal("27853607745", game.Name);
            Assert.Equal(new[] { "Alice", "Hero", "Bob" }, new[] { ((Player)game.Players[0]).ID, ((Player)game.Players[1]).ID, ((Player)game.Players[2]).ID });
            Assert.Equal(new[] { 3000, 2000, 5000 }, new[] { ((Player)game.Players[0]).Stack, ((Player)game.Players[1]).Stack, ((Player)game.Players[2]).Stack });
            Assert.Equal(100, game.SmallBlind);
            Assert.Equal(200, game.BigBlind);
            Assert.Equal("Hero", game.Hero.ID);
            Assert.Equal("Alice", game.Button.ID);
            Assert.Equal(new[] { "Ah", "9d" }, game.HeroHoleCards);
            Assert.Equal(Action.ActionType.Fold, ((Player)game.Players[0]).Action.Type);
            Assert.Equal(Action.ActionType.Push, game.Hero.Action.Type);
            Assert.Equal("10", game.BuyIn);
            Assert.Equal("1", game.Rake);

            // The parsed hand analyses like the same hand built by hand (50/30/20 from the site's structure).
            var byHand = HeroFacingPush();
            Assert.Equal(byHand.EquityFold, game.EquityFold, 9);
            Assert.Equal(byHand.EquityPush, game.EquityPush, 9);
        }

        // Button folds; hero in the small blind (2000 at 100/200) decides against the big blind (5000).
        static Game HeroFacingPush(int heroStack = 2000)
        {
            LocalizationManager.Instance.RegisterAssembly(typeof(Game).Assembly);
            LocalizationManager.Instance.RegisterLocalizableItem(Messages.Instance);
            var game = new Game(new Sites(), AppOptions()) { Name = "T1", SmallBlind = 100, BigBlind = 200 };
            game.AddPlayer("Alice", 1, 3000);
            game.AddPlayer("Hero", 2, heroStack);
            game.AddPlayer("Bob", 3, 5000);
            game.HeroPlayerID = "Hero";
            game.ButtonPlayerID = "Alice";
            game.SmallBlindPlayerID = "Hero";
            game.BigBlindPlayerID = "Bob";
            game.SetAction("Alice", Action.ActionType.Fold);
            game.HeroHoleCards = new[] { "Ah", "9d" };
            return game;
        }

        // Malmuth-Harville by hand: the chance of each finishing place, weighted by 50/30/20.
        static double HandIcm(int[] stacks, int hero)
        {
            double[] pay = { 0.5, 0.3, 0.2 };
            double Place(int[] st, int h, int place)
            {
                double total = 0; foreach (int x in st) total += x;
                if (0 == place) return st[h] / total;
                double p = 0;
                for (int c = 0; c < st.Length; c++)
                {
                    if (c == h || 0 == st[c]) continue;
                    int[] rest = (int[])st.Clone(); rest[c] = 0;
                    p += st[c] / total * Place(rest, h, place - 1);
                }
                return p;
            }
            if (0 == stacks[hero]) return pay[stacks.Length - 1];
            double eq = 0;
            for (int place = 0; place < stacks.Length; place++) eq += pay[place] * Place(stacks, hero, place);
            return eq;
        }

        [Fact]
        public void Push_and_fold_equities_are_the_icm_values_of_the_outcomes()
        {
            var game = HeroFacingPush();
            var doc = new System.Xml.XmlDocument();
            var result = game.Analyze(doc);

            // Bob's call: his range from the opponent model, the share of it left by hero's cards, and
            // hero's chance to win the showdown against it.
            var call = (PlayerActionTreeNode)game.PlayerActionTree.HeroNode.FirstNode;
            Assert.Equal("Bob", call.Player.ID);
            double called = call.HoldProbability;
            Assert.InRange(called, 0.05, 0.5);
            var ranking = HandRankingManager.Instance.CurrentHandRanking;
            double win = ranking.GetWinRate(0, "Ah9d", ranking.ToHandRank(call.HandRange.IncludeRange), ranking.ToHandRank(call.HandRange.ExcludeRange));

            double fold = HandIcm(new[] { 3000, 1900, 5100 }, 1);
            double push = (1 - called) * HandIcm(new[] { 3000, 2200, 4800 }, 1)
                + called * (win * HandIcm(new[] { 3000, 4000, 3000 }, 1) + (1 - win) * HandIcm(new[] { 3000, 0, 7000 }, 1));
            Assert.Equal(fold, game.EquityFold, 9);
            Assert.Equal(push, game.EquityPush, 9);

            Assert.Equal("Success", result.GetAttribute("status"));
            Assert.Equal(push > fold ? "Push" : "Fold", result["Summary"].GetAttribute("recommendation"));
            Assert.Equal(3, result.GetElementsByTagName("Player").Count);
        }

        [Fact]
        public void Chip_equity_model_values_outcomes_in_chips()
        {
            var game = HeroFacingPush();
            game.Analyze();
            var call = (PlayerActionTreeNode)game.PlayerActionTree.HeroNode.FirstNode;
            double called = call.HoldProbability;
            double win = ((Outcome)call.Outcomes[0]).Probability;

            game.Flags |= Game.GameFlags.ChipEquityModel | Game.GameFlags.ComputeHandRange;
            game.Analyze();
            Assert.Equal(1900, game.EquityFold, 6);
            Assert.Equal((1 - called) * 2200 + called * win * 4000, game.EquityPush, 6);
            Assert.Equal(Game.GameFlags.None, game.Flags & Game.GameFlags.ComputeHandRange);
        }

        [Fact]
        public void Quick_analysis_leaves_out_the_future_games()
        {
            // A short stack (4 big blinds) under the gun folds first, so outcomes qualify for future games.
            var game = HeroFacingPush();
            game.Players.Insert(0, new Player(game, "Carl", 0, 800));
            foreach (Player p in game.Players) p.ClearIndex();
            game.SetAction("Carl", Action.ActionType.Fold);
            double plain = game.EquityPush;

            game.Flags |= Game.GameFlags.SimulateFutureGames;
            game.InvalidateAnalysis();
            double future = game.EquityPush;
            Assert.NotEqual(plain, future, 6);

            game.Flags |= Game.GameFlags.QuickAnalysis;
            game.InvalidateAnalysis();
            Assert.Equal(plain, game.EquityPush, 9);
            Assert.Equal(0, game.Analyze(new System.Xml.XmlDocument()).GetElementsByTagName("PlayerActionTree").Count);
        }

        [Fact]
        public void Structure_errors_fail_validation_and_analysis()
        {
            var shortHero = HeroFacingPush(heroStack: 100);
            var result = shortHero.Analyze(new System.Xml.XmlDocument());
            Assert.Equal(Game.AnalysisErrorType.HeroStackTooSmall, shortHero.AnalysisError);
            Assert.Equal("Error", result.GetAttribute("status"));
            Assert.Equal("Error: This game cannot be analyzed because the hero stack is less than the blinds.", result.GetAttribute("warning"));

            var alone = HeroFacingPush();
            alone.Players.RemoveAt(2);
            Assert.Equal(Game.AnalysisErrorType.NoActiveOpponents, alone.AnalysisError);
            Assert.False(alone.Analyze());

            var noBlinds = HeroFacingPush();
            noBlinds.BigBlind = 0;
            var e = Assert.Throws<System.ApplicationException>(() => noBlinds.Validate("hand.txt"));
            Assert.Contains("invalid blinds 100/0", e.Message);
            Assert.Single(noBlinds.ErrorMessages);
        }
    }
}
