// Sorts a pocket hand on a board into the six hand-strength categories the charts use (missing from the
// sources), written from its callers: new HandClassifier(pocket, board).ClassifyHand(street).Category.
using System.Linq;
using HoldemHand;

namespace DorviNia
{
    public class HandClassification
    {
        public HandClassificationCategory Category;
    }

    public class HandClassifier
    {
        readonly ulong _pocket, _board;

        public HandClassifier(ulong pocket, ulong board)
        {
            _pocket = pocket;
            _board = board;
        }

        /// <summary>
        /// In order: two pair or better made with a hole card; a flush draw or an open-ended (two-rank) straight
        /// draw before the river; an overpair or top pair with a jack or better kicker; top pair with a weaker
        /// kicker; any other pair that uses a hole card; nothing.
        /// </summary>
        public HandClassification ClassifyHand(Street street)
        {
            return new HandClassification { Category = Classify(street) };
        }

        HandClassificationCategory Classify(Street street)
        {
            int cards = Count(_pocket | _board), boardCards = Count(_board);
            uint handType = Hand.Evaluate(_pocket | _board, cards) >> 24, boardType = Hand.Evaluate(_board, boardCards) >> 24;
            if (handType >= 2 && handType > boardType)
                return HandClassificationCategory.TwoPairOrBetter;
            if (street != Street.River && (FlushDraw() || StraightOuts() >= 2))
                return HandClassificationCategory.GoodDraw;

            int[] hole = Ranks(_pocket), board = Ranks(_board);
            int top = board.Max();
            if (hole[0] == hole[1] && hole[0] > top)
                return HandClassificationCategory.TP_GKorBetter;
            if (hole.Contains(top))
            {
                int kicker = hole[0] == top ? hole[1] : hole[0];
                return kicker >= 9 ? HandClassificationCategory.TP_GKorBetter : HandClassificationCategory.TPWK;
            }
            if (hole[0] == hole[1] || hole.Any(board.Contains))
                return HandClassificationCategory.Pair;
            return HandClassificationCategory.Nothing;
        }

        /// <summary>Four cards of one suit, at least one of them a hole card.</summary>
        bool FlushDraw()
        {
            for (int suit = 0; suit < 4; suit++)
            {
                ulong suitMask = 0x1FFFUL << (13 * suit);
                if (Count((_pocket | _board) & suitMask) == 4 && (_pocket & suitMask) != 0) return true;
            }
            return false;
        }

        /// <summary>Number of ranks that would give a straight the board alone does not make.</summary>
        int StraightOuts()
        {
            int all = RankMask(_pocket | _board), board = RankMask(_board), outs = 0;
            for (int r = 0; r < 13; r++)
                if ((all >> r & 1) == 0 && HasStraight(all | 1 << r) && !HasStraight(board | 1 << r)) outs++;
            return HasStraight(all) ? 0 : outs;
        }

        static bool HasStraight(int rankMask)
        {
            int m = rankMask << 1 | (rankMask >> 12 & 1);
            for (int low = 0; low <= 9; low++)
                if ((m >> low & 0x1F) == 0x1F) return true;
            return false;
        }

        static int Count(ulong mask) { int n = 0; for (; mask != 0; mask &= mask - 1) n++; return n; }

        static int[] Ranks(ulong mask) { return Enumerable.Range(0, 52).Where(c => (mask >> c & 1) != 0).Select(Hand.CardRank).ToArray(); }

        static int RankMask(ulong mask) { return Ranks(mask).Aggregate(0, (m, r) => m | 1 << r); }
    }
}
