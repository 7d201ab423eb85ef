/*
 * Ten player actions: blind and ante posts first (values 0 to 4), then Fold to Raise (5 to 9).
 */
using IxreTro.Parsers;

namespace IxreTro.Parsers
{
    /// <summary>
    /// 玩家在撲克牌局中可以做的事。
    /// </summary>
	public enum ActionType
	{
		Ante, DeadBlind, SmallBlind, BigBlind, ExtraBlind, Fold, Check, Call, Bet, Raise
	}
}
