namespace HandSummaryModel
{
    /// <summary>
    /// One hand group of an advice step (StepInfo): its name, its value, the percent read back,
    /// and the hands it counts of the total, from which the stored percent is worked out.
    /// </summary>
    internal class HandSummary
    {
        internal string Name;
        internal double Value;
        internal double Percent;
        internal int Count;
        internal int Total;
    }
}
