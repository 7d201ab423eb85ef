// Enums, small types and delegates the part's code uses but does not define, written from their callers.
using System.ComponentModel;
using System.Data;

namespace DorviNia
{
    /// <summary>(int)Street - 1 indexes the per-street results: the flop is 1.</summary>
    public enum Street { PreFlop = 0, Flop = 1, Turn = 2, River = 3 }

    /// <summary>GameTypeSelection: index 0 is Holdem, anything else HoldemTournament.</summary>
    public enum GameType { Holdem = 0, HoldemTournament }

    public enum PlayerAction { Fold, Check, Call, Bet, Raise, CallRaise, FoldToRaise, AllIn }

    /// <summary>Values are the hand strength categories (strengthcategoryN, playerhandsstreet.handstrength): 1 nothing .. 6 two pair or better.</summary>
    public enum HandClassificationCategory
    {
        [Description("Nothing")] Nothing = 1,
        [Description("Pair")] Pair = 2,
        [Description("Top pair, weak kicker")] TPWK = 3,
        [Description("Top pair, good kicker or better")] TP_GKorBetter = 4,
        [Description("Good draw")] GoodDraw = 5,
        [Description("Two pair or better")] TwoPairOrBetter = 6,
    }

    public enum AutoRateStats { VPIP, PFR, ThreeBet, StealAtt, AF, WTSD, WatSD, WWSF }

    public enum AutoRateOperators { GT, GTorEqual, LT, LTorEqual, Between }

    public enum AutoRateLogicalOperators { AND, OR }

    public enum RuleParseState { NoCondition, ConditionOperator, ConditionValue, ConditionMinValue, ConditionToToken, ConditionMaxValue, SampleOperator, SampleSize, SampleTail, LogicalOperator }

    public enum LicensedFeatures { CBetRanges, LineExplorer, ShowdownEquityByPotSize, EquityVsRangeCalculator, DetailedBoardTexture, AutoRatePlayerProfiles, PostFlopCombos, RangeDetails }

    /// <summary>Hand histories joined into one text, with their number.</summary>
    public class ExportedHands
    {
        public int Count;
        public string HandText;
    }

    /// <summary>What a pool thread needs to export (Filename) or show (Viewer) the hands behind a data point.</summary>
    public class ExportOrShowHandsArguments
    {
        public int Param1, Param2, Param3, Param4;
        public string Filename;
        public HandHistoryViewer Viewer;
    }

    public struct QueryParams
    {
        public string connectionString;
        public string sqlCommand;
        public HistogramAndPieChart targetChart;
        public bool showHistogram;
        public bool showPie;
        public QueryPostProcessor postProcessor;
    }

    public struct PreflopRangeQueryParams
    {
        public string connectionString;
        public string sqlCommand;
        public HandRangeChart targetChart;
    }

    public struct ProfileScatterQueryParams
    {
        public string connectionString;
        public string sqlCommand;
        public ScatterChart targetChart;
    }

    /// <summary>Outcome counts of one starting-hand class within one category.</summary>
    public class PocketHandResult
    {
        public double HeroWins, VillainWins, Ties, Games, Weight;
    }

    public delegate void SettingsChangedEventHandler();
    public delegate void FillHistogramAndPieChartDelegate(HistogramAndPieChart chart, DataSet chartData);
    public delegate void FillScatterChartDelegate(ScatterChart chart, DataSet chartData);
    public delegate DataSet QueryPostProcessor(DataSet ds);
}
