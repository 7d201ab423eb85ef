/*
 * Internal record of one user entry. It holds name, site and room text, five flags (active,
 * premium, verified, selected, enabled), bankroll, rake, table count and average stake. As plain
 * fields, nothing enforces ranges on the amounts.
 */
namespace CalleDor._5
{
    class Step1UserStatInfo
    {
        internal string UserName;
        internal string Site;
        internal string Room;
        internal bool IsActive;
        internal bool IsPremium;
        internal bool IsVerified;
        internal bool IsSelected;
        internal double Bankroll;
        internal double Rake;
        internal int TableCount;
        internal double AverageStake;
        internal bool IsEnabled;
    }
}
