/*
 * Holds one node of a coverage report tree: a name, a hand field kind and a label, the hand
 * results it counts, covered and total figures, and child nodes. Children stay null after
 * construction. They are created, as two empty nodes, only when the node is expanded.
 */
namespace Reporting
{
    internal class CoverageNode
    {
        internal System.Collections.Generic.List<string> Tags;
        internal string Name;
        internal LookupTables.HandResult.HandField Kind;
        internal string Label;

        internal System.Collections.Generic.List<LookupTables.HandResult> Entries;
        internal CoverageNode[] Children;
        internal double Ratio;
        internal int Total;

        internal double Covered;
        internal double Average;

        private bool expanded;
        internal int Depth;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal double GetPercentage()
        {
            // Covered is a double, so this is floating-point division. Covered 3 and Total 4 give
            // 75, and a Total of zero yields infinity or NaN rather than an exception.
            return (double)Covered * 100d / Total;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal bool IsExpanded()
        {
            return expanded;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal void SetExpanded(bool value)
        {
            expanded = value;
            if (expanded)
            {
                // Each expansion replaces Children with two new empty nodes and discards any
                // existing children. Collapsing leaves Children unchanged.
                Children = new CoverageNode[] { new CoverageNode(), new CoverageNode() };
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal CoverageNode()
        {
            Tags = new System.Collections.Generic.List<string>();
            Entries = new System.Collections.Generic.List<LookupTables.HandResult>();
            Children = null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal CoverageNode(string name, LookupTables.HandResult.HandField kind, string label)
        {
            Tags = new System.Collections.Generic.List<string>();
            Entries = new System.Collections.Generic.List<LookupTables.HandResult>();
            Children = null;
            Name = name;
            Kind = kind;
            Label = label;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal string GetFullName()
        {
            // Joins the display name of Kind, a localized separator text and Name.
            return LookupTables.HandResult.GetFieldName(Kind) + Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(633786) + Name;
        }
    }
}
