/*
 * Sums the net amounts won over hand results whose tag falls in one of eleven tag lists, chosen by
 * boolean flags. AddRanges fills each list from cached lists that HandResult looks up per
 * HandField and localized key. CalculateCategoryTotal then walks the panels from GetTaggedPanels
 * and reads the CoverageNode in each panel's Tag. It adds matching results from that node or from
 * one of its first two children.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Reporting;
using LookupTables;

namespace OptionGrid
{
    internal partial class HandFilterControl : UserControl
    {
        /// <summary>
        /// For each key in order, appends the cached list that HandResult.GetCachedIntList returns
        /// for field and the string Localization.Strings.Get yields for that key. With no keys the
        /// target is unchanged, and entries repeated across keys stay as duplicates.
        /// </summary>
        private static void AddRanges(List<string> target, HandField field, params int[] keys)
        {
            foreach (int key in keys)
            {
                target.AddRange((IEnumerable<string>)HandResult.GetCachedIntList(field, Localization.Strings.Get(key)));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private double CalculateCategoryTotal(bool category1, bool category2, bool category3, bool category4, bool category5, bool category6, bool category7, bool category8, bool category9, bool category10, bool category11, bool useChildNode, bool firstChild)
        {
            // Lists 1 to 4 draw on the Fourth to Ninth fields and list 5 on Fourth to Sixth. Lists
            // 6 to 9 draw on First to Third and list 10 on First and Second. List 11 draws on
            // Seventh to Ninth.
            List<string> range1 = new List<string>();
            AddRanges(range1, HandField.Fourth, 171254, 171260);
            AddRanges(range1, HandField.Fifth, 171266, 171274, 171282, 171290);
            AddRanges(range1, HandField.Sixth, 171298, 171304);
            AddRanges(range1, HandField.Seventh, 171310);
            AddRanges(range1, HandField.Eighth, 171316);
            AddRanges(range1, HandField.Ninth, 171322);
            List<string> range2 = new List<string>();
            AddRanges(range2, HandField.Fourth, 171328, 171334, 171340, 171346, 171352);
            AddRanges(range2, HandField.Fifth, 171358, 171366, 171374, 171380, 171388, 171396, 171402);
            AddRanges(range2, HandField.Sixth, 171408, 171414, 171420, 171426, 171432);
            AddRanges(range2, HandField.Seventh, 171438, 171444);
            AddRanges(range2, HandField.Eighth, 171450, 171456);
            AddRanges(range2, HandField.Ninth, 171462, 171468);
            List<string> range3 = new List<string>();
            AddRanges(range3, HandField.Fourth, 171474, 171480, 171486, 171494);
            AddRanges(range3, HandField.Fifth, 171502, 171508, 171516, 171524, 171532);
            AddRanges(range3, HandField.Sixth, 171540, 171546, 171552, 171560);
            AddRanges(range3, HandField.Seventh, 171568, 171574);
            AddRanges(range3, HandField.Eighth, 171580, 171586);
            AddRanges(range3, HandField.Ninth, 171592, 171598);
            List<string> range4 = new List<string>();
            AddRanges(range4, HandField.Fourth, 171604, 171612, 171622, 171632, 171642);
            AddRanges(range4, HandField.Fifth, 171652, 171660, 171670, 171680, 171690);
            AddRanges(range4, HandField.Sixth, 171700, 171708, 171716);
            AddRanges(range4, HandField.Seventh, 171724, 171730);
            AddRanges(range4, HandField.Eighth, 171736, 171742);
            AddRanges(range4, HandField.Ninth, 171748, 171754);
            List<string> range5 = new List<string>();
            AddRanges(range5, HandField.Fourth, 171760, 171768, 171778, 171788, 171798);
            AddRanges(range5, HandField.Fifth, 171808, 171816, 171826, 171836, 171846);
            AddRanges(range5, HandField.Sixth, 171856, 171864, 171872);
            List<string> range6 = new List<string>();
            AddRanges(range6, HandField.First, 171880, 171886, 171892, 171898, 171904, 171912);
            AddRanges(range6, HandField.Second, 171920, 171928, 171936, 171942, 171950, 171958, 171964, 171974, 171984);
            AddRanges(range6, HandField.Third, 171992, 171998, 172004, 172010, 172016, 172024);
            List<string> range7 = new List<string>();
            AddRanges(range7, HandField.First, 172032, 172038, 172044);
            AddRanges(range7, HandField.Second, 172052, 172058, 172066, 172074);
            AddRanges(range7, HandField.Third, 172082, 172088, 172094);
            List<string> range8 = new List<string>();
            AddRanges(range8, HandField.First, 172102, 172108, 172114);
            AddRanges(range8, HandField.Second, 172120, 172126, 172134, 172142);
            AddRanges(range8, HandField.Third, 172148, 172154, 172160);
            List<string> range9 = new List<string>();
            AddRanges(range9, HandField.First, 172166, 172174);
            AddRanges(range9, HandField.Second, 172182, 172192, 172202);
            AddRanges(range9, HandField.Third, 172210, 172218);
            List<string> range10 = new List<string>();
            AddRanges(range10, HandField.First, 172226, 172232, 172238, 172244);
            AddRanges(range10, HandField.Second, 172252, 172260, 172268, 172276);
            List<string> range11 = new List<string>();
            AddRanges(range11, HandField.Seventh, 172286, 172292, 172298, 172304, 172310, 172316, 172322);
            AddRanges(range11, HandField.Eighth, 172328, 172334, 172340, 172346, 172352, 172358, 172364);
            AddRanges(range11, HandField.Ninth, 172370, 172376, 172382, 172388, 172394, 172400, 172406);
            // The flags are tested left to right and the first true one wins, so with category2
            // and category6 both set, range2 is used; category11 is tested before category10.
            List<string> selectedRange = category1 ? range1 : category2 ? range2 : category3 ? range3 : category4 ? range4 : category5 ? range5 : category6 ? range6 : category7 ? range7 : category8 ? range8 : category9 ? range9 : category9 ? range9 : category11 ? range11 : category10 ? range10 : null;
            double total = 0;
            foreach (PanelEx panel in GetTaggedPanels()) {
                // A panel is skipped when its own node has no entries, even when useChildNode is
                // set and a child node has some.
                if ((panel.Tag as CoverageNode).Entries.Count > 0) {
                    CoverageNode node = panel.Tag as CoverageNode;
                    // With useChildNode set, firstChild true reads Children[0] and false reads
                    // Children[1]; otherwise the node's own entries are summed.
                    foreach (HandResult result in useChildNode ? node.Children[firstChild ? 0 : 1].Entries : node.Entries) {
                        // Contains scans the chosen list linearly, so each result costs time in
                        // proportion to that list's length.
                        if (selectedRange.Contains(result.GetTag())) {
                            // NetAmountWon is a string parsed with the current culture's number
                            // format and scaled down by 100; for example "250" adds 2.5 and "-75"
                            // subtracts 0.75.
                            total += double.Parse(result.NetAmountWon) / 100.00;
                        }
                    }
                }
            }
            return total;
        }
    }
}
