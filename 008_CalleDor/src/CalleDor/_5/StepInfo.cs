/*
 * StepInfo exposes a single static Title string shared by all code. Step5Infos records one group's
 * number, amount, name value and count, plus separate amount, count and hand totals for CC, PFR,
 * IP and OOP, and a scenario string.
 */
namespace CalleDor._5
{
    class StepInfo
    {
        internal static string Title;
    }

    class Step5Infos
    {
        internal int Group;
        internal double Amount;
        internal double GroupName;
        internal int GroupCount;
        internal double CCAmount;
        internal double CCCount;
        internal int CCHands;
        internal double PFRAmount;
        internal double PFRCount;
        internal int PFRHands;
        internal double IPAmount;
        internal double IPCount;
        internal int IPHands;
        internal double OOPAmount;
        internal double OOPCount;
        internal int OOPHands;
        internal string Scenario;
    }
}
