using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using HandExport;
using PokerHandHistory;
using Xunit;
using StepInfo = Poker.Analysis.StepInfo;

namespace Tests.CalleDor5
{
    // The report store's tags are hidden strings: the documents here use their placeholders ("str" + id).
    [Collection("CalleDor5")]
    public class StoreTests
    {
        internal static void UseStore(string xml)
        {
            ReportStore.FilePath = Path.Combine(Priv.TempDir(), "report.xml");
            File.WriteAllText(ReportStore.FilePath, xml);
            ReportStore.Reload();
        }

        static string V(int id, object value) => $"<str{id} str451556=\"{value}\"/>";

        internal static string Filter(string name, double deviation, string handIds) =>
            "<f>" + V(451154, name) + V(451192, 12.5) + V(451232, deviation) + V(451264, -1) + V(451302, 40) + V(451346, "key-" + name)
            + V(451378, 10) + V(451422, 20) + V(451462, "desc " + name) + V(451500, handIds) + "</f>";

        internal static string Rounds(params string[] round0) =>
            "<str451092><str451124 str451556=\"0\">" + string.Concat(round0) + "</str451124><str451124 str451556=\"1\"/><str451124 str451556=\"2\"/><str451124 str451556=\"3\"/></str451092>";

        [Fact]
        public void Step5_info_is_read_per_street_by_position_and_rounded()
        {
            UseStore("<report><str449530><str449552 str449566='True' str449584='False' str449612='2020-01-02' str449628='2020-02-03' str449640='NL'>"
                + "<str4496602><b r='1.234'>12.345</b><r r='2'>1</r><c r='3'>2</c><f r='4'>3</f><k r='5.555'>4</k></str4496602></str449552></str449530></report>");
            bool ante = false, tourney = true; DateTime d1 = default, d2 = default; string game = null;
            StepInfo info = StepInfo.LoadStep5Info(2, false, null, ref ante, ref d1, ref d2, ref game, ref tourney, false);
            Assert.Equal(12.34, info.BetAmount); // banker's rounding
            Assert.Equal(1.23, info.BetRate);
            Assert.Equal(5.56, info.CheckRate);
            Assert.Equal(4, info.CheckAmount);
            Assert.True(ante); Assert.False(tourney);
            Assert.Equal(new DateTime(2020, 2, 3), d2);
            Assert.Equal("NL", game);
            // a street that is not stored gives null
            Assert.Null(StepInfo.LoadStep5Info(3, false, null, ref ante, ref d1, ref d2, ref game, ref tourney, false));

            // a saved bet element holds the earlier rate first and the current one last
            UseStore("<report><str449530><str449552 str449566='True' str449584='False' str449612='2020-01-02' str449628='2020-02-03' str449640='NL'>"
                + "<str4496602><b str450010='9.5' str450030='1.234'>12.345</b><r r='2'>1</r><c r='3'>2</c><f r='4'>3</f><k r='5.555'>4</k></str4496602></str449552></str449530></report>");
            Assert.Equal(1.23, StepInfo.LoadStep5Info(2, false, null, ref ante, ref d1, ref d2, ref game, ref tourney, false).BetRate);
        }

        [Fact]
        public void Step5_results_are_saved_per_street_with_advices_and_hands()
        {
            UseStore("<report><str449814><str449836 str449850='' str449862='' str449880='' str449908='' str449924='' str449936=''>"
                + "<str4499561/><str4499562/><str4499563/><str4499564/></str449836></str449814></report>");
            var infos = new List<StepInfo> { new StepInfo { BetAmount = 7.5, BetRate = 0.25, Number = 3 }, null, null, null };
            var advices = new List<List<string>> { new List<string> { "fold less" }, new List<string>(), new List<string>(), new List<string>() };
            var hands = new List<PokerHand> { new PokerHand { NetAmountWon = "250", cardScale = 0.5f } };
            StepInfo.SaveResults(infos, hands, advices, false, null, true, new DateTime(2020, 1, 1), new DateTime(2020, 2, 1), "NL", false);

            var doc = new XmlDocument(); doc.Load(ReportStore.FilePath);
            var street1 = (XmlElement)doc.GetElementsByTagName("str4499561")[0];
            Assert.Equal("3", street1.GetAttribute("str449970"));
            var bet = (XmlElement)street1.GetElementsByTagName("str449994")[0];
            Assert.Equal("7.5", bet.InnerText);
            Assert.Equal(double.NaN.ToString(), bet.GetAttribute("str450010")); // no earlier record
            Assert.Equal("0.25", bet.GetAttribute("str450030"));
            Assert.Equal("fold less", doc.GetElementsByTagName("str450202")[0].InnerText);
            Assert.Empty(((XmlElement)doc.GetElementsByTagName("str4499562")[0]).ChildNodes); // a null street stays empty
            Assert.Equal("250str4502700.5", doc.GetElementsByTagName("str450258")[0].InnerText);
            Assert.Equal("True", ((XmlElement)doc.GetElementsByTagName("str449836")[0]).GetAttribute("str449862"));
        }

        [Fact]
        public void Latest_record_hands_are_split_into_amount_and_scale()
        {
            UseStore("<report><str449504 str449518='2020-01-01'><str449432><h>1,1</h></str449432></str449504>"
                + "<str449504 str449518='2021-05-01'><str449432><h>-300,0.75</h><h>40,2</h></str449432></str449504></report>");
            List<PokerHand> hands = StepInfo.LoadHands();
            Assert.Equal(2, hands.Count);
            Assert.Equal("-300", hands[0].NetAmountWon);
            Assert.Equal(0.75f, hands[0].cardScale);
        }

        [Fact]
        public void Stored_filters_with_a_negative_deviation_become_leaks()
        {
            UseStore("<report><str451578><str451606>" + Rounds(Filter("a", -2.5, "1,2,3"), Filter("b", 1, "4"), Filter("c", -0.5, "")) + "</str451606></str451578></report>");
            List<LeakRecord> leaks = FilterExporter.BuildLeaks(true, null);
            Assert.Equal(2, leaks.Count);
            Assert.Equal("key-a", leaks[0].GetStatKey());
            Assert.Equal(3, leaks[0].HandCount);
            Assert.Equal(1, leaks[1].HandCount); // an empty id list still splits into one entry
            Assert.Equal(-1, leaks[0].PreviousDeviation);
            Assert.Equal(8, leaks[0].SourceType);
            // the opponents' report is missing: no leaks
            Assert.Empty(FilterExporter.BuildLeaks(false, null));
        }

        [Fact]
        public void Exported_filters_are_written_with_their_hands_under_the_hero_report()
        {
            UseStore("<report><str451578/></report>");
            var hand = new PokerHand { PokerHand_ID = "77" };
            var filters = new List<List<FilterData>> {
                new List<FilterData> { new FilterData { Name = "steal", Value = 31, Deviation = -4, StatKey = "k", Description = "d", Hands = new List<PokerHand> { hand, hand } } },
                new List<FilterData>(), new List<FilterData>(), new List<FilterData>() };
            FilterExporter.ExportFilters(filters, true, false, null, false, DateTime.Today, DateTime.Today, "NL", true);

            var doc = new XmlDocument(); doc.Load(ReportStore.FilePath);
            var root = (XmlElement)doc.GetElementsByTagName("str451592")[0];
            Assert.NotEmpty(root.GetAttribute("str450288")); // the export time
            Assert.Equal(4, doc.GetElementsByTagName("str450602").Count); // one group per round
            var filter = (XmlElement)doc.GetElementsByTagName("str450632")[0];
            Assert.Equal("steal", ((XmlElement)filter.GetElementsByTagName("str450648")[0]).GetAttribute("str451556"));
            Assert.Equal("2", ((XmlElement)filter.GetElementsByTagName("str450726")[0]).GetAttribute("str451556"));
            Assert.Equal("77str45103677str451036", ((XmlElement)filter.GetElementsByTagName("str451048")[0]).GetAttribute("str451556"));
        }
    }
}
