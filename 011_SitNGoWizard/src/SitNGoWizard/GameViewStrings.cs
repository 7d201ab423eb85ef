/*
 * Holds the display text for a table of player columns (headings and their descriptions), two menu
 * items, game labels and quiz buttons as plain settable string properties, reached through one
 * shared instance. Each property carries a LocalizedString attribute with a DefaultValue and, for
 * some, a LinkTo key in Class.Property form; nothing in this class reads those attributes or
 * assigns any property, so every value comes from whatever code sets it. The ILocalizable hooks
 * have empty bodies.
 */
using System;
using System.Collections.Generic;
using SitNGoWizard.Localization;

namespace SitNGoWizard
{
    public class GameViewStrings : ILocalizable
    {
        /// <summary>
        /// Starts null; the Instance getter fills it on first read and nothing here ever resets it.
        /// </summary>
        private static GameViewStrings _instance;
        /// <summary>
        /// The first read constructs the object and stores it in _instance, and each later read
        /// returns that same object, so a value set through Instance is seen by every other reader
        /// of Instance.
        /// </summary>
        public static GameViewStrings Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameViewStrings();
                }

                return _instance;
            }
        }

        /// <summary>
        /// LinkTo holds a key naming a property on another strings class, while DefaultValue holds
        /// the fallback text; properties without LinkTo carry only the DefaultValue.
        /// </summary>
        [LocalizedString(DefaultValue = "Player", LinkTo = "CommonStrings.PlayerLabel")]
        public string PlayerHeading { get; set; }

        [LocalizedString(DefaultValue = "Cards", LinkTo = "TournamentViewStrings.CardsHeading")]
        public string CardsHeading { get; set; }

        [LocalizedString(DefaultValue = "Stack", LinkTo = "TournamentViewStrings.StackHeading")]
        public string StackHeading { get; set; }

        [LocalizedString(DefaultValue = "Blinds", LinkTo = "TournamentViewStrings.BlindsHeading")]
        public string BlindsHeading { get; set; }

        /// <summary>
        /// From EquityHeading through CallHeading the headings have no LinkTo, so each carries only
        /// its own DefaultValue.
        /// </summary>
        [LocalizedString(DefaultValue = "Eq%")]
        public string EquityHeading { get; set; }

        [LocalizedString(DefaultValue = "Action")]
        public string ActionHeading { get; set; }

        [LocalizedString(DefaultValue = "Model")]
        public string OpponentModelHeading { get; set; }

        [LocalizedString(DefaultValue = "Open%")]
        public string OpenHeading { get; set; }

        [LocalizedString(DefaultValue = "Call%")]
        public string CallHeading { get; set; }

        /// <summary>
        /// Some properties from here on use an explicit private backing field instead of an
        /// auto-property; both forms are plain get and set with no checks, so a null or empty
        /// string is stored and returned exactly as given.
        /// </summary>
        [LocalizedString(DefaultValue = "Chip equity mode")]
        public string ChipEquityModeMenuItem
        {
            get { return _chipEquityModeMenuItem; }
            set { _chipEquityModeMenuItem = value; }
        }
        /// <summary>
        /// Like every backing field and auto-property in this class, this stays null until
        /// something assigns the property, since the class itself assigns none.
        /// </summary>
        private string _chipEquityModeMenuItem;

        [LocalizedString(DefaultValue = "Graphic game view")]
        public string GraphicGameViewMenuItem
        {
            get { return _graphicGameViewMenuItem; }
            set { _graphicGameViewMenuItem = value; }
        }

        private string _graphicGameViewMenuItem;

        [LocalizedString(DefaultValue = "Edit")]
        public string EditMessage
        {
            get { return _editMessage; }
            set { _editMessage = value; }
        }

        private string _editMessage;

        [LocalizedString(DefaultValue = "Pick")]
        public string PickCardsLabel
        {
            get { return _PickCardsLabel; }
            set { _PickCardsLabel = value; }
        }

        private string _PickCardsLabel;

        [LocalizedString(DefaultValue = "Pick hero cards or change hero")]
        public string PickCardsDescription
        {
            get { return _PickCardsDescription; }
            set { _PickCardsDescription = value; }
        }

        private string _PickCardsDescription;

        /// <summary>
        /// The description properties from here through CallDescription match the headings above
        /// one for one, in the same order, giving the longer text for each column.
        /// </summary>
        [LocalizedString(DefaultValue = "Player ID", LinkTo = "CommonStrings.PlayerDescription")]
        public string PlayerDescription { get; set; }

        [LocalizedString(DefaultValue = "Stack size", LinkTo = "TournamentViewStrings.StackHeading")]
        public string StackDescription { get; set; }

        [LocalizedString(DefaultValue = "Your hole cards", LinkTo = "TournamentViewStrings.CardsDescription")]
        public string CardsDescription { get; set; }

        [LocalizedString(DefaultValue = "Blinds and antes", LinkTo = "TournamentViewStrings.BlindsDescription")]
        public string BlindsDescription { get; set; }

        [LocalizedString(DefaultValue = "The player's equity")]
        public string EquityDescription { get; set; }

        [LocalizedString(DefaultValue = "The player's pre-flop action")]
        public string ActionDescription { get; set; }

        [LocalizedString(DefaultValue = "Opponent model name")]
        public string OpponentModelDescription { get; set; }

        [LocalizedString(DefaultValue = "Estimated range of hands with which the player opened")]
        public string OpenDescription { get; set; }

        /// <summary>
        /// The default text limits the call range to calling a single all-in opponent.
        /// </summary>
        [LocalizedString(DefaultValue = "Estimated range of hands with which the player will call 1 all-in opponent")]
        public string CallDescription { get; set; }

        [LocalizedString(DefaultValue = "The game ID")]
        public string GameDescription
        {
            get { return _GameDescription; }
            set { _GameDescription = value; }
        }

        private string _GameDescription;

        /// <summary>
        /// GameLabel, OfLabel, CustomGameLabel and QuizGameLabel are short labels, with
        /// CustomGameDescription and the site, structure and options descriptions as their longer
        /// texts.
        /// </summary>
        [LocalizedString(DefaultValue = "Game", LinkTo = "CommonStrings.GameLabel")]
        public string GameLabel
        {
            get { return _GameLabel; }
            set { _GameLabel = value; }
        }

        private string _GameLabel;

        [LocalizedString(DefaultValue = "of")]
        public string OfLabel
        {
            get { return _OfLabel; }
            set { _OfLabel = value; }
        }

        private string _OfLabel;

        [LocalizedString(DefaultValue = "Custom Game")]
        public string CustomGameLabel
        {
            get { return _CustomGameLabel; }
            set { _CustomGameLabel = value; }
        }

        private string _CustomGameLabel;

        [LocalizedString(DefaultValue = "This is a game that was manually entered")]
        public string CustomGameDescription
        {
            get { return _CustomGameDescription; }
            set { _CustomGameDescription = value; }
        }

        private string _CustomGameDescription;

        [LocalizedString(DefaultValue = "Quiz Game")]
        public string QuizGameLabel
        {
            get { return _QuizGameLabel; }
            set { _QuizGameLabel = value; }
        }

        private string _QuizGameLabel;

        [LocalizedString(DefaultValue = "The poker site on which the game was played")]
        public string PokerSiteDescription
        {
            get { return _PokerSiteDescription; }
            set { _PokerSiteDescription = value; }
        }

        private string _PokerSiteDescription;

        [LocalizedString(DefaultValue = "The tournament structure")]
        public string TournamentStructureDescription { get; set; }

        [LocalizedString(DefaultValue = "Options", LinkTo = "CommonStrings.OptionsLabel")]
        public string OptionsLabel
        {
            get { return _OptionsLabel; }
            set { _OptionsLabel = value; }
        }

        private string _OptionsLabel;

        [LocalizedString(DefaultValue = "Option overrides")]
        public string OptionsDescription
        {
            get { return _OptionsDescription; }
            set { _OptionsDescription = value; }
        }

        private string _OptionsDescription;

        /// <summary>
        /// The quiz properties that follow cover the score label, the hand range prompts and one
        /// label for each answer button.
        /// </summary>
        [LocalizedString(DefaultValue = "Score")]
        public string QuizScoreLabel
        {
            get { return _QuizScoreLabel; }
            set { _QuizScoreLabel = value; }
        }

        private string _QuizScoreLabel;

        [LocalizedString(DefaultValue = "Select hand range")]
        public string QuizSelectHandRangeLabel { get; set; }

        [LocalizedString(DefaultValue = "Show this hand range")]
        public string QuizShowAnswerHandRangeDescription { get; set; }

        /// <summary>
        /// The default text describes the score as correct answers over total games with the
        /// percentage in parentheses; for example, 7 correct out of 10 games would read 7/10 (70%).
        /// </summary>
        [LocalizedString(DefaultValue = "Correct answers/Total games (Percent correct)")]
        public string QuizScoreDescription
        {
            get { return _QuizScoreDescription; }
            set { _QuizScoreDescription = value; }
        }

        private string _QuizScoreDescription;

        /// <summary>
        /// Push, Call, Check and Fold are the answer labels, and QuizQuitLabel follows them as a
        /// separate Quit label.
        /// </summary>
        [LocalizedString(DefaultValue = "Push")]
        public string QuizPushLabel
        {
            get { return _QuizPushLabel; }
            set { _QuizPushLabel = value; }
        }

        private string _QuizPushLabel;

        [LocalizedString(DefaultValue = "Call")]
        public string QuizCallLabel
        {
            get { return _QuizCallLabel; }
            set { _QuizCallLabel = value; }
        }

        private string _QuizCallLabel;

        [LocalizedString(DefaultValue = "Check")]
        public string QuizCheckLabel
        {
            get { return _QuizCheckLabel; }
            set { _QuizCheckLabel = value; }
        }

        private string _QuizCheckLabel;

        [LocalizedString(DefaultValue = "Fold")]
        public string QuizFoldLabel
        {
            get { return _QuizFoldLabel; }
            set { _QuizFoldLabel = value; }
        }

        private string _QuizFoldLabel;

        [LocalizedString(DefaultValue = "Quit")]
        public string QuizQuitLabel
        {
            get { return _QuizQuitLabel; }
            set { _QuizQuitLabel = value; }
        }

        private string _QuizQuitLabel;

        /// <summary>
        /// This is the only tooltip text in the class; all other properties are headings,
        /// descriptions or labels.
        /// </summary>
        [LocalizedString(DefaultValue = "Click to add player notes")]
        public string PlayerNotesToolTip { get; set; }
        
        #region ILocalizable Members

        /// <summary>
        /// Both ILocalizable hooks have empty bodies, so calling them in any order or any number of
        /// times changes no state of this object.
        /// </summary>
        public void OnBeginLocalize()
        {
            
        }

        public void OnEndLocalize()
        {
           
        }

        #endregion
    }
}
