using System.Collections.Generic;
using System.IO;
using System.Linq;
using IxreTro;
using Xunit;

namespace Tests.IxreTro
{
    public class BossAndCassavaTests
    {
        static string Text(string file) => File.ReadAllText(ImportTests.Data(Path.Combine("sites", file)));

        // The hand of SiteTests in the Boss XML form: Anna (button, dealt last) raises, Carl calls,
        // folds to her flop bet, which comes back to her.
        [Fact]
        public void ParseHand_reads_a_boss_history_into_the_hand_details_xml()
        {
            string xml = SiteParsers.ParseHand(Text("boss.xml"), "boss.xml");
            Hand hand = new Hand(xml, "");
            Assert.True(hand.IsHandSuccessfullyImported, xml);
            Assert.Equal(18, hand.SiteID);
            Assert.Equal("3100000001", hand.GameNumber);
            Assert.Equal(new System.DateTime(2010, 3, 5, 21, 7, 33), hand.StartDate);
            Assert.Equal(1, hand.ButtonSeat);
            Assert.Equal("AhKd", hand.Players[0].DealtCards.ToString().Replace(" ", ""));
            Assert.Equal(new[] { 0.35m, -0.05m, -0.30m }, hand.Players.Player.Select(p => p.NetAmountWon).ToArray());
            Assert.Equal("2c7d9h", hand.FlopCards.ToString());
        }

        // A tourney hand in a whole file (xml head, ROOT): an empty seat is left out, the all-in
        // is a raise, both hands are shown at the showdown.
        [Fact]
        public void ParseHand_version_2_gives_the_lines_of_a_boss_tourney_showdown()
        {
            List<HandLine> lines;
            List<global::IxreTro.Parsers.ParserError> errors;
            HandDetailSection section;
            string result = SiteParsers.ParseHand(Text("boss_tourney.xml"), "boss_tourney.xml", new List<string>(), false, out lines, out errors, out section, false);
            Assert.Equal("Parser_Version_2", result);
            Assert.True(section.IsTourney);
            Assert.Equal("555123", section.TourneyNumber);
            Assert.Equal(3, section.ButtonSeat);
            Assert.Equal(3, lines.Count(l => l.Action == "Seat"));
            Assert.Contains(lines, l => l.PlayerName == "Carl" && l.Action == "Raises" && l.Amount == 500);
            Assert.Contains(lines, l => l.PlayerName == "Bert" && l.Action == "Shows" && l.Cards == "AhKd");
            Assert.Contains(lines, l => l.PlayerName == "Carl" && l.Action == "Wins" && l.Amount == 1010);
            Assert.Equal("3s4h", string.Concat(lines.Where(l => l.Action == "DealingTurn" || l.Action == "DealingRiver").Select(l => l.Cards)));
            Assert.DoesNotContain(lines, l => l.Action == "Returned");
        }

        [Fact]
        public void A_cassava_summary_gives_the_places_and_prizes_of_its_tourney()
        {
            Hands hands = new Hands(ImportTests.Data(Path.Combine("sites", "cassava_summary.txt")), false);
            Assert.True(hands[0].IsTourneySummary);
            Assert.Equal(new System.DateTime(2010, 3, 5, 21, 40, 0), hands[0].TourneySummaryEndTime);
            Tourney tourney = hands.TourneyList.TourneyList["12077001234"];
            Assert.Equal(500, tourney.Buyin);
            Assert.Equal(new[] { 1, 2, 3 }, new[] { "Anna", "Carl", "Bert" }.Select(p => tourney.TourneyPlayers[p].StatedFinishPosition).ToArray());
            Assert.Equal(new[] { 1050, 450, 0 }, new[] { "Anna", "Carl", "Bert" }.Select(p => tourney.TourneyPlayers[p].StatedWinnings).ToArray());
        }
    }
}
