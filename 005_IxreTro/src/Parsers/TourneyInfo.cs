/*
 * Holds a lazily built table of tournament payout structures, picks the entry that best fits a
 * described tournament, and splits a prize pool by finishing place. The first read of TourneyInfos
 * runs LoadPrizes, which fills the list and then runs Initialize on every entry. Initialize
 * derives fractional shares from fixed prize amounts, the count of paid places and
 * LastPlayerToEliminate. FindSuitableMatch takes a TourneyInfo used as a query and keeps the
 * entries whose Site is null or equal to the query's. It scores each of those with Match and
 * returns the entry with the highest positive score, or null. AwardPrize on the chosen entry then
 * gives the payout for a place, either a fixed amount or a share of the pool truncated to cents.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using IxreTro;
using System.Diagnostics;

#endregion

namespace IxreTro.Parsers
{
    /// <summary>
    /// Instances play two roles: entries of the static table, and the query object passed to
    /// FindSuitableMatch, where only Site, TourneyType, TourneySize, BuyIn, Rake and
    /// StartingStackSize are read.
    /// </summary>
    public class TourneyInfo
    {
        #region Member Variables

        /// <summary>
        /// Backing store for TourneyInfos. It stays null until the first read of the property,
        /// which then builds it once.
        /// </summary>
        private static List<TourneyInfo> tourneyInfos;

        #endregion

        #region Properties

        /// <summary>
        /// On a table entry, null lets the entry pass the site filter in RankMatches for any query.
        /// A null entry Site still earns the +100 in Match only when the query's Site is also null.
        /// </summary>
        public SitesType? Site { get; set; }
        /// <summary>
        /// Compared with plain string equality in Match, so the text must match exactly, including
        /// case. An entry with a non-empty type rejects every query whose type differs.
        /// </summary>
        public string TourneyType { get; set; }
        /// <summary>
        /// Only read by Match, and only when the entry's Site equals the query's. A set value must
        /// equal the query's value exactly or the entry is rejected. No entry in LoadPrizes sets
        /// it.
        /// </summary>
        public decimal? StartingStackSize { get; set; }
        /// <summary>
        /// On an entry, a set BuyIn must equal the query's exactly, or the entry is rejected. It is
        /// only scored when the sites are equal. For a query it is the amount to look up.
        /// </summary>
        public decimal? BuyIn { get; set; }
        /// <summary>
        /// Only checked when BuyIn is set and matched. It separates entries that share a buy-in,
        /// such as the two 54 entries with rakes 1 and 1.08.
        /// </summary>
        public decimal? Rake { get; set; }
        public int? TourneySize { get; set; }
        /// <summary>
        /// Fixed payout amounts per place, first place at index 0. When set, AwardPrize returns
        /// these directly and ignores the pool size. Initialize also turns them into PrizePool
        /// shares.
        /// </summary>
        public decimal[] Prizes { get; set; }
        /// <summary>
        /// Fraction of the pool paid to each place, first place at index 0. When Prizes is set and
        /// this is not, Initialize fills it from Prizes. AwardPrize uses it only when Prizes is
        /// null.
        /// </summary>
        public decimal[] PrizePool { get; set; }

        /// <summary>
        /// Will be calculated based on the decimal prize array, or will use the set number
        /// </summary>
        public int PlacesPaid { get; set; }
        /// <summary>
        /// Set by Initialize to the length of the leading run of equal shares, plus one when a
        /// differing share follows, and then forced to 0 when that count is 2 or less. For example,
        /// {0.25, 0.25, 0.25, 0.25} gives 4 and {0.5, 0.3, 0.2} gives 0.
        /// </summary>
        public int LastPlayerToEliminate { get; set; }

        /// <summary>
        /// Every caller reaches the table through this getter, so the first access pays for
        /// building and initializing all entries. Later reads return the same list instance.
        /// </summary>
        public static List<TourneyInfo> TourneyInfos
        {
            get
            {
                // The null check is the only guard. Once LoadPrizes has stored a list, it is never
                // rebuilt.
                if (tourneyInfos == null)
                    LoadPrizes();
                return tourneyInfos;
            }
            // Only this class can replace the list. LoadPrizes writes the backing field directly
            // rather than through this setter.
            private set
            {
                tourneyInfos = value;
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// Builds every table entry in a fixed order, stores the list, then derives the calculated
        /// fields of each entry. The order only matters for tie-breaking in FindSuitableMatch,
        /// where equal scores fall back to enumeration order.
        /// </summary>
        private static void LoadPrizes()
        {
            List<TourneyInfo> infos = new List<TourneyInfo>();

            #region Pokerstars

            #region 9 Man SNG
            // The PokerStars entries without a TourneyType only match queries for PokerStars, and
            // they accept any query type. A PokerStars query of size 9 with an unknown type scores
            // 100 + 10 + 20 = 130 here.
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneySize = 9,
                PrizePool = new decimal[] { 0.5M, 0.3M, 0.2M },
            });
            #endregion
            #region 6 Man
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneySize = 6,
                PrizePool = new decimal[] { 0.65M, 0.35M },
            });
            #endregion
            #region 10 Man SNG
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneySize = 10,
                PrizePool = new decimal[] { 0.5M, 0.3M, 0.2M },
            });
            #endregion
            #region 18 Man SNG
            // Entries with a type but no size accept any player count. A PokerStars "18 Man SNG"
            // query scores 100 + 90 = 190 here whatever its TourneySize.
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "18 Man SNG",
                PrizePool = new decimal[] { 0.4M, 0.3M, 0.2M, 0.1M },
            });
            #endregion
            #region 27 Man MTT
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "27 Man MTT",
                PrizePool = new decimal[] { 0.3703703703703703703703703704M, 0.2703703703703703703703703704M, 0.1796296296296296296296296296M, 0.1M, 0.0796296296296296296296296296M },
            });
            #endregion
            #region 45 Man MTT
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "45 Man MTT",
                PrizePool = new decimal[] { 0.31M, 0.215M, 0.165M, 0.125M, 0.09M, 0.06M, 0.035M },
            });
            #endregion
            #region 180 Man MTT
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "180 Man MTT",
                PrizePool = new decimal[] { 0.3M, 0.2M, 0.119M, 0.08M, 0.065M, 0.05M, 0.035M, 0.026M, 0.017M, 0.012M, 0.012M, 0.012M, 0.012M, 0.012M, 0.012M, 0.012M, 0.012M, 0.012M },
            });
            #endregion
            #region HU Regular
            // A single share of 1.0 gives PlacesPaid 1 and LastPlayerToEliminate 0, so AwardPrize
            // pays the whole pool to first place and 0 to every other place.
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneySize = 4,
                PrizePool = new decimal[] { 1.0M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneySize = 2,
                PrizePool = new decimal[] { 1.0M },
            });
            #endregion
            #region HU Shootout
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "HU Shootout SNG",
                PrizePool = new decimal[] { 1.0M },
            });
            #endregion

            #region Hyper Turbo

            #region SNG

            #region HU
            // Hyper Turbo entries set type, size, BuyIn and Rake, so a query must match all four
            // to score 100 + 90 + 20 + 10 + 1 = 221. Any mismatch on these returns -1.
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 2,
                BuyIn = 1.44M,
                Rake = 0.06M,
                Prizes = new decimal[] { 2.88M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 2,
                BuyIn = 1.84M,
                Rake = 0.16M,
                Prizes = new decimal[] { 3.68M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 2,
                BuyIn = 3.4M,
                Rake = 0.1M,
                Prizes = new decimal[] { 6.8M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 2,
                BuyIn = 6.85M,
                Rake = 0.15M,
                Prizes = new decimal[] { 13.70M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 2,
                BuyIn = 14.69M,
                Rake = 0.31M,
                Prizes = new decimal[] { 29.38M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 2,
                BuyIn = 29.37M,
                Rake = 0.63M,
                Prizes = new decimal[] { 58.74M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 2,
                BuyIn = 58.74M,
                Rake = 1.26M,
                Prizes = new decimal[] { 117.48M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 2,
                BuyIn = 98.12M,
                Rake = 1.88M,
                Prizes = new decimal[] { 196.24M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 2,
                BuyIn = 196.66M,
                Rake = 3.34M,
                Prizes = new decimal[] { 393.32M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 2,
                BuyIn = 295.51M,
                Rake = 4.49M,
                Prizes = new decimal[] { 591.02M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 2,
                BuyIn = 493.35M,
                Rake = 6.65M,
                Prizes = new decimal[] { 986.7M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 2,
                BuyIn = 988.8M,
                Rake = 11.2M,
                Prizes = new decimal[] { 1977.6M },
            });
            #endregion

            #region 6 Man
            // Entries with fixed Prizes get their PrizePool from Initialize. Here {1.00, 1.00,
            // 0.04} sums to 2.04, giving shares of about 0.49, 0.49 and 0.0196. The first two
            // shares are equal and the third differs, so LastPlayerToEliminate is 3.
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 0.34M,
                Rake = 0.01M,
                Prizes = new decimal[] { 1.00M, 1.00M, 0.04M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 0.74M,
                Rake = 0.01M,
                Prizes = new decimal[] { 2.22M, 2.22M },
            });
            // Two unequal prizes give LastPlayerToEliminate 2, which Initialize then forces to 0.
            // Shares here are 3.55 / 5.46 and 1.91 / 5.46.
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 0.91M,
                Rake = 0.09M,
                Prizes = new decimal[] { 3.55M, 1.91M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 1.13M,
                Rake = 0.02M,
                Prizes = new decimal[] { 3.3M, 3.3M, 0.18M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 1.4M,
                Rake = 0.1M,
                Prizes = new decimal[] { 5.46M, 2.94M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 1.47M,
                Rake = 0.03M,
                Prizes = new decimal[] { 4.4M, 4.4M, 0.02M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 1.86M,
                Rake = 0.04M,
                Prizes = new decimal[] { 5.5M, 5.5M, 0.16M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 1.96M,
                Rake = 0.04M,
                Prizes = new decimal[] { 5.5M, 5.5M, 0.76M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 2.21M,
                Rake = 0.04M,
                Prizes = new decimal[] { 5.5M, 5.5M, 2.26M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 2.94M,
                Rake = 0.06M,
                Prizes = new decimal[] { 8.8M, 8.8M, 0.04M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 3.32M,
                Rake = 0.18M,
                Prizes = new decimal[] { 12.95M, 6.97M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 3.67M,
                Rake = 0.07M,
                Prizes = new decimal[] { 11M, 11M, 0.02M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 3.92M,
                Rake = 0.08M,
                Prizes = new decimal[] { 11M, 11M, 1.52M, },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 4.56M,
                Rake = 0.44M,
                Prizes = new decimal[] { 17.79M, 9.57M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 5M,
                Rake = 0.21M,
                Prizes = new decimal[] { 19.5M, 10.5M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 6.71M,
                Rake = 0.29M,
                Prizes = new decimal[] { 26.17M, 14.09M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 7.34M,
                Rake = 0.15M,
                Prizes = new decimal[] { 22M, 22M, 0.04M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 7.84M,
                Rake = 0.16M,
                Prizes = new decimal[] { 22M, 22M, 3.04M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 8.82M,
                Rake = 0.18M,
                Prizes = new decimal[] { 22M, 22M, 8.92M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 9M,
                Rake = 0.18M,
                Prizes = new decimal[] { 27M, 27M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 9.13M,
                Rake = 0.87M,
                Prizes = new decimal[] { 35.67M, 19.11M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 14.41M,
                Rake = 0.59M,
                Prizes = new decimal[] { 56.2M, 30.26M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 18.26M,
                Rake = 1.74M,
                Prizes = new decimal[] { 71.22M, 38.34M }
            });
            // This entry and the next share a BuyIn of 18.4 and are told apart only by Rake. A
            // query with Rake 0.37 is rejected here and scores 221 on the next one.
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 18.4M,
                Rake = 0.35M,
                Prizes = new decimal[] { 55M, 55M, 0.4M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 18.4M,
                Rake = 0.37M,
                Prizes = new decimal[] { 55M, 55M, 0.4M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 22.55M,
                Rake = 0.45M,
                Prizes = new decimal[] { 55M, 55M, 25.3M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 28.83M,
                Rake = 1.17M,
                Prizes = new decimal[] { 112.44M, 60.54M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 36.34M,
                Rake = 0.73M,
                Prizes = new decimal[] { 109M, 109M, 0.04M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 36.76M,
                Rake = 0.74M,
                Prizes = new decimal[] { 109M, 109M, 2.56M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 36.8M,
                Rake = 0.7M,
                Prizes = new decimal[] { 109M, 109M, 2.8M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 40M,
                Rake = 0.8M,
                Prizes = new decimal[] { 109M, 109M, 22M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 44.12M,
                Rake = 0.88M,
                Prizes = new decimal[] { 109M, 109M, 46.72M }
            });
            // Same as the next entry except for Rake. A query with BuyIn 54 and Rake 1.08 reaches
            // +10 for the buy-in here and is then rejected on the rake.
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 54M,
                Rake = 1M,
                Prizes = new decimal[] { 162M, 162M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 54M,
                Rake = 1.08M,
                Prizes = new decimal[] { 162M, 162M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 57.66M,
                Rake = 2.34M,
                Prizes = new decimal[] { 224.88M, 121.08M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 68.64M,
                Rake = 1.36M,
                Prizes = new decimal[] { 162M, 162M, 87.84M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 72.55M,
                Rake = 1.45M,
                Prizes = new decimal[] { 215M, 215M, 5.3M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 86.28M,
                Rake = 1.72M,
                Prizes = new decimal[] { 215M, 215M, 87.68M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 88.25M,
                Rake = 1.75M,
                Prizes = new decimal[] { 215M, 215M, 99.5M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 96.49M,
                Rake = 3.51M,
                Prizes = new decimal[] { 376.32M, 202.62M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 106.86M,
                Rake = 2.14M,
                Prizes = new decimal[] { 320M, 320M, 1.16M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 107.85M,
                Rake = 2.15M,
                Prizes = new decimal[] { 320M, 320M, 7.1M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 128.00M,
                Rake = 2.5M,
                Prizes = new decimal[] { 320M, 320M, 128.00M }
            });
            // One fixed prize gives PlacesPaid 1, so AwardPrize returns 1050 for first place and 0
            // for every other place.
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 175.00M,
                Rake = 3.00M,
                Prizes = new decimal[] { 1050.00M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 177.45M,
                Rake = 3.55M,
                Prizes = new decimal[] { 530M, 530M, 4.7M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 193.52M,
                Rake = 6.48M,
                Prizes = new decimal[] { 754.73M, 406.39M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 215.7M,
                Rake = 4.3M,
                Prizes = new decimal[] { 530M, 530M, 234.2M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 233.5M,
                Rake = 4.67M,
                Prizes = new decimal[] { 700M, 700M, 1M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 350M,
                Rake = 7M,
                Prizes = new decimal[] { 1050M, 1050M },
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 420M,
                Rake = 10M,
                Prizes = new decimal[] { 1050M, 1050M, 420M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 421.6M,
                Rake = 8.4M,
                Prizes = new decimal[] { 1050M, 1050M, 429.6M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 700M,
                Rake = 14M,
                Prizes = new decimal[] { 2100M, 2100M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 3433.34M,
                Rake = 68.66M,
                Prizes = new decimal[] { 10300M, 10300M, 0.04M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 6,
                BuyIn = 7000M,
                Rake = 140M,
                Prizes = new decimal[] { 21000M, 21000M }
            });
            #endregion

            #region 9 Man
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 9,
                BuyIn = 1.39M,
                Rake = 0.11M,
                Prizes = new decimal[] { 6.26M, 3.75M, 2.5M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 9,
                BuyIn = 6.7M,
                Rake = 0.3M,
                Prizes = new decimal[] { 30.15M, 18.09M, 12.06M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 9,
                BuyIn = 28.77M,
                Rake = 1.23M,
                Prizes = new decimal[] { 129.48M, 77.67M, 51.78M }
            });
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 9,
                BuyIn = 96.32M,
                Rake = 3.68M,
                Prizes = new decimal[] { 433.45M, 260.06M, 173.37M }
            });
            // Unequal first prize followed by equal ones: the loop in Initialize stops at the
            // second share, so LastPlayerToEliminate becomes 2 and then 0.
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 9,
                BuyIn = 150M,
                Rake = 3M,
                Prizes = new decimal[] { 1050M, 150M, 150M },
            });
            // Three equal prizes give shares of one third each and LastPlayerToEliminate 3.
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 9,
                BuyIn = 350M,
                Rake = 7M,
                Prizes = new decimal[] { 1050M, 1050M, 1050M },
            });
            #endregion

            #region 10 Man
            // The first three shares are equal and the fourth differs, so the count reaches 4
            // before the loop breaks. LastPlayerToEliminate stays 4, and PlacesPaid is 4.
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.PokerStars,
                TourneyType = "Hyper Turbo",
                TourneySize = 10,
                BuyIn = 64.7M,
                Rake = 1.3M,
                Prizes = new decimal[] { 215M, 215M, 215M, 2M },
            });
            #endregion

            #endregion

            #endregion

            #endregion

            #region Double or Nothing

            #region 2 player
            // Double or Nothing entries have no Site, so RankMatches offers them to every query.
            // They never get the site bonus unless the query's Site is null. A WPN query with type
            // "Double or Nothing" and size 4 scores 90 + 20 = 110 on the next entry.
            infos.Add(new TourneyInfo()
            {
                TourneyType = "Double or Nothing",
                TourneySize = 2,
                PrizePool = new decimal[] { 1.0M },
            });
            #endregion
            #region 4 player
            infos.Add(new TourneyInfo()
            {
                TourneyType = "Double or Nothing",
                TourneySize = 4,
                PrizePool = new decimal[] { 0.5M, 0.5M },
            });
            #endregion
            #region 6 player
            // Three equal shares give LastPlayerToEliminate 3. The shares do not add up to exactly
            // 1, but AwardPrize gives first place the pool minus the truncated other two places,
            // so the whole pool is handed out.
            infos.Add(new TourneyInfo()
            {
                TourneyType = "Double or Nothing",
                TourneySize = 6,
                PrizePool = new decimal[] { 0.3333333333333333333333333333M, 0.3333333333333333333333333333M, 0.3333333333333333333333333333M },
            });
            #endregion
            #region 10 player
            // Four equal shares leave LastPlayerToEliminate at 4, as the loop in Initialize never
            // finds a differing share.
            infos.Add(new TourneyInfo()
            {
                TourneyType = "Double or Nothing",
                TourneySize = 10,
                PrizePool = new decimal[] { 0.25M, 0.25M, 0.25M, 0.25M },
            });
            #endregion

            #endregion

            #region Barriere

            #region 2 player
            // Site-specific entries without a type score 100 + 10 + 20 = 130 for a Barriere query
            // of the same size, whatever the query's type.
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.Barriere,
                TourneySize = 2,
                PrizePool = new decimal[] { 1.0M },
            });
            #endregion
            #region 6 player
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.Barriere,
                TourneySize = 6,
                PrizePool = new decimal[] { 0.65M, 0.35M },
            });
            #endregion
            #region 9 player
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.Barriere,
                TourneySize = 9,
                PrizePool = new decimal[] { 0.5M, 0.3M, 0.2M },
            });
            #endregion
            #region 10 player
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.Barriere,
                TourneySize = 10,
                PrizePool = new decimal[] { 0.5M, 0.3M, 0.2M },
            });
            #endregion
            #endregion

            #region WPN/Ongame/iPoker

            #region 2 player
            // Same shape as the Barriere entries, keyed to SitesType.WPN.
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.WPN,
                TourneySize = 2,
                PrizePool = new decimal[] { 1.0M },
            });
            #endregion
            #region 6 player
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.WPN,
                TourneySize = 6,
                PrizePool = new decimal[] { 0.65M, 0.35M },
            });
            #endregion
            #region 9 player
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.WPN,
                TourneySize = 9,
                PrizePool = new decimal[] { 0.5M, 0.3M, 0.2M },
            });
            #endregion
            #region 10 player
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.WPN,
                TourneySize = 10,
                PrizePool = new decimal[] { 0.5M, 0.3M, 0.2M },
            });
            #endregion
            #endregion
            #region BOSS

            #region 2 player
            // Boss entries include a size of 5, which the other sites do not list, so a Boss query
            // of size 5 matches here.
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.Boss,
                TourneySize = 2,
                PrizePool = new decimal[] { 1.0M },
            });
            #endregion
            #region 5 player
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.Boss,
                TourneySize = 5,
                PrizePool = new decimal[] { 0.65M, 0.35M },
            });
            #endregion
            #region 6 player
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.Boss,
                TourneySize = 6,
                PrizePool = new decimal[] { 0.65M, 0.35M },
            });
            #endregion
            #region 9 player
            // These shares add to 0.9. Position 1 in AwardPrize takes the pool minus the other
            // places rather than its own share, so a pool of 100 pays 55.00, 27.00 and 18.00.
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.Boss,
                TourneySize = 9,
                PrizePool = new decimal[] { 0.45M, 0.27M, 0.18M },
            });
            #endregion
            #region 10 player
            infos.Add(new TourneyInfo()
            {
                Site = SitesType.Boss,
                TourneySize = 10,
                PrizePool = new decimal[] { 0.5M, 0.3M, 0.2M },
            });
            #endregion
            #endregion

            // The field is stored before the loop, so the loop iterates over the stored list
            // itself.
            tourneyInfos = infos;

            // Once collection is populated, loop and initalize the calculated values
            foreach (TourneyInfo t in tourneyInfos)
            {
                // Fills in PrizePool, PlacesPaid and LastPlayerToEliminate. AwardPrize and
                // FindSuitableMatch results depend on this having run for the entry.
                t.Initialize();
            }
        }

        /// <summary>
        /// Returns the highest-scoring entry for the query p, or null when no entry scores above 0.
        /// Callers must handle the null result before calling AwardPrize.
        /// </summary>
        public static TourneyInfo FindSuitableMatch(TourneyInfo p)
        {
            Dictionary<TourneyInfo, int> RankedMatches = RankMatches(p);

            // With more than one candidate, the highest score wins. OrderByDescending is a stable
            // sort, so equal scores resolve to the first of them in the dictionary's enumeration
            // order.
            if (RankedMatches.Count == 1)
                return RankedMatches.First().Key;
            else if (RankedMatches.Count == 0)
                return null;
            else
                return RankedMatches.OrderByDescending(m => m.Value).First().Key;
        }
        /// <summary>
        /// Scores every entry whose Site is null or equal to p.Site and keeps only positive scores.
        /// A null p.Site therefore limits the candidates to entries that also have a null Site.
        /// </summary>
        private static Dictionary<TourneyInfo, int> RankMatches(TourneyInfo p)
        {
            Dictionary<TourneyInfo, int> info = new Dictionary<TourneyInfo, int>();

            // We could optimize this a bit better by sorting first by sites, and then searching those.
            // But, this would further complicate the logic, and probably won't provide much speed benefit.
            var tourneys = TourneyInfos.Where(t => t.Site == null || t.Site == p.Site);
            foreach (TourneyInfo t in tourneys)
            {
                // Match returns -1 for a rejected entry, and a kept entry in the table always
                // scores at least 10. The 0 case can only come from an entry with no type and no
                // site match, which Match already rejects.
                int iRank = t.Match(p);
                // Each entry appears once in the enumeration, so Add never receives the same key
                // twice.
                if (iRank > 0)
                    info.Add(t, iRank);
            }

            return info;
        }

        /// <summary>
        /// Builds a score from weighted agreements. It returns -1 as soon as a field that this
        /// entry sets disagrees with the query. Example: a PokerStars "Hyper Turbo" query of size 6
        /// with BuyIn 54 and Rake 1.08 scores 221 on the matching Hyper Turbo entry and 130 on the
        /// generic PokerStars size-6 entry, so the Hyper Turbo entry wins.
        /// </summary>
        private int Match(TourneyInfo p)
        {
            // Weights: site 100, type 90, no-type 10, size 20, buy-in 10, rake 1, stack 1.
            // Nullable comparisons treat null against a value as unequal.
            int iRank = 0;

            // did they play on this site - 100
            if (Site == p.Site) iRank += 100;

            // match tournament type gives higher rank 90
            if (!String.IsNullOrEmpty(TourneyType))
            {
                // An empty query type against a typed entry fails here, so typed entries never
                // match untyped queries.
                if (TourneyType == p.TourneyType)
                    iRank += 90;
                else
                    return -1; // if the tourney type is set, and it's not equal, then it's just not valid at all
            }
            else // if tourneyType is null for the one in the config, and the parameter
            {
                // Untyped entries must share the query's site, so the site-less entries all need a
                // type. In this branch the following condition always holds, adding 10.
                if (Site != p.Site) return -1; // this is for backwards compat with the way things worked the other way, normal ring is not done by site
                // Match normal ring tables
                if (String.IsNullOrEmpty(TourneyType) && String.IsNullOrEmpty(TourneyType))
                    iRank += 10;
            }

            // match number of players gives rank of 20

            if (TourneySize != null)
            {
                // A null entry size matches any query size. A set size must equal the query's
                // exactly, and a null query size counts as a mismatch.
                if (TourneySize == p.TourneySize)
                    iRank += 20;
                else
                    return -1; // if classification and it's incorrect, then it's not the right tourney
            }

            // BuyIn, Rake and stack size are scored only when the sites agree. After the filter in
            // RankMatches, sites differ only for entries with a null Site.
            if (Site == p.Site)
            {

                // match tournament BuyIn gives rank of 10
                if (BuyIn != null)
                {
                    // A query with a null BuyIn fails against any entry that sets one.
                    if (BuyIn == p.BuyIn)
                    {
                        iRank += 10;
                        // match tournament Rake gives rank of 1
                        if (Rake != null)
                        {
                            // Rake is only checked after the buy-in matches, so an entry with Rake
                            // but no BuyIn never has its rake examined.
                            if (Rake == p.Rake)
                                iRank++;
                            else
                                return -1; // if rake is not matched, it's not a valid tourney
                        }
                    }
                    else
                        return -1; // if buyin is not matched, it's not a valid tourney
                }


                // match starting stack size gives rank of 1
                if (StartingStackSize != null)
                {
                    // A query with a null StartingStackSize fails against any entry that sets one.
                    if (StartingStackSize == p.StartingStackSize)
                        iRank++;
                    else
                        return -1;// If somehow that got added, and it's not the same, it's not the same tourney
                }
            }
            else
            {
                // buyin and rake are only handled this way for PokerStars (the only site to own up to this)
                // which means that for all the other sites, if buyin wasn't present, the rank can never be higher than 0 meaning no decent match is found
                if (BuyIn != null || Rake != null)
                {
                    // Site-less entries that carry a BuyIn or Rake are rejected whenever the query
                    // names a different site. None of the site-less entries in the table set
                    // either field.
                    return -1;
                }
            }

            // The result is at least 10 for any entry that was not rejected, so RankMatches keeps
            // every entry that reaches this line.
            return iRank;
        }

        /// <summary>
        /// Runs once per entry from LoadPrizes. It derives PrizePool from Prizes when only Prizes
        /// is given, then sets PlacesPaid and LastPlayerToEliminate from PrizePool. An entry with
        /// neither array keeps PlacesPaid 0.
        /// </summary>
        private void Initialize()
        {
            // PrizePool provides a % of the money being put into the PrizePool from the total pool (prizes + rake)
            // Prizes provides us the actual prizes, and if we calculate PrizePool based on the Prizes values
            if (Prizes != null)
            {
                // An explicit PrizePool takes priority and is never overwritten by values derived
                // from Prizes.
                if (PrizePool == null)
                {
                    // A zero sum would make the division below throw DivideByZeroException,
                    // because decimal division by zero throws.
                    decimal prize_sum = 0;
                    foreach (decimal prize in Prizes)
                    {
                        prize_sum += prize;
                    }

                    // Each share is prize / sum. For {5.46, 2.94} the sum is 8.40, giving 0.65 and
                    // 0.35.
                    PrizePool = new decimal[Prizes.Length];

                    for (int i = 0; i < Prizes.Length; i++)
                    {
                        PrizePool[i] = Prizes[i] / prize_sum;
                    }
                }
            }

            if (PrizePool != null)
            {
                // For entries with Prizes, PrizePool has the same length, so the index
                // Prizes[Position - 1] in AwardPrize stays in range.
                PlacesPaid = PrizePool.Length;

                LastPlayerToEliminate = 0;
                // Holds the first share, which every later share is compared against. An empty
                // PrizePool would throw IndexOutOfRangeException here.
                decimal min_prize = PrizePool[0];
                // The count includes the first differing share before the break. {22, 22, 8.92}
                // therefore gives 3, while an all-equal array gives its full length.
                foreach (decimal p in PrizePool)
                {
                    LastPlayerToEliminate++;
                    if (min_prize != p)
                        break;
                }
                // Counts of 1 or 2 both become 0, which covers single-prize structures and
                // structures where the top two shares differ.
                if (LastPlayerToEliminate <= 2)
                    LastPlayerToEliminate = 0; // last player to eliminate of 2 would mean winner takes all
            }
        }

        /// <summary>
        /// Position is 1-based. Entries with Prizes return the fixed amount and ignore PoolSize.
        /// Otherwise places after the first get their share truncated to cents, and first place
        /// takes what remains, so the awards add up to PoolSize.
        /// </summary>
        public decimal AwardPrize(int Position, decimal PoolSize)
        {
            // Places beyond the paid ones get nothing. On a 9-player entry with three shares,
            // Position 4 returns 0.
            if (PlacesPaid < Position)
                return 0;

            // Zero and negative positions also return 0 rather than indexing below the array.
            if(Position <= 0)
                return 0;

            if (Prizes != null)
                return Prizes[Position - 1];

            // Example: the 27 Man MTT second share is about 0.27037. With PoolSize 100 that gives
            // 2703.7 cents, which the int cast truncates to 2703, returning 27.03. The cast throws
            // OverflowException once the cents value exceeds int.MaxValue.
            if (Position > 1)
            {
                // Truncate to 2 decimal places
                return (int)(PrizePool[Position - 1] * PoolSize * 100) / 100M;
            }
            else
            {
                // Example: a 9-player pool of 10.01 with shares {0.5, 0.3, 0.2} truncates the
                // other places to 3.00 and 2.00, so first place gets 5.01 and absorbs the lost
                // fractions of a cent.
                decimal others = 0;
                // Uses the same truncation as the Position > 1 branch, so first place's figure
                // stays consistent with what the other places are actually paid.
                for (int i = 1; i < PrizePool.Length; i++)
                    others += (int)(PrizePool[i] * PoolSize * 100) / 100M;
                return PoolSize - others;
            }
        }

        #endregion
        /// <summary>
        /// The Conditional attribute removes calls to this method from builds without DEBUG
        /// defined. Even in debug builds it only stops when a debugger is attached.
        /// </summary>
        [Conditional("DEBUG")]
        private void DebugBreak()
        {
            if (Debugger.IsAttached) Debugger.Break();
        }
    }
}
