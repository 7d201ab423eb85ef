using System;
using System.IO;
using System.Linq;
using IxreTro;
using Xunit;

namespace Tests.IxreTro
{
    public class ImportTests
    {
        internal static string Data(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "005_IxreTro", "data", name);

        [Fact]
        public void Hands_imports_a_file_and_counts_the_malformed_hand()
        {
            Hands hands = new Hands(Data("stars.txt"), false);
            Assert.Equal(3, hands.HandCount);
            Assert.Equal(1, hands.HandsThatWereIncomplete);
            Assert.Equal(new[] { "Anna", "Bert", "Carl" }, hands.PlayerNames.ToArray());
            Assert.Equal(new[] { "Alpha II" }, hands.TableNames.ToArray());
            Assert.Single(hands.GameTypes);

            Hand first = hands[0];
            Assert.Equal("100000001", first.GameNumber);
            Assert.Equal((int)global::IxreTro.Parsers.SitesType.PokerStars, first.SiteID);
            Assert.Equal(new DateTime(2013, 3, 5, 21, 7, 33), first.StartDate);
            Assert.Equal(0.10m, first.BigBlindAmount);
            PlayerHand anna = first.Players[0];
            Assert.Equal("AhKd", anna.DealtCards.ToString().Replace(" ", ""));
            Assert.True(anna.IsHero);
            Assert.Equal(0.35m, anna.NetAmountWon);
            Assert.Equal(-0.30m, first.Players[2].NetAmountWon);
            Assert.Equal("2c7d9h", first.FlopCards.ToString());
            Assert.Contains("<DetailLine PlayerName=\"Anna\" Action=\"Raises\" Amount=\"0.30\" />", first.StandardizedHandString);

            Hand second = hands[1];
            Assert.True(second.RiverHappened);
            Assert.Equal("4s", second.RiverCard.ToString());
            Assert.Equal("QdTc", second.Players[2].DealtCards.ToString().Replace(" ", ""));
            Assert.Equal(0.20m, second.Players[2].NetAmountWon);
        }

        // A file that can no longer be read is not reported as split, so the caller does not skip parsing it.
        [Fact]
        public void A_split_that_fails_to_read_its_file_is_not_reported_as_done()
        {
            string path = Path.Combine(Path.GetTempPath(), "ixretro_" + Guid.NewGuid().ToString("N") + ".txt");
            Assert.False(new Hands().SplitLargeFile(path));
        }

        [Fact]
        public void Split_markers_cut_a_file_into_hands()
        {
            string text = File.ReadAllText(Data("stars.txt"));
            string split = SiteParsers.GetHandSplitText(text, "stars.txt");
            string[] markers = split.Split(new[] { "||" }, StringSplitOptions.None);
            Assert.Contains("PokerStars Hand #", markers);
            Assert.Contains("PokerStars Game #", markers);
            string[] pieces = text.Split(markers, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(4, pieces.Length);
            Assert.StartsWith("<?xml", SiteParsers.ParseHand("PokerStars Hand #" + pieces[0], "stars.txt"));
            Assert.Equal("SKIP_HAND", SiteParsers.ParseHand("PokerStars Hand #" + pieces[2], "stars.txt"));
        }
    }
}
