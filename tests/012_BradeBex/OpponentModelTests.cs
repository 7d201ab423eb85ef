using System.Globalization;
using System.IO;
using System.Threading;
using SitNGoWizard.General.Interfaces;
using SitNGoWizard.OpponentModel;
using Xunit;

namespace Tests.BradeBex
{
    public class OpponentModelTests
    {
        // Button pushes 1500 at blinds 50/100; the range asked for is the small blind's (index 1) call of it.
        static IGame PushedGame(int smallBlindStack)
        {
            var game = new EOMGame(1, 50, 100, 0, 1);
            game.Players.Add(new EOMPlayer(game, "Button", 1500, 0, 1500, ""));
            game.Players.Add(new EOMPlayer(game, "SmallBlind", smallBlindStack, 50, 1500, ""));
            game.Players.Add(new EOMPlayer(game, "BigBlind", 2000, 100, 0, ""));
            return game;
        }

        [Fact]
        public void Standard_models_are_listed_tight_to_loose()
        {
            var manager = OpponentModelManager.Instance;
            Assert.Equal(new[] { "Very Tight", "Tight", "Average", "Loose", "Very Loose" }, manager.StandardOpponentModelNames);
            foreach (string name in manager.StandardOpponentModelNames)
                Assert.True(((RuleBasedOpponentModel)manager.OpponentModels[name]).IsValid);
            Assert.Equal("Average", manager.DefaultOpponentModel.Name);
            Assert.Equal("Very Tight", manager.DefaultHeroOpponentModel.Name);
        }

        [Fact]
        public void Calling_range_of_a_pushed_player_grows_with_looseness()
        {
            var models = OpponentModelManager.Instance.OpponentModels;
            var game = PushedGame(2000);
            double tight = models["Very Tight"].EstimateIncludeHandRange(game, 1);
            double average = models["Average"].EstimateIncludeHandRange(game, 1);
            double loose = models["Very Loose"].EstimateIncludeHandRange(game, 1);
            Assert.InRange(average, 0.01, 0.99);
            Assert.True(tight < average && average < loose);
            // Looseness 0.2 scales a value at or below one half linearly (2 * 0.2 * value).
            Assert.Equal(0.4 * average, tight, 2);
            Assert.Equal(0.1, new FixedOpponentModel().EstimateIncludeHandRange(game, 1));
        }

        [Fact]
        public void A_looser_model_never_narrows_a_range_of_the_model_it_comes_from()
        {
            var models = OpponentModelManager.Instance.OpponentModels;
            var average = ((RuleBasedOpponentModel)models["Average"]).HandRanges;
            var loose = ((RuleBasedOpponentModel)models["Loose"]).HandRanges;
            Assert.All(average.Keys, key => Assert.True(loose[key] >= average[key]));
        }

        [Fact]
        public void Model_file_with_dot_decimals_loads_alike_under_a_comma_culture()
        {
            var average = (RuleBasedOpponentModel)OpponentModelManager.Instance.OpponentModels["Average"];
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                var doc = global::SitNGoWizard.General.XmlUtil.CreateXmlDocument();
                average.Save(doc);
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                var loaded = new RuleBasedOpponentModel("Loaded", new StringReader(doc.OuterXml));
                Assert.Equal(average.EstimateIncludeHandRange(PushedGame(2000), 1), loaded.EstimateIncludeHandRange(PushedGame(2000), 1), 3);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Custom_model_is_saved_and_loaded_with_its_survey_state()
        {
            var manager = OpponentModelManager.Instance;
            var average = (RuleBasedOpponentModel)manager.OpponentModels["Average"];
            var model = new CustomOpponentModel("MyModel.xml", average) { SendResultsToWizard = false };
            int[] keys = model.HandRangeKeys;
            model.Save();
            string path = Path.Combine(manager.CustomOpponentModelFolder, "MyModel.xml");
            try
            {
                var loaded = new CustomOpponentModel("MyModel");
                loaded.Load(path);
                Assert.True(loaded.IsValid);
                Assert.False(loaded.SendResultsToWizard);
                Assert.Equal(keys, loaded.HandRangeKeys);
                var game = PushedGame(2000);
                Assert.Equal(average.EstimateIncludeHandRange(game, 1), loaded.EstimateIncludeHandRange(game, 1), 2);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Empirical_model_with_an_empty_database_falls_back_to_the_default()
        {
            var game = PushedGame(1800);
            double expected = OpponentModelManager.Instance.DefaultOpponentModel.EstimateIncludeHandRange(game, 1);
            Assert.Equal(expected, EmpiricalOpponentModel.Instance.EstimateIncludeHandRange(game, 1));
            Assert.True(File.Exists(Path.Combine(global::SitNGoWizard.General.FileUtil.OpponentModelingFolder, "OpponentModel.db")));
        }

        [Fact]
        public void Empirical_model_on_a_full_table_where_all_have_bet_falls_back_to_the_default()
        {
            // Nine players who all put in chips: none can be dropped to fit the empirical model's table size.
            var game = new EOMGame(1, 50, 100, 0, 8);
            for (int i = 0; i < 9; i++)
                game.Players.Add(new EOMPlayer(game, "Player" + i, 2000, i == 1 ? 50 : i == 2 ? 100 : 0, 100, ""));
            double expected = OpponentModelManager.Instance.DefaultOpponentModel.EstimateIncludeHandRange(game, 7);
            Assert.Equal(expected, EmpiricalOpponentModel.Instance.EstimateIncludeHandRange(game, 7));
        }
    }
}
