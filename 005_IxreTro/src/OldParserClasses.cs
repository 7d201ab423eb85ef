/*
 * Holds enums kept from an earlier parser: four currency codes numbered 0 to 3, and the four
 * betting rounds numbered from zero.
 */
using System.Windows.Forms;

namespace IxreTro
{
    #region FORMER ENUMERATIONS
    public enum CurrencyType
    {
        Currency_USD = 0,
        Currency_Euro = 1,
        Currency_GBP = 2, 
        Currency_SEK = 3
    }
    /// <summary>
    /// 牌局階段。
    /// </summary>
    public enum GamePositionType
    {
        PreFlop = 0, Flop = 1, Turn = 2, River = 3
    }
    #endregion
}
