namespace IxreTro
{
    /// <summary>
    /// One line of a parsed hand, written out as a DetailLine. Seat lines keep the seat number in
    /// Amount and the stack text in Cards.
    /// </summary>
    public class HandLine
    {
        public string PlayerName { get; set; }
        public string Action { get; set; }
        public decimal Amount { get; set; }
        public string Cards { get; set; }

        public HandLine()
        {
        }

        public HandLine(string PlayerName, string Action, decimal Amount, string Cards)
        {
            this.PlayerName = PlayerName;
            this.Action = Action;
            this.Amount = Amount;
            this.Cards = Cards;
        }
    }

    /// <summary>Action names of the DetailLines that the parsers compare against.</summary>
    public static class HandLineType
    {
        public const string HeroCards = "HeroCards";
        public const string PostedSB = "PostedSB";
        public const string TourneyRebuys = "TourneyRebuys";
    }
}
