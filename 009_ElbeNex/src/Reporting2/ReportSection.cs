namespace Reporting2
{
    /// <summary>One situation of the situation list: its title and the query that reads it.</summary>
    internal class ReportSection
    {
        internal string Title;
        internal string Query;

        internal ReportSection(string title, string query)
        {
            Title = title;
            Query = query;
        }
    }
}
