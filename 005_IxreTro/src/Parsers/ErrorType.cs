using System.Windows.Forms;

namespace IxreTro.Parsers
{
    /// <summary>
    /// 撲克牌局匯入失敗的原因。
    /// </summary>
    public enum ErrorType
    {
        /// <summary>原始牌局文字中有未預期的細節。</summary>
        InvalidHand, 
        /// <summary>手牌不完全。</summary>
        IncompleteHand, 
        /// <summary>匯入器不支援的牌局類型。</summary>
        UnsupportedGame, 
        /// <summary>分析器無法全面解析。</summary>
        ParsingError, 
        /// <summary>該手牌已經匯入資料庫中。</summary>
        AlreadyImported 
    , 
        /// <summary>不支援的遊戲幣手牌。</summary>
        UnsupportedPlaymoney
};
}
