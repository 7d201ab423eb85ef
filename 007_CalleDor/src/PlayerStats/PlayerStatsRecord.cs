namespace PlayerStats
{
    /// <summary>The ranges one stat is judged by: four band values and the warning/normal bounds, for the primary and secondary range sets.</summary>
    internal class PlayerStatsRecord
    {
        public double PrimaryValue1, PrimaryValue2, PrimaryValue3, PrimaryValue4;
        public double PrimaryUpperWarning, PrimaryLowerWarning, PrimaryUpperNormal, PrimaryLowerNormal;
        public double SecondaryValue1, SecondaryValue2, SecondaryValue3, SecondaryValue4;
        public double SecondaryUpperWarning, SecondaryLowerWarning, SecondaryUpperNormal, SecondaryLowerNormal;
    }
}
