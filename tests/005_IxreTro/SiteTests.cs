using System.IO;
using System.Linq;
using IxreTro;
using Xunit;

namespace Tests.IxreTro
{
    public class SiteTests
    {
        static Hand Parse(string file) => new Hand(File.ReadAllText(ImportTests.Data(Path.Combine("sites", file))), file);

        // Every file holds the same hand in its site's words: Anna (button, Ah Kd) raises to 0.30,
        // Bert folds his small blind, Carl calls from the big blind, checks the 2c 7d 9h flop and
        // folds to Anna's 0.40 bet, which comes back to her.
        [Theory]
        [InlineData("stars.txt", 2)]
        [InlineData("fulltilt.txt", 1)]
        [InlineData("party.txt", 0)]
        [InlineData("absolute.txt", 5)]
        [InlineData("ultimatebet.txt", 8)]
        [InlineData("cake.txt", 17)]
        [InlineData("pkr.txt", 20)]
        [InlineData("everleaf.txt", 21)]
        [InlineData("winamax.txt", 22)]
        [InlineData("bodog.txt", 7)]
        [InlineData("betfair.txt", 14)]
        [InlineData("ongame.txt", 9)]
        [InlineData("wpn.txt", 24)]
        [InlineData("merge.txt", 19)]
        [InlineData("generic.txt", 18)]
        [InlineData("prima.txt", 3)]
        [InlineData("pacific.txt", 12)]
        [InlineData("ipoker.xml", 4)]
        [InlineData("barriere.txt", 23)]
        [InlineData("merge.xml", 19)]
        [InlineData("everest.xml", 10)]
        [InlineData("boss.txt", 18)]
        [InlineData("crypto.txt", 6)]
        [InlineData("entraction.txt", 16)]
        [InlineData("dracula.txt", 15)]
        public void ParseHand_reads_players_amounts_and_cards(string file, int siteID)
        {
            Hand hand = Parse(file);
            Assert.True(hand.IsHandSuccessfullyImported, hand.StandardizedHandString);
            Assert.Equal(siteID, hand.SiteID);
            Assert.Equal(0.10m, hand.BigBlindAmount);
            Assert.Equal(new[] { "Anna", "Bert", "Carl" }, hand.Players.Player.Select(p => p.PlayerName.Substring(0, 1) + p.PlayerName.Substring(1).ToLower()).ToArray());
            Assert.Equal(new[] { 10m, 10m, 10m }, hand.Players.Player.Select(p => p.StackSize).ToArray());
            PlayerHand anna = hand.Players[0];
            Assert.Equal("AhKd", anna.DealtCards.ToString().Replace(" ", ""));
            Assert.Equal(0.35m, anna.NetAmountWon);
            Assert.Equal(-0.05m, hand.Players[1].NetAmountWon);
            Assert.Equal(-0.30m, hand.Players[2].NetAmountWon);
            Assert.Equal("2c7d9h", hand.FlopCards.ToString());
            Assert.Equal("RB", anna.PreflopAction + anna.FlopAction);
        }

        // SiteParsers.ParseHand takes the older Full Tilt parser, which builds the detail lines as raw XML text.
        [Fact]
        public void A_FullTilt_name_with_XML_characters_is_written_as_the_same_name()
        {
            string text = File.ReadAllText(ImportTests.Data(Path.Combine("sites", "fulltilt.txt"))).Replace("Anna", "A&n<n\"a");
            var xml = new System.Xml.XmlDocument();
            xml.LoadXml(SiteParsers.ParseHand(text, "fulltilt.txt"));
            Assert.Equal(6, xml.SelectNodes("//DetailLine[@PlayerName='A&n<n\"a']").Count);
        }

        // A sit-and-go hand of a Prima database: "A&nna" goes all in and loses to Bert, so she is out second.
        [Fact]
        public void A_Prima_tourney_place_goes_to_the_player_named_on_the_seat()
        {
            Hand hand = Parse("prima_tourney.txt");
            Assert.True(hand.IsTourney);
            Assert.Equal(new[] { 2, 1 }, hand.Players.Player.Select(p => p.StatedTourneyFinishPosition).ToArray());
            Assert.Equal("A&nna", hand.Players[0].PlayerName);
        }

        // A Double Up sit-and-go of four (6000 chips): Carl busts third, so Anna and Bert both win; the
        // version-2 parse gives the same places as the XML parse.
        [Fact]
        public void A_Prima_double_or_nothing_gives_its_survivors_first_place_in_both_parses()
        {
            string text = File.ReadAllText(ImportTests.Data(Path.Combine("sites", "prima_double_up.txt")));
            Hand hand = new Hand(text, "prima_double_up.txt");
            Assert.Equal(new[] { 1, 1, 3 }, hand.Players.Player.Select(p => p.StatedTourneyFinishPosition).ToArray());
            Assert.Equal("Parser_Version_2", PrimaImporter.ProcessHandVersion2(text, "prima_double_up.txt", out var lines, out _));
            Assert.Equal(new[] { "Anna 1", "Bert 1", "Carl 3" }, lines.Where(l => l.Action == "TourneyFinished").Select(l => l.PlayerName + " " + l.Amount).OrderBy(s => s).ToArray());
        }

        // The text form is cut from its file at "GAME #" and read like the XML form, with the table size.
        [Theory]
        [InlineData("ipoker.txt")]
        [InlineData("ipoker.xml")]
        public void Hands_imports_both_forms_of_an_iPoker_hand(string file)
        {
            Hands hands = new Hands(ImportTests.Data(Path.Combine("sites", file)), false);
            Assert.Equal(1, hands.HandCount);
            Assert.Equal(0, hands.HandsThatWereIncomplete + hands.HandsThatCouldNotBeParsed);
            Hand hand = hands[0];
            Assert.Equal(4, hand.SiteID);
            Assert.Equal(3, hand.TableSize);
            Assert.Equal(1, hand.Players[0].SeatNumber);
            Assert.Equal(new[] { 0.35m, -0.05m, -0.30m }, hand.Players.Player.Select(p => p.NetAmountWon).ToArray());
            Assert.Equal("2c7d9h", hand.FlopCards.ToString());
            Assert.Equal("CX", hand.Players[2].PreflopAction.Substring(0, 1) + hand.Players[2].FlopAction.Substring(0, 1));
        }

        // Carl posts the big blind and calls the rest of his 500 all-in; he loses and is out third.
        [Fact]
        public void A_player_who_busts_by_calling_all_in_gets_his_tourney_place()
        {
            Hand hand = Parse("generic_tourney.txt");
            Assert.True(hand.IsHandSuccessfullyImported, hand.StandardizedHandString);
            Assert.True(hand.IsTourney);
            Assert.Equal(3, hand.Players.Player.Single(p => p.PlayerName == "Carl").StatedTourneyFinishPosition);
        }

        // The start line as WPN writes it, with the Eastern time in brackets after the local one.
        [Fact]
        public void A_wpn_start_line_with_a_bracketed_second_time_is_read()
        {
            string text = File.ReadAllText(ImportTests.Data(Path.Combine("sites", "wpn.txt")))
                .Replace("Game started at: 2010/3/5 21:7:33", "Game started at: 2010/3/5 20:7:33 CT [2010/3/5 21:7:33 ET]");
            Hand hand = new Hand(text, "wpn.txt");
            Assert.True(hand.IsHandSuccessfullyImported, hand.StandardizedHandString);
            Assert.Equal(new System.DateTime(2010, 3, 5, 21, 7, 33), hand.StartDate);
            Assert.Equal(0.35m, hand.Players[0].NetAmountWon);
        }

        [Fact]
        public void A_tourney_summary_gives_the_places_and_prizes_of_its_tourney()
        {
            Hands hands = new Hands(ImportTests.Data(Path.Combine("sites", "fulltilt_summary.txt")), false);
            Hand summary = hands[0];
            Assert.True(summary.IsTourneySummary);
            Assert.Equal(new System.DateTime(2010, 3, 5, 21, 40, 0), summary.TourneySummaryEndTime);
            Tourney tourney = hands.TourneyList.TourneyList["10123456789"];
            Assert.Equal(500, tourney.Buyin);
            Assert.Equal(new[] { 1, 2, 3 }, new[] { "Anna", "Carl", "Bert" }.Select(p => tourney.TourneyPlayers[p].StatedFinishPosition).ToArray());
            Assert.Equal(1050, tourney.TourneyPlayers["Anna"].StatedWinnings);
        }
    }
}
