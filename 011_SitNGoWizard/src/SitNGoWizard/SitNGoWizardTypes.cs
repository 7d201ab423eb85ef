using System;
using System.Xml;
using System.Windows.Forms;

namespace SitNGoWizard
{
    public enum StatusDefs { Success, Warning, Error, None };

    /// <summary>
    /// Member names are lower camel case, unlike normal enum style, so that ToString() can yield
    /// XML attribute names directly; renaming a member changes the attribute name read or written.
    /// </summary>
    public enum Attr { action, allowDelete, allowNotes, amount, amountPosted, ante, bigBlind, bigBlindPlayerID, blinds, buyIn, callDEV, card0,
        card1, cards, checkForUpdate, chipCount, chipImage0, chipImage1, chipImage2, chipImage3, chipMultiplier, compressedHeroHandRangeDescription, 
        defaultValue, depth, description, dev, diff, displayID, edge, edgeMultiplier, editable, effectiveStack, equity, excludeHandRange, expanded, 
        file, firstAction, firstHandRange, firstHandRangeDescription, firstHandRangePath, firstHandRangeQuickAnalysis, firstHandRangeQuickAnalysisChartLink,
        firstTime, foldDEV, folder, futureGamePath, gameID, graphicGameView, handFilter, handRange, handRangeDescription, hasMRUFolders, heading, 
        hero, heroAction, heroCards, heroHoleCards, heroIndex, heroPlayerID, heroHandRange, heroHandRangeDescription, heroPosition, heroStack, 
        holdRange, holeCard0, holeCard1, holeCards, icon, id, includeHandRange, index, isButton, keys, link, match, maxDiff, 
        maximumEdge, message, minDiff, minimumEdge, name, next, opponentModelName, options, pattern, path, payouts, player, playerCount, playerID, 
        prevAction, previous, probability, pushDEV, pushDiffPercent, qualified, rake, recommendation, relativeSeat, seat, secondAction, 
        secondCallerLooseness, secondHandRange, secondHandRangeDescription, secondHandRangePath, secondHandRangeQuickAnalysis, secondHandRangeQuickAnalysisChartLink,
        showDetails, sidePotWinner, site, siteID, sites, smallBlind, smallBlindPlayerID, stack, stacksAfterPosting, startTime, status, structures, 
        sumEquity, title, tournamentGameCount, tournamentID, tournamentStructure, type, userID, viewMode, warning, winEV, winProbability, winner };
        
    /// <summary>
    /// Member names double as XML element names, so renaming one changes the document format.
    /// </summary>
    public enum Elem { Action, ActionParser, Actions, Analysis, AnalysisDetails, Cell, DescriptionParser, EndGameParser, FileNameParser, HandHistoryFolder, 
        HandHistoryFolders, HeroAction, HoleCardsParser, Game, GameParser, Games, HandRange, HandRanges, Home, Level, Levels, LineParser,
        Link, Links, NoCall, Options, Outcome, Outcomes, Payout, Payouts, Player, PlayerAction, PlayerActionTree, PlayerParser, Players,
        PreflopAction, PreflopActions, Register, Result, Round, Row, Quiz, SimulationResults, Site, Sites, SitNGoWizard, Spacer, 
        Stack, Stacks, StartGameParser, Structure, Structures, Summary, Tournament, TournamentType, 
        UserID, UserIDs, Warning };

    /// <summary>
    /// Receives the path of a hand range along with its include and exclude amounts when that range
    /// is edited.
    /// </summary>
    public delegate void DelegateUpdateHandRange(string path, double includeHandRange, double excludeHandRange);

    /// <summary>
    /// Maps a hand string to a numeric score, letting callers rank or filter hands without
    /// depending on a particular evaluator.
    /// </summary>
    public delegate double EvaluateHandDelegate(string hand);

    /// <summary>
    /// Represents the method that will handle the HandRangeChanging events of a BaseHandPicker control.
    /// </summary>
    public delegate void HandRangeChangingHandler(object sender, HandPickerEventArgs e);

    /// <summary>
    /// Represents the method that will handle the HandRangeChanged events of a BaseHandPicker control.
    /// </summary>
    public delegate void HandRangeChangedHandler(object sender, HandPickerEventArgs e);

    /// <summary>
    /// Represents the method that will handle the HandChanged events of a BaseHandPicker control.
    /// </summary>
    public delegate void HandChangedHandler(object sender, HandPickerEventArgs e);

    /// <summary>
    /// Represents the method that will handle the LowValueChanging events of a TrackBarRange control.
    /// </summary>
    public delegate void LowValueChangingHandler(object sender, TrackBarRangeEventArgs e);

    /// <summary>
    /// Represents the method that will handle the LowValueChanged events of a TrackBarRange control.
    /// </summary>
    public delegate void LowValueChangedHandler(object sender, TrackBarRangeEventArgs e);

    /// <summary>
    /// Represents the method that will handle the HighValueChanging events of a TrackBarRange control.
    /// </summary>
    public delegate void HighValueChangingHandler(object sender, TrackBarRangeEventArgs e);

    /// <summary>
    /// Represents the method that will handle the HighValueChanged events of a TrackBarRange control.
    /// </summary>
    public delegate void HighValueChangedHandler(object sender, TrackBarRangeEventArgs e);

    /// <summary>
    /// Chart series kinds; AreaRange expects two Y values per X point, the others one.
    /// </summary>
    public enum SeriesType { Line, Spline, SplineArea, Area, AreaRange, Column, Histogram };


}
