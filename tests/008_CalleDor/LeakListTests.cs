using System.Collections.Generic;
using System.Linq;
using CalleDor._5.Step_1.Simple;
using Xunit;

namespace Tests.CalleDor5
{
    // Page 9 (behind the registration gate, called directly): the leaks of every scanner, worst first, per category.
    [Collection("CalleDor5")]
    public class LeakListTests
    {
        [Fact]
        public void Leaks_of_all_scanners_are_grouped_worst_first()
        {
            new global::CalleDor._.Mainf(); // the list rescales its fonts through the main control
            StoreTests.UseStore("<report><str451578><str451606>" + StoreTests.Rounds(StoreTests.Filter("a", -2, "1")) + "</str451606></str451578></report>");
            NetworkLeakScanner.Results.Clear();
            NetworkLeakScanner.ShowAlerts(new NetworkLeakScanner(3, -20, 0) { HandCount = 5 }, new List<object[]> { new object[] { -20.0, "alert" } }, true, null);
            MemoryLeakScanner.Results.Clear();
            MemoryLeakScanner.SetData(new MemoryLeakScanner(2, 0, 0, 0, 0, null) { BB100 = 4 }, false, null); // a winning report is no leak
            MemoryLeakScanner.SetData(new MemoryLeakScanner(1, 0, 0, 0, 0, null) { BB100 = -3 }, false, null);

            AnalysisPanel page = new AnalysisPanel();
            Assert.True(page.LoadData());
            var groups = Priv.Get<List<UCStep1SimpleLeaksGroup>>(page.LeakView, "groups");
            Assert.Equal(new[] { LeakRecord.LeakCategory.General, LeakRecord.LeakCategory.Filters }, groups.Select(g => g.Category).ToArray());
            Assert.Equal(new[] { "1. alert (-20)", "2. str2574401str257530 (-3)" }, groups[0].LeakLabels.Select(l => l.Text).ToArray());
            Assert.Equal("3. desc a (-2)", groups[1].LeakLabels[0].Text);
        }
    }
}
