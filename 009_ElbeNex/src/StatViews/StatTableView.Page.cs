namespace StatViews
{
    internal partial class StatTableView
    {
        /// <summary>Loads the table's data when its page opens; true once loaded.</summary>
        internal bool GetData()
        {
            LoadData();
            return true;
        }
    }
}
