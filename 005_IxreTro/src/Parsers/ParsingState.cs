/*
 * Gives each parsing stage its own bit, so stages combine with OR; bits 9 to 11 are unused.
 */
using IxreTro.Parsers;

namespace IxreTro.Parsers
{
	/// <summary>
	/// 牌局已處理的部分。
	/// </summary>  
	public enum ParsingState
	{
		ImportStarted = 1, LineByLineStarted = 1 << 1, ProcessedHeader = 1 << 2, ProcessedPlayers = 1 << 3, 
		ProcessedBlinds = 1 << 4, ProcessedHoleCards = 1 << 5,
		ProcessedActions = 1 << 6, SummaryReached = 1 << 7, LineByLineEnded = 1 << 8, 
		SmallBlindPosted = 1 << 12, BigBlindPosted = 1 << 13
	}
}
