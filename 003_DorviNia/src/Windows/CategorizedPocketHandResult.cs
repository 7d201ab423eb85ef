/*
 * Mutable tally for one card set, holding hero and villain wins, ties, games and a weight as
 * doubles, plus results broken down by hand category.
 */
using System.Collections.Generic;
using DorviNia.Windows;

namespace DorviNia.Windows
{
    public class CategorizedPocketHandResult
    {
        public CategorizedPocketHandResult(){}

        public ulong Cards = 0;
        public double VillainWins = 0;
        public double HeroWins = 0;
        public double Ties = 0;
        public double Games = 0;
        public double Weight = 0;
        
        /// <summary>
        /// Starts empty so callers can add entries without a null check.
        /// </summary>
        public Dictionary<HandClassificationCategory, PocketHandResult> CategorizedResult = new Dictionary<HandClassificationCategory, PocketHandResult>();
    }
}
