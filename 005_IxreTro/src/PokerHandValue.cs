/*
 * Defines the value types a parsed hand is described with: enums for game, betting structure,
 * seat, blind role, card rank, suit and sub-site, and mutable structs for a hand's header, a seat,
 * a game definition, hand strength and per-street action counters. The structs hold data only and
 * run no logic. Because they are value types, passing or assigning one copies every field, so
 * writing to a copy leaves the source unchanged. A new struct starts at zero, which reads as
 * TexasHoldem, Currency_USD and the unset SubSite.
 */
using System;

namespace IxreTro
{
    /// <summary>
    /// 遊戲的牌局種類。
    /// </summary>
	public enum PokerGame
	{
		/// <summary>
		/// Values run 0 to 2 in declared order; zero, and so any unassigned field of this type, is
		/// TexasHoldem.
		/// </summary>
		TexasHoldem, Omaha, OmahaHiLo
	}
    /// <summary>
    /// 遊戲的賭注種類。
    /// </summary>
	public enum PokerGameType
	{
		/// <summary>
		/// Implicit values run 0 to 10. The rows hold three, three, two and three members, so
		/// ZoomNLHoldem is 8, not 9, and no row-times-three formula maps between members.
		/// GameType's PokerGameType field is a plain int, so moving a value between it and this
		/// enum needs an explicit cast.
		/// </summary>
		NLHoldem, PLHoldem, LIMHoldem,
		RushNLHoldem, RushPLHoldem, RushLIMHoldem,
		CapNLHoldem, CapPLHoldem,
		ZoomNLHoldem, ZoomPLHoldem, ZoomLIMHoldem
	}
    /// <summary>
    /// 座位的位置種類。
    /// </summary>
    public enum SeatPositionType
    {
        /// <summary>
        /// Values run 0 to 6 in declared order: the two blind seats come first, and NotPlaying is
        /// 6, after every playing position.
        /// </summary>
        SmallBlind, BigBlind, Early, Middle, CO, Button, NotPlaying
    }
    /// <summary>
    /// 玩家的盲注種類。
    /// </summary>
    public enum BlindTypeEnum
    {
        /// <summary>
        /// NotBlind is 0, so default(BlindTypeEnum) and any unassigned field of this type read as
        /// not a blind.
        /// </summary>
        NotBlind, SmallBlind, BigBlind
    }
    /// <summary>
    /// 牌型種類。
    /// </summary>
    public enum CardTypeEnum
    {
        /// <summary>
        /// Ace is 0 and Two through King are 1 to 12. A numbered card's value is therefore its face
        /// value minus one, so CardTen is 9, and by raw value an ace sorts below Two.
        /// </summary>
        CardAce=0, 
        CardTwo = 1, 
        CardThree = 2, 
        CardFour = 3, 
        CardFive = 4,
        CardSix = 5,
        CardSeven = 6,
        CardEight = 7,
        CardNine = 8,
        CardTen = 9,
        CardJack = 10,
        CardQueen = 11,
        CardKing = 12, 
        /// <summary>
        /// Both markers sit above every real rank, so a value is a real rank only when it is at
        /// most CardKing (12).
        /// </summary>
        CardInValid = 13, 
        CardUnknown = 14
    }
    /// <summary>
    /// 花色種類。
    /// </summary>
    public enum SuitTypeEnum
    {
        /// <summary>
        /// Real suits take 0 to 3 and the markers InValid 4 and Unknown 5 follow, so a value up to
        /// Spades (3) is a real suit.
        /// </summary>
        Diamonds = 0, Clubs = 1, Hearts = 2, Spades = 3, InValid = 4, Unknown = 5
    }
    /// <summary>
    /// 手牌的牌力值。
    /// </summary>
    public struct PokerHandValue
    {
        /// <summary>成牌值。</summary>
        public int MadeHandValue;
        /// <summary>低牌值。</summary>
        public int LowHandValue;
        /// <summary>同花聽牌值。</summary>
        public int FlushDrawValue;
        /// <summary>順子聽牌值。</summary>
        public int StraightDrawValue;
    }
    /// <summary>
    /// 已編譯統計資料的識別資訊。
    /// </summary>
    public struct CompiledStatsIdentifier
    {
        public string PlayerName;
        /// <summary>
        /// This field embeds a full GameType copy, so changing a game definition after an
        /// identifier is built doesn't alter that identifier.
        /// </summary>
        public GameType HandGameType;
        public int NumberOfPlayers;
        public int GameDate;
        public int BBGroup_ID;
        public int TableSize;
    }
    /// <summary>
    /// 撲克牌局的定義。
    /// </summary>
    public struct GameType
    {
        /// <summary>遊戲描述。</summary>
        public string GameTypeDescription;
        /// <summary>大盲金額。</summary>
        public decimal BigBlind;
        /// <summary>小盲金額。</summary>
        public decimal SmallBlind;
        /// <summary>額外注金額。</summary>
        public decimal Ante;
        /// <summary>是否為比賽。</summary>
        public bool IsTourney;
        /// <summary>賭注種類，像是無限注或固定限注之類。</summary>
        public int PokerGameType;
        /// <summary>撲克遊戲種類。</summary>
        public int PokerGame;
        /// <summary>貨幣類型。</summary>
        public int Currency_ID;
    }
    /// <summary>
    /// 代表玩家的座位。
    /// </summary>
	public struct PlayerSeat
	{
        /// <summary>玩家名稱。</summary>
		public string PlayerName;
        /// <summary>位次。</summary>
		public int SeatNumber;
        /// <summary>籌碼量。</summary>
		public decimal StackSize;
	}
    /// <summary>
    /// 一手手牌的所有資訊。
    /// </summary>
    public struct HandDetails
    {
        ///<summary>站別。</summary>
        public string SiteName;
        /// <summary>手數編號。</summary>
        public string GameNumber;
        /// <summary>撲克遊戲種類（德州撲克、奧馬哈等）。</summary>
        public PokerGame ThePokerGame;
        /// <summary>撲克遊戲類型（限注等）。</summary>
        public PokerGameType ThePokerGameType;
        /// <summary>大盲金額。</summary>
        public decimal BigBlindAmount;
        /// <summary>小盲金額。</summary>
        public decimal SmallBlindAmount;
        /// <summary>額外注金額。</summary>
        public decimal Ante;
        /// <summary>手數時間。</summary>
        public DateTime HandDate;
        /// <summary>桌名。</summary>
        public string TableName;
        /// <summary>是否為真錢。</summary>
        public bool IsRealMoney;
        /// <summary>是否為比賽。</summary>
        public bool IsTourney;
        /// <summary>是否有錯誤。</summary>
        public bool IsError;
        /// <summary>比賽購買金額。</summary>
        public decimal TourneyBuyin;
        /// <summary>比賽入場費。</summary>
        public decimal TourneyEntryFee;
        /// <summary>比賽編號。</summary>
        public string TourneyNumber;
        /// <summary>比賽種類（Freezeout、重購等）。</summary>
        public string TourneyType;
        /// <summary>比賽桌數。</summary>
        public int TourneyTables;
        /// <summary>比賽玩家數。</summary>
        public int TourneySize;
        /// <summary>比賽速度。</summary>
        public int TourneySpeed;
        /// <summary>莊家位次。</summary>
        public int ButtonSeat;
        /// <summary>桌上最大可能玩家數。</summary>
        public int MaxTableSeats;
        /// <summary>抽水。</summary>
        public decimal RakeAmount;
        /// <summary>貨幣種類。</summary>
        public CurrencyType Currency;
        /// <summary>比賽補充次數。</summary>
        public decimal TourneyRebuys;
        /// <summary>比賽Re-entry次數。</summary>
        public int TourneyEntry;
        /// <summary>比賽貨幣種類。</summary>
        public CurrencyType TourneyCurrency;
        /// <summary>手牌分站。</summary>
        public SubSiteType SubSite;
        /// <summary>is Run it Twice</summary>
        public bool isRunItTwice;
    }
    /// <summary>
    /// 手牌的分站。
    /// </summary>
    public enum SubSiteType
    {
        /// <summary>
        /// Starts at 1; the unset value 0 goes by the four names its callers use.
        /// </summary>
        Unspecified = 0, Unknown = 0, Undefined = 0, NotSet = 0,
        /// <summary>
        /// Named sub-sites take 1 to 8 in declared order, so a named value is always nonzero, and
        /// zero remains the unset value.
        /// </summary>
        DotCom = 1, DotFr = 2, DotIt = 3, DotBe = 4, DotDe = 5, DotEs = 6, DotDk = 7, DotEe = 8
    }
    /// <summary>
    /// 含有一手牌所有細節的資訊。
    /// </summary>
    public struct HandDetailSection
    {
        /// <summary> 站別。</summary>
        public string SiteName;
        /// <summary>手數編號。</summary>
        public string GameNumber;
        /// <summary>撲克牌種類（德州撲克、奧馬哈等）。</summary>
        public PokerGame ThePokerGame;
        /// <summary> 撲克牌局種類（限注等）。</summary>
        public PokerGameType ThePokerGameType;
        /// <summary> 大盲金額。</summary>
        public decimal BigBlindAmount;
        /// <summary> 小盲金額。</summary>
        public decimal SmallBlindAmount;
        /// <summary> 額外注金額。</summary>
        public decimal Ante;
        /// <summary>手牌時間。</summary>
        public DateTime HandDate;
        /// <summary> 比賽的最後手牌時間。</summary>
        public DateTime LastTourneyHandDate;
        /// <summary> 桌名。</summary>
        public string TableName;
        /// <summary> 是否為真錢。</summary>
        public bool RealMoney;
        /// <summary> 是否為比賽。</summary>
        public bool IsTourney;
        /// <summary> 比賽購買金額。</summary>
        public decimal TourneyBuyin;
        /// <summary> Initial TourneyEntry.</summary>
        public int TourneyEntry;
        /// <summary>比賽入場費</summary>
        public decimal TourneyEntryFee;
        /// <summary> 比賽編號。</summary>
        public string TourneyNumber;
        /// <summary> 比賽種類（Freezeout、重購等）。</summary>
        public string TourneyType;
        /// <summary> 比賽桌數。</summary>
        public int TourneyTables;
        /// <summary> 比賽速度。</summary>
        public int TourneySpeed;
        /// <summary> 莊家位次。</summary>
        public int ButtonSeat;
        /// <summary> 貨幣類型。</summary>
        public CurrencyType Currency;
        /// <summary>桌子最大玩家數</summary>
        public int MaxTableSeats;
        /// <summary>比賽大小</summary>
        public int TourneySize;
        /// <summary>是否為摘要。</summary>
        public bool IsSummary;
        /// <summary>累積抽水</summary>
        public decimal JackPotRake;
        /// <summary>比賽賞金</summary>
        public decimal TourneyBounty;
        /// <summary>比賽的貨幣類型</summary>
        public CurrencyType TourneyCurrency;
        /// <summary>手牌的分站</summary>
        public SubSiteType SubSite;
        /// <summary>比賽起始籌碼</summary>
        public decimal TourneyStartingStackSize;
        /// <summary>是否為run it twice</summary>
        public bool isRunItTwice;
    }
    /// <summary>
    /// 玩家花在某條牌局階段的行動統計資料。
    /// </summary>
    public struct StatTriggerPostFlopAction
    {
        /// <summary>
        /// The first sixteen fields form four groups (Check, vsBet, Bet, Raise), each with Fold,
        /// Raise and Call counters followed by a Total field. The struct keeps no link between
        /// them, so nothing here updates a total when an outcome counter changes.
        /// </summary>
        public int CheckFold;
        public int CheckRaise;
        public int CheckCall;
        public int TotalChecks;
        public int vsBetFold;
        public int vsBetRaise;
        public int vsBetCall;
        public int TotalvsBets;
        public int BetFold;
        public int BetRaise;
        public int BetCall;
        public int TotalBets;
        public int RaiseFold;
        public int RaiseRaise;
        public int RaiseCall;
        public int TotalRaises;
        /// <summary>
        /// The remaining counters stand alone; like the rest, they start at zero in a new struct
        /// and change only when calling code assigns them.
        /// </summary>
        public int Bets;
        public int Checks;
        public int BetUnopened;
        public int CouldBetUnopened;
        public int Count;
        public int TotalBetsRaises;
        public int TotalCalls;
        public int BetOrRaise;
    }
}
