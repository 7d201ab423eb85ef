using RecordExport;

namespace Imaging2
{
    /// <summary>The leak-history list of non-Omaha rows, and the stats an unregistered copy may use.</summary>
    internal class Catalog
    {
        internal static Catalog Current = new Catalog();

        internal RecordListForm LeakView = new RecordListForm();

        internal static bool Contains(string statName)
        {
            return StatsViewer.StatsPanel.IsFreeStat(statName);
        }
    }
}
