/*
 * Generates random poker quiz hands in which the hero must choose between playing on (push or
 * call) and giving up (check or fold), then grades the user's answer against the analysed
 * recommendation. The constructor repeats a build loop: it resets the game, then picks a player
 * count, chip total, blind level, hero seat and stacks. It then invents the actions of the players
 * seated before the hero and filters the result against the quiz options. Last, it searches the
 * hand ranking for hole cards whose edge falls in a band set by difficulty and a randomly chosen
 * target answer. Any failed check or exception costs one attempt, and the constructor throws once
 * the attempt limit is spent. Every random draw comes from one static generator, and the
 * tournament structure is looked up once per instance and cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using log4net;
using SitNGoWizard.OpponentModel;
using SitNGoWizard.General;
using SitNGoWizard.Poker;

namespace SitNGoWizard
{
    /// <summary>
    /// Holds one generated quiz hand: the constructor fills the inherited game state with generated
    /// values, and Status grades the user's answer against it.
    /// </summary>
    public class QuizGame : Game
    {
        /// <summary>
        /// Besides logging, its debug setting cuts the constructor's attempt limit from
        /// MAX_ATTEMPTS to 100.
        /// </summary>
        static readonly ILog log = LogManager.GetLogger(typeof(QuizGame));
        /// <summary>
        /// Upper bound on build attempts in the constructor when debug logging is off; reaching it
        /// makes the constructor throw.
        /// </summary>
        private const int MAX_ATTEMPTS = 20000;

        /// <summary>
        /// Static, so the first constructor call seeds it and every later QuizGame shares it; all
        /// seat, stack, blind, action and hand draws come from it.
        /// </summary>
        private static Random s_random = null;
        /// <summary>
        /// The user's answer; None means not yet answered, which is what ActiveQuizGame tests.
        /// </summary>
        private Action.ActionType m_userActionType;
        private Options m_quizOptions;
        /// <summary>
        /// Reason the latest check failed during the current build attempt; it is cleared at the
        /// start of each attempt and logged in the loop's finally block.
        /// </summary>
        private string m_errorMessage;
        /// <summary>
        /// Filled on the first read of TournamentStructure and never cleared, so every build
        /// attempt of one instance reuses the same structure.
        /// </summary>
        private TournamentStructure _tournamentStructure;
        /// <summary>
        /// Chips in play for the current attempt; InitializeTotalChipcount chooses it, and
        /// InitializeBlinds and InitializePlayerStacks read it.
        /// </summary>
        private int _totalChipCount;

        public Options QuizOptions{
            get{ return m_quizOptions; }
        }
        /// <summary>
        /// Setting the answer also writes it into the hero's action through SetHeroAction, so
        /// Recommendation afterwards starts from the user's choice rather than from None.
        /// </summary>
        public Action.ActionType UserActionType{
            get{
                return m_userActionType;
            }
            set{
                m_userActionType = value;
                SetHeroAction( value );
            }
        }

        /// <summary>
        /// Grades the answer by which side of Call it falls on in the ActionType ordering, not by
        /// exact value: two values both at or above Call count as a match, as do two values both
        /// below it. An unanswered game reports None.
        /// </summary>
        public override StatusDefs Status{
            get{
                StatusDefs status = StatusDefs.None;
                if( Action.ActionType.None == UserActionType )
                    status = StatusDefs.None;
                else if( ((Action.ActionType.Call <= UserActionType) && (Action.ActionType.Call <= Recommendation)) ||
                            ((Action.ActionType.Call > UserActionType) && (Action.ActionType.Call > Recommendation)) )
                    status = StatusDefs.Success;
                else
                    status = StatusDefs.Error;
                return status;
            }
        }
        /// <summary>
        /// Compares the push-minus-fold equity difference with the hero's edge, both rounded to
        /// four places, and turns the result into an action. The branch depends on the hero's
        /// current action: Check/Fold can be promoted, Call/Push can be demoted, and anything else,
        /// such as the None set after construction, gets a plain Push or Fold.
        /// </summary>
        public override Action.ActionType Recommendation {
            get {
                // Without analysis there is nothing to compare, so no recommendation is given.
                if( !CanAnalyze )
                    return Action.ActionType.None;
                Action.ActionType recommendationType = Hero.Action.Type;
                // Rounding both sides to four places lets nearly equal values tie; for example, a
                // difference of 0.01234 and an edge of 0.01226 both become 0.0123.
                double heroEdge = Math.Round( Hero.HeroEdge, 4, MidpointRounding.AwayFromZero );
                double eqDifference = EquityPush - EquityFold;
                eqDifference = Math.Round( eqDifference, 4, MidpointRounding.AwayFromZero );
                switch( Hero.Action.Type ){
                    case Action.ActionType.Check:
                    case Action.ActionType.Fold:
                        // A tie favours playing on here: the recommendation becomes Call when the
                        // hero may call, otherwise Push.
                        if( eqDifference >= heroEdge )
                            recommendationType = Hero.AllowCall ? Action.ActionType.Call : Action.ActionType.Push;
                        break;
                    case Action.ActionType.Call:
                    case Action.ActionType.Push:
                        // A difference strictly below the edge demotes the answer to Check when
                        // the hero may check, otherwise to Fold.
                        if( eqDifference < heroEdge )
                            recommendationType = Hero.AllowCheck ? Action.ActionType.Check : Action.ActionType.Fold;
                        break;
                    default:
                         // Here a tie gives Fold because the test is strictly greater, unlike the
                         // Check/Fold branch, where a tie promotes the action.
                         if( eqDifference > heroEdge )
                            recommendationType = Action.ActionType.Push;
                        else
                            recommendationType = Action.ActionType.Fold;
                       break;
                }
                return recommendationType;
            }
        }

        /// <summary>
        /// Decides from the quizReviewMode option whether this hand is shown again: always, never,
        /// or only when the grade is not Success, which includes unanswered games.
        /// </summary>
        public bool NeedsReview{
            get{
                bool needsReview = false;
                switch( (Options.ReviewModeEnum)QuizOptions["quizReviewMode"] ){
                    case Options.ReviewModeEnum.IncorrectAnswers:
                        needsReview = ( StatusDefs.Success != this.Status );
                        break;
                    case Options.ReviewModeEnum.AllHands:
                        needsReview = true;
                        break;
                    case Options.ReviewModeEnum.NoReview:
                    default:
                        break;
                }
                return needsReview;
            }
        }

        /// <summary>
        /// True while no answer has been given; ToOutputElement uses it to lock the table and hide
        /// everything but the players.
        /// </summary>
        public bool ActiveQuizGame{
            get{
                return ( Action.ActionType.None == m_userActionType );
            }
        }

        /// <summary>
        /// Counts Success grades over every game in the tournament's list except the last entry.
        /// </summary>
        public int PreviousCorrectAnswerCount{
            get{
                int count = 0;
                for( int index = 0; index < Tournament.Games.Count - 1; index++ ){
                    Game prevGame = Tournament.Games[ index ] as Game;
                    if( StatusDefs.Success == prevGame.Status )
                        ++count;
                }
                return count;
            }
        }
        /// <summary>
        /// Uses the same exclusion as PreviousCorrectAnswerCount; it is -1 for an empty list, which
        /// CreateUIElement guards against by requiring a positive count.
        /// </summary>
        public int PreviousGameCount{
            get{
                return( Tournament.Games.Count - 1 );
            }
        }

        /// <summary>
        /// Copies the answer and the quiz options from the source game on top of the base copy.
        /// </summary>
        public QuizGame( QuizGame game )
            : base( game ){
            m_userActionType = game.UserActionType;
            m_quizOptions    = game.QuizOptions;
        }

        /// <summary>
        /// Builds a random hand that fits the quiz options, retrying the whole setup until every
        /// check passes; if the attempt limit is reached, it throws.
        /// </summary>
        public QuizGame( IPokerSiteManager pokerSiteManager, Options appOptions, Options quizOptions, int previousCorrectAnswerCount, int previousGameCount )
            : base( pokerSiteManager, appOptions ){
            log.Debug( "Start new QuizGame" );
            // The shared generator is created only once per process, on the first quiz game.
            if( null == s_random ){
                long tick = DateTime.Now.Ticks;
                long rem;
                Math.DivRem( 145, 92, out rem );
                // The remainder of the tick count divided by Int32.MaxValue lies in 0 to
                // Int32.MaxValue-1, so casting it to int for the seed cannot overflow.
                Math.DivRem( tick, Int32.MaxValue, out rem );
                s_random = new Random( (int)rem );
            }
            m_quizOptions = quizOptions;
            m_userActionType = Action.ActionType.None;
            m_errorMessage = string.Empty;

            //Get Tournament Structure
            string pokerSiteId                 = QuizOptions["quizPokerSite"].ToString();
            // The structures of the configured site are searched for one whose display string
            // equals the quizTournamentStructure option.
            List<TournamentStructure> structureList = this.PokerSiteManager.GetTournamentStructures( pokerSiteId );
            string tournamentStructureId       = QuizOptions["quizTournamentStructure"].ToString();
            string actualTournamentStructureId = string.Empty;
            // The first exact match supplies the site and ID and ends the search. With no match,
            // the ID stays empty unless the site option was empty; in that case the first listed
            // structure supplies both, because its SiteID then makes pokerSiteId non-empty for
            // later entries.
            foreach( TournamentStructure ts in structureList ){
                if( ts.ToString() == tournamentStructureId ){
                    pokerSiteId = ts.SiteID;
                    actualTournamentStructureId = ts.ID;
                    break;
                }
                else if( string.Empty == pokerSiteId ){
                    pokerSiteId = ts.SiteID;
                    actualTournamentStructureId = ts.ID;
                }
            }

            //Initialize other properties
            Answer limitAnswer = (s_random.Next( 2 ) == 0 ? Answer.Push : Answer.Fold);
            // With debug logging on, only 100 attempts are made.
            int attempts = 0, maxAttempts = (log.IsDebugEnabled ? 100 : MAX_ATTEMPTS);
            for( ; attempts < maxAttempts; attempts++ ){
                try{
                    // Past half the limit, the required answer flips on every attempt, so late
                    // attempts alternate between asking for a Push hand and a Fold hand; with
                    // 20000 attempts, this starts at attempt index 10001.
                    if( attempts > maxAttempts/2 )
                        limitAnswer = ((Answer.Push == limitAnswer) ? Answer.Fold : Answer.Push);
                    m_errorMessage = string.Empty;
                    // Each attempt resets the game and then sets its identity, site, structure and
                    // equity flag again before generating players.
                    this.Reset( pokerSiteManager, appOptions );
                    this.TournamentID = "Quiz";
                    this.Description = "Quiz Game";
                    this.HeroHoleCards[ 0 ] = "6s";
                    this.HeroHoleCards[ 1 ] = "6d";
                    this.SiteID = pokerSiteId;
                    this.TournamentStructureID = actualTournamentStructureId;
                    // The chip-equity flag is set or cleared on every attempt from
                    // quizEquityModel; when it is set, InitializeHoleCards scales its edge band by
                    // the total stacks.
                    if( Options.QuizEquityModelEnum.Chip == (Options.QuizEquityModelEnum)m_quizOptions[ "quizEquityModel" ] )
                        this.Flags |= GameFlags.ChipEquityModel;
                    else
                        this.Flags &= ~GameFlags.ChipEquityModel;
                    // Players must exist before actions are drawn, actions must exist before
                    // Validate checks and adjusts them, and the adjusted actions must be in place
                    // before InitializeHoleCards analyses hands against them.
                    InitializePlayers();
                    if( !InitializePlayerActions() ){
                        continue;
                    }
                    // Validate leaves its reason in m_errorMessage; it is logged here and again in
                    // the finally block.
                    if( !Validate() ){
                        log.DebugFormat( "Validate failed" );
                        log.Debug( m_errorMessage );
                        continue;
                    }
                    // Rejects spots where the hero cannot take the kind of action the
                    // quizHeroAction option asks for.
                    if( !IsHeroActionValid() ){
                        continue;
                    }
                    // Chooses the hero's cards so the hand's edge lands in the band for the target
                    // answer, and fails when the ranking offers no such stretch in this spot.
                    if( !InitializeHoleCards( limitAnswer ) ){
                         continue;
                    }
                    // The last analysis run by InitializeHoleCards must end normally and without a
                    // hand-value conflict warning.
                    if( Game.AnalysisErrorType.Normal != this.AnalysisError ){
                        continue;
                    }
                    if( 0 < (Game.HandAnalysisWarning.HandValueConflict & this.AnalysisWarningFlags) ){
                        continue;
                    }
                    // Only a fully accepted attempt leaves the loop here, so attempts stays below
                    // maxAttempts.
                    break;
                }
                catch( Exception ex ){
                    log.Debug( ex.Message );
                    log.Debug( ex.StackTrace );
                    continue;
               }
                finally{
                    if( string.Empty != m_errorMessage )
                      log.Debug( m_errorMessage );
                }
            }
            // Reaching the limit means no attempt broke out of the loop.
            if( maxAttempts <= attempts ){
                throw new Exception( "Failed to create new QuizGame" );
            }
            // SetPlayerActions left the hero on Fold; setting None sends Recommendation to its
            // plain Push-or-Fold branch until the user answers.
            Hero.Action.Type = Action.ActionType.None;
        }

        /// <summary>
        /// Stores the user's answer as the hero's action; any type at or above Call commits the
        /// whole stack, while lower types keep the current amount.
        /// </summary>
        public void SetHeroAction( Action.ActionType actionType ){
            Hero.Action.Type = actionType;
            if( Action.ActionType.Call <= actionType ){
                Hero.Action.Amount = Hero.Stack;
            }
            return;
        }

        /// <summary>
        /// Adds the grade to the base XML. While the hand is unanswered, it also locks editing,
        /// drops the warning attribute, strips every child except Players and appends the QuizUI
        /// element.
        /// </summary>
        public override XmlElement ToOutputElement(XmlDocument doc)
        {
            XmlElement rootElement = base.ToOutputElement( doc );
            rootElement.SetAttribute( Attr.status.ToString(), Status.ToString() );
            if( ActiveQuizGame ){
                rootElement.SetAttribute( Attr.editable.ToString(), false.ToString() );
                if( rootElement.HasAttribute( Attr.warning.ToString() ) ){
                    rootElement.RemoveAttribute( Attr.warning.ToString() );
                }
                // Each player entry under Players is also marked non-editable.
                foreach( XmlElement element in rootElement.ChildNodes ){
                    if( element.Name == Elem.Players.ToString() ){
                        foreach( XmlElement playerElement in element.ChildNodes ){
                            playerElement.SetAttribute( Attr.editable.ToString(), false.ToString() );
                        }
                    }
                }
                // Each pass removes one non-Players child and leaves the foreach before the list
                // changes under it; passes repeat until a single child is left.
                while( rootElement.ChildNodes.Count > 1 ){
                    foreach( XmlElement element in rootElement.ChildNodes ){
                        if( Elem.Players.ToString() != element.Name ){
                            rootElement.RemoveChild( element );
                            break;
                        }
                    }
                }
                // The UI block is appended after the stripping, so it is not removed along with
                // the other children.
                XmlElement uiElement = CreateUIElement( doc );
                if( null != uiElement )
                    rootElement.AppendChild( uiElement );
            }
            return rootElement;
        }

        /// <summary>
        /// Builds the QuizUI element, which holds the running score and the answer buttons the hero
        /// may use.
        /// </summary>
        private XmlElement CreateUIElement( XmlDocument doc ){
            XmlElement uiElement = doc.CreateElement( "QuizUI" );
            // The score covers earlier games only; for example, 7 correct of 9 gives a score of
            // 7/9 and a scorePercentage of 77.8, and with no earlier games the percentage is 0.
            uiElement.SetAttribute( "score", string.Format( "{0}/{1}", PreviousCorrectAnswerCount, PreviousGameCount ) );
            uiElement.SetAttribute( "scorePercentage", string.Format( "{0:0.0}", (0 < PreviousGameCount )? 100.0 * PreviousCorrectAnswerCount/PreviousGameCount : 0 ) );
            int allowActionCount = 0;
            Action.ActionType allowType = Hero.AllowableActions;
            // Push takes precedence over Call, so at most one of allowPush and allowCall is
            // written.
            if( Action.ActionType.Push == (Action.ActionType.Push & allowType) ){
                uiElement.SetAttribute( "allowPush", true.ToString() );
                allowActionCount++;
            }
            else if( Action.ActionType.Call == (Action.ActionType.Call & allowType) ){
                uiElement.SetAttribute( "allowCall", true.ToString() );
                allowActionCount++;
            }
            // Exactly one of allowCheck and allowFold is always written, so the UI offers one
            // passive answer, plus an aggressive one when Push or Call is allowed.
            if( Action.ActionType.Check == (Action.ActionType.Check & allowType) ){
                uiElement.SetAttribute( "allowCheck", true.ToString() );
                allowActionCount++;
            }
            else{
                uiElement.SetAttribute( "allowFold", true.ToString() );
                allowActionCount++;
            }
            return uiElement;
        }

        /// <summary>
        /// Checks the generated spot against the quiz options and returns false, with a reason in
        /// m_errorMessage, on the first failure. Along the way it resizes earlier players' bets and
        /// pulls opponents' open and call ranges into the configured limits, so it changes the game
        /// as well as testing it.
        /// </summary>
        private bool Validate(){
            log.Debug( "Starts" );
            int blindMin;
            // "Any" disables the bound; otherwise the level string is parsed to a big blind and
            // compared with ActualBigBlind.
            if( "Any" != QuizOptions[ "quizBlindLevelMin" ].ToString() ){
                blindMin = TournamentStructure.Level.ParseBigBlind( QuizOptions[ "quizBlindLevelMin" ].ToString() );
                if( this.ActualBigBlind < blindMin ){
                    m_errorMessage = string.Format( "Validate: BigBlind ({0}) < bigBlindMin ({1})", this.ActualBigBlind, blindMin );
                    return false;
                }
            }
            log.Debug( "2" );
            int blindMax;
            if( "Any" != QuizOptions[ "quizBlindLevelMax" ].ToString() ){
                blindMax = TournamentStructure.Level.ParseBigBlind( QuizOptions[ "quizBlindLevelMax" ].ToString() );
                if( this.ActualBigBlind > blindMax ){
                    m_errorMessage = string.Format( "Validate: BigBlind ({0}) > bigBlindMax ({1})", this.ActualBigBlind, blindMax );
                    return false;
                }
            }
            log.Debug( "3" );
            int heroIndex = Hero.Index;
            // Any setting other than Any needs at least one opponent to act before the hero, so a
            // hero in seat 0 is rejected.
            if( (Options.OpponentPreviousActionEnum)this.QuizOptions[ "quizOpponentPreviousAction" ] != Options.OpponentPreviousActionEnum.Any ){
                if( 0 == heroIndex ){
                    m_errorMessage = string.Format( "Validate: needs previous action but hero is first to act" );
                    return false;
                }
            }
            log.Debug( "4" );
            // Runs before ValidateHeroActions, so the hero's allowable actions are read only after
            // the earlier players' amounts have been adjusted.
            if( !ValidateAndFixPlayerActions() ){
                m_errorMessage = string.Format( "Validate: ValidateAndFixPlayerActions failed" );
                return false;
            }
            if( !ValidateHeroActions() ){
                m_errorMessage = string.Format( "Validate: ValidateHeroActions failed" );
                return false;
            }


            // Tallies the actions taken before the hero; the counts are used afterwards to test
            // quizOpponentPreviousAction.
            int limperCount = 0, callerCount = 0, raiserCount = 0, pusherCount = 0;
            log.DebugFormat( "before validating players" );
            log.Debug( "5" );
            for( int index = 0; index < Players.Count; index++ ){
                log.DebugFormat( "index={0}", index );
                Player player = (Player)Players[ index ];
                log.DebugFormat( "{0}: stack={1}, action={2}", player.ID, player.Stack, player.Action.ToString() );
                // Stacks are measured in big blinds and cut to an int, so 1.9 counts as 1, while
                // 0.9 counts as 0 and fails the next check.
                int stackBB = (int)ChipsToBigBlinds( player.Stack );
                log.Debug( "5a" );
                if( 1 > stackBB ){
                    m_errorMessage = string.Format( "Validate: stackBB({0}) < 1", stackBB );
                    return false;
                }
                // The hero is held only to the hero stack range; the checks below apply to
                // opponents.
                if( index == heroIndex ){
                    log.Debug( "5b" );
                    if( stackBB < (int)QuizOptions[ "quizHeroStackMin" ] ||
                        stackBB > (int)QuizOptions[ "quizHeroStackMax" ] ){
                        m_errorMessage = string.Format( "Validate: hero stackBB({0}) out of range", stackBB );
                        return false;
                    }
                    continue;
                }
                log.Debug( "5c" );
                if( stackBB < (int)QuizOptions[ "quizOpponentStackMin" ] ||
                    stackBB > (int)QuizOptions[ "quizOpponentStackMax" ] ){
                    m_errorMessage = string.Format( "Validate: opponent stackBB({0}) out of range", stackBB );
                    return false;
                }
                log.Debug( "5d" );
                // Ranges are pulled into the configured [min, max] by replacing them with a new
                // HandRange at the bound; a negative IncludeRange is left untouched.
                if( null != player.OpenRange){
                    log.Debug( "5e" );
                    double openRangeMin = (double)QuizOptions[ "quizOpponentOpenRangeMin" ];
                    if( 0 <= player.OpenRange.IncludeRange && player.OpenRange.IncludeRange < openRangeMin ){
                        player.OpenRange = new HandRange( openRangeMin );
                    }
                    double openRangeMax = (double)QuizOptions[ "quizOpponentOpenRangeMax" ];
                    if( 0 <= player.OpenRange.IncludeRange && player.OpenRange.IncludeRange > openRangeMax ){
                        player.OpenRange = new HandRange( openRangeMax );
                    }
                }
                if( null != player.CallRange){
                    log.Debug( "5f" );
                    double callRangeMin = (double)QuizOptions[ "quizOpponentCallRangeMin" ];
                    if( 0 <= player.CallRange.IncludeRange && player.CallRange.IncludeRange < callRangeMin ){
                        player.CallRange = new HandRange( callRangeMin );
                    }
                    double callRangeMax = (double)QuizOptions[ "quizOpponentCallRangeMax" ];
                    if( 0 <= player.CallRange.IncludeRange && player.CallRange.IncludeRange > callRangeMax ){
                        player.CallRange = new HandRange( callRangeMax );
                    }
                }
                log.Debug( "5e" );
                // Only players seated before the hero have acted, so only they are tallied.
                if( index < heroIndex ){
                    log.Debug( "5f" );
                    switch( player.Action.Type ){
                        case Action.ActionType.None:
                            m_errorMessage = string.Format( "Validate: player action is None" );
                            return false;
                        case Action.ActionType.Fold:
                            continue;
                        case Action.ActionType.Check:
                            continue;
                        case Action.ActionType.Call:
                            // A call counts as a limp while no raise or push has come before it,
                            // and otherwise as a call of that bet.
                            if( 0 == raiserCount && 0 == pusherCount )
                                limperCount++;
                            else{
                                callerCount++;
                            }
                            continue;
                        // Reraise is not listed, so it is neither counted nor rejected here.
                        case Action.ActionType.Raise:
                        case Action.ActionType.RaiseTo:
                            raiserCount++;
                            continue;
                        case Action.ActionType.Push:
                            pusherCount++;
                            continue;
                    }
                }
            }
            log.DebugFormat( "after validating players");
            // Any, Fold and unlisted values put no limit on the tally. The other settings reject
            // the counts their name excludes; LimpRaiseOrFold rules out only pushes, so calls of a
            // raise pass.
            switch( (Options.OpponentPreviousActionEnum)QuizOptions[ "quizOpponentPreviousAction" ] ){
                case Options.OpponentPreviousActionEnum.Any:
                default:
                    break;
                case Options.OpponentPreviousActionEnum.LimpOrFold:
                    if( 0 < raiserCount || 0 < pusherCount ){
                        m_errorMessage = string.Format( "Validate: LimpOrFold: limper={0}, caller={1}, raiser={2}, pusher={3}", limperCount, callerCount, raiserCount, pusherCount );
                        return false;
                    }
                    break;
                case Options.OpponentPreviousActionEnum.LimpRaiseOrFold:
                    if( 0 < pusherCount ){
                        m_errorMessage = string.Format( "Validate: LimpRaiseOrFold: limper={0}, caller={1}, raiser={2}, pusher={3}", limperCount, callerCount, raiserCount, pusherCount );
                        return false;
                    }
                    break;
                case Options.OpponentPreviousActionEnum.RaiseOrFold:
                    if( 0 < limperCount || 0 < callerCount || 0 < pusherCount){
                        m_errorMessage = string.Format( "Validate: RaiseOrFold: limper={0}, caller={1}, raiser={2}, pusher={3}", limperCount, callerCount, raiserCount, pusherCount );
                        return false;
                    }
                    break;
                case Options.OpponentPreviousActionEnum.PushOrFold:
                    if( 0 < limperCount || 0 < callerCount || 0 < raiserCount){
                        m_errorMessage = string.Format( "Validate: PushOrFold: limper={0}, caller={1}, raiser={2}, pusher={3}", limperCount, callerCount, raiserCount, pusherCount );
                        return false;
                    }
                    break;
            }
            log.Debug( "returns true" );
            return true;
        }


        /// <summary>
        /// Looks up the structure by SiteID and TournamentStructureID on first use, falling back to
        /// the site's default when the lookup returns null; afterwards the cached value is returned
        /// even if those IDs change.
        /// </summary>
        private TournamentStructure TournamentStructure{
            get{
                if( null == _tournamentStructure ){
                    _tournamentStructure = PokerSiteManager.GetTournamentStructure( SiteID, TournamentStructureID );
                    if( null == _tournamentStructure )
                        _tournamentStructure = PokerSiteManager.GetDefaultTournamentStructure( SiteID, this.Options );
                }
                return _tournamentStructure;
            }
        }
        private int TotalChipCount{
            get{
                return _totalChipCount;
            }
            set{
                _totalChipCount = value;
            }
        }
        
        /// <summary>
        /// With one or two tables, or under the chip equity model, the total is players per table
        /// times starting chips times tables. With more tables, a random total is drawn from
        /// [players×chips×(tables−2), players×chips×(tables−1)); for example, 10 players, 1500
        /// chips and 3 tables give 15000 to 29999.
        /// </summary>
        private void InitializeTotalChipcount(){
            TournamentStructure ts = this.TournamentStructure;
            int tableCount = ts.StartingTableCount;
            if( 1 == ts.StartingTableCount ||
                Options.QuizEquityModelEnum.Chip == (Options.QuizEquityModelEnum)QuizOptions[ "quizEquityModel" ] ){
                this.TotalChipCount = ts.PlayerCount * ts.ChipCount * ts.StartingTableCount;
            }
            else if( 2 == ts.StartingTableCount ){
                this.TotalChipCount = ts.PlayerCount * ts.ChipCount * ts.StartingTableCount;
            }
            else{
                int lowChipCount = ts.PlayerCount * ts.ChipCount * (ts.StartingTableCount -  2);
                int highChipCount = ts.PlayerCount * ts.ChipCount * (ts.StartingTableCount - 1);
                this.TotalChipCount = s_random.Next( lowChipCount, highChipCount );
            }
        }

        /// <summary>
        /// Splits TotalChipCount into one stack per seat. The hero gets its minimum plus a random
        /// 1–99% of the chips above it; each opponent but the last takes a random share of what
        /// remains, clamped to the opponent bounds, and the last opponent takes the rest. Up to 100
        /// tries are made; if none succeeds, the last try's stacks are returned and Validate's
        /// stack-range checks judge them.
        /// </summary>
        private int[] InitializePlayerStacks( int playerCount, int heroIndex ){
            TournamentStructure ts = this.TournamentStructure;
            // Minimums are big blinds from the options times ActualBigBlind, so InitializeBlinds
            // must have run; both upper limits are the whole chip total.
            int heroMinimum = ActualBigBlind * (int)QuizOptions[ "quizHeroStackMin" ];
            int heroLimit = TotalChipCount;
            int opponentMinimum = ActualBigBlind * (int)QuizOptions[ "quizOpponentStackMin" ];
            int opponentLimit = TotalChipCount;
            int[] playerStacks = new int[ playerCount ];
            int attempts = 0;
            bool success = false;
            while( !success && 100 > attempts ){
                success = true;
                // Clamping keeps the random fraction between 0.01 and 0.99 before it scales the
                // hero's share.
                double gain = Util.Clamp( s_random.NextDouble(), 0.01, 0.99 );
                playerStacks[ heroIndex ] = heroMinimum + (int)((heroLimit-heroMinimum) * gain);
                int opponentChips = TotalChipCount - playerStacks[ heroIndex ];
                // remainder counts opponents still to be dealt a stack; the hero's seat skips the
                // decrement by way of continue.
                int remainder = playerCount - 1;
                for( int index = 0; success && index < playerCount; index++ ){
                    if( index == heroIndex ){
                        continue;
                    }
                    else if( 1 < remainder ){
                        gain = Util.Clamp( s_random.NextDouble(), 0.01, 0.99 );
                        double chipsRate = Util.Bias( (double)1.0/((double)playerCount - index), Util.Gain( 0.2, gain ) );
                        playerStacks[index] = (int)( opponentChips * chipsRate );
                        if( playerStacks[ index ] < opponentMinimum )
                            playerStacks[ index ] = opponentMinimum;
                        else if( playerStacks[ index ] > opponentLimit )
                            playerStacks[ index ] = opponentLimit;
                        playerStacks[ index ] = playerStacks[ index ];
                        opponentChips -= playerStacks[ index ];
                    }
                    else{
                        if( opponentMinimum <= opponentChips )
                            playerStacks[ index ] = opponentChips;
                        else
                            success = false;
                    }
                    // Any stack outside the bounds fails the try, and the loop condition then
                    // stops dealing the remaining seats.
                    if( ( playerStacks[ index ] < opponentMinimum || playerStacks[ index ] > opponentLimit ) ){
                        success = false;
                    }
                    remainder--;
                }
                attempts++;
                // Rounding can change the sum, so the try counts only if the rounded stacks still
                // add up to exactly TotalChipCount.
                if( success ){
                    RoundOffStacks( playerStacks, TotalChipCount );
                    int testTotalChipCount = 0;
                    foreach( int stack in playerStacks ){
                        testTotalChipCount += stack;
                    }
                    success = testTotalChipCount == TotalChipCount;
                }
            }
            return playerStacks;
        }

        /// <summary>
        /// Rounds each stack to the quizStackRoundOff step and carries each rounding error into the
        /// next stack. With step 25, stacks 1510, 1490 and 3000 become 1500 (carry 10), 1500
        /// (1490+10 rounds to 1500, carry 0) and 3000, keeping the total at 6000; an error left
        /// after the last stack is not carried, and the caller's sum check catches it.
        /// </summary>
        private void RoundOffStacks( int[] stacks, int totalChipCount ){
            int remainder = 0;
            for( int index = 0; index < stacks.Length; index++ ){
                int roundOff = RoundOffStack( stacks[ index ] + remainder );
                remainder += (stacks[ index ] - roundOff);
                stacks[ index ] = roundOff;
            }
            return;
        }
        /// <summary>
        /// Rounds to the nearest multiple of quizStackRoundOff, with halves going up, but never
        /// below one step; a step of 0 leaves the stack unchanged. With step 100, 1249 gives 1200,
        /// 1250 gives 1300, and 30 gives 0, which is raised to 100.
        /// </summary>
        private int RoundOffStack( int stack ){
            int roundOff = (int)QuizOptions["quizStackRoundOff"];
            if( 0 == roundOff )
                return stack;
            int result = ((stack + roundOff/2)/roundOff)*roundOff;
            if( result < roundOff )
                result = roundOff;
            return result;
        }

        /// <summary>
        /// Creates the players for one attempt. Call order matters: the chip total feeds the blind
        /// choice, the blinds must be in place before stack minimums are computed from
        /// ActualBigBlind, and the hero seat must be known before the stacks are split.
        /// </summary>
        private void InitializePlayers(){
            int playerMin = (int)QuizOptions[ "quizMinimumPlayers" ];
            int playerMax = (int)QuizOptions[ "quizMaximumPlayers" ];
            // Random.Next excludes its upper bound, hence the +1 that lets quizMaximumPlayers be
            // drawn.
            int playerCount = s_random.Next( playerMin, playerMax + 1 );
            InitializeTotalChipcount();
            InitializeBlinds( playerCount );
            int heroIndex = GetHeroIndex( playerCount );
            int[] playerStacks = InitializePlayerStacks( playerCount, heroIndex );
            for( int index = 0; index < playerCount; index++ ){
                // Seats are numbered from 1 while Index is zero-based; list order is acting order,
                // with the blinds at the end.
                Player player = this.AddPlayer( string.Empty, index + 1, playerStacks[ index ] );
                player.Index = index;
                if( index == heroIndex ){
                    HeroPlayerID = player.ID;
                }
                else if( "Random" == QuizOptions[ "quizOpponentModel" ].ToString() ){
                    List<string> modelNames = OpponentModelManager.Instance.OpponentModelNames;
                    int modelIndex = s_random.Next( 0, modelNames.Count );
                    player.OpponentModelName = modelNames[ modelIndex ];
                }
                else{
                    player.OpponentModelName = QuizOptions[ "quizOpponentModel" ].ToString();
                }
            }
            //assign player ids and blinds
            AutoRenamePlayers();
            ((Player)Players[ heroIndex ]).ID = "Hero";
            // Renaming replaces the IDs, so the hero ID is read again after the hero entry is
            // renamed to Hero.
            HeroPlayerID = ((Player)Players[ heroIndex ]).ID;
            // Seats by index: 0 acts first, the last two are the small and big blind, and the seat
            // before the small blind is the button; in a 6-player game, that gives button 3, small
            // blind 4 and big blind 5.
            FirstToActPlayerID = ((Player)Players[ 0 ]).ID;
            // Heads-up, there is no seat before the small blind, so the small blind is also the
            // button.
            if( 2 < this.Players.Count ){
                ButtonPlayerID = ((Player)Players[ playerCount - 3 ]).ID;
            }
            else{
                ButtonPlayerID = ((Player)Players[ playerCount - 2 ]).ID;
            }
            SmallBlindPlayerID = ((Player)Players[ playerCount - 2 ]).ID;
            BigBlindPlayerID = ((Player)Players[ playerCount - 1 ]).ID;
        }

        /// <summary>
        /// Maps the quizHeroPosition option to a seat index counted back from the blinds at the end
        /// of the list; for fixed positions, the result stays 0 when the table is too small for
        /// that seat.
        /// </summary>
        private int GetHeroIndex( int playerCount ) {
            int heroIndex = 0;
            switch( (Options.HeroPositionEnum)QuizOptions[ "quizHeroPosition" ] ){
                case Options.HeroPositionEnum.Any:
                default:
                    // With no position set, the hero-action option narrows the range: PushOnly
                    // leaves out the last seat, the big blind; CallOnly leaves out seat 0;
                    // PushOrCall allows any seat; and another value leaves index 0.
                    switch( (Options.HeroActionEnum)QuizOptions[ "quizHeroAction" ] ){
                        case Options.HeroActionEnum.PushOrCall:
                            heroIndex = s_random.Next( 0, playerCount );
                            break;
                        case Options.HeroActionEnum.PushOnly:
                            heroIndex = s_random.Next( 0, playerCount - 1 );
                            break;
                        case Options.HeroActionEnum.CallOnly:
                            heroIndex = s_random.Next( 1, playerCount );
                            break;
                    }
                    break;

                case Options.HeroPositionEnum.UnderTheGun:
                    heroIndex = 0;
                    break;

                case Options.HeroPositionEnum.CutOff:
                    if( 4 <= playerCount )
                        heroIndex = playerCount - 4;
                    break;

                case Options.HeroPositionEnum.Button:
                    if( 3 <= playerCount )
                        heroIndex = playerCount - 3;
                    break;

                case Options.HeroPositionEnum.SmallBlind:
                    if( 2 <= playerCount )
                        heroIndex = playerCount - 2;
                    break;
                case Options.HeroPositionEnum.BigBlind:
                    if( 2 <= playerCount )
                        heroIndex = playerCount - 1;
                    break;

                // Early means the first one, two or three seats, depending on table size; for
                // example, 5 to 7 players give seat 0 or 1.
                case Options.HeroPositionEnum.Early:
                    if( 4 >= playerCount ){
                        heroIndex = 0;
                    }
                    else if( 7 >= playerCount ){
                        heroIndex = s_random.Next( 0, 2 );
                    }
                    else{
                        heroIndex = s_random.Next( 0, 3 );
                    }
                    break;
                // Middle seats come from a table keyed on player count, with Random.Next's upper
                // bound exclusive: 7 players give seats 1 to 3, and 10 or more give 2 to 5.
                case Options.HeroPositionEnum.Middle:
                    switch( playerCount ){
                        case  2:
                        case  3:
                            heroIndex = 0;
                            break;
                        case  4:
                        case  5:
                            heroIndex = 1;
                            break;
                        case  6:
                            heroIndex = s_random.Next( 1, 3 );
                            break;
                        case  7:
                            heroIndex = s_random.Next( 1, 4 );
                            break;
                        case  8:
                            heroIndex = s_random.Next( 2, 4 );
                            break;
                        case  9:
                            heroIndex = s_random.Next( 2, 5 );
                            break;
                        case 10:
                        default:
                            heroIndex = s_random.Next( 2, 6 );
                            break;
                    }
                    break;
                // Late seats by player count; for 9 players, Next(4, 7) gives 4, 5 or 6, the last
                // of which is the button.
                case Options.HeroPositionEnum.Late:
                    switch( playerCount ){
                        case  2:
                        case  3:
                            heroIndex = 0;
                            break;
                        case  4:
                            heroIndex = 1;
                            break;
                        case  5:
                            heroIndex = s_random.Next( 1, 3 );
                            break;
                        case  6:
                            heroIndex = s_random.Next( 2, 4 );
                            break;
                        case  7:
                            heroIndex = s_random.Next( 3, 5 );
                            break;
                        case  8:
                            heroIndex = s_random.Next( 3, 6 );
                            break;
                        case  9:
                            heroIndex = s_random.Next( 4, 7 );
                            break;
                        case 10:
                        default:
                            heroIndex = s_random.Next( 5, 8 );
                            break;
                    }
                    break;
            }
            return heroIndex;
        }

        /// <summary>
        /// Picks a random level of the structure inside the blind bounds from the options, after
        /// tightening those bounds against the average stack.
        /// </summary>
        private void InitializeBlinds( int playerCount ){
            log.DebugFormat( "playerCount={0}", playerCount );
            TournamentStructure ts = this.TournamentStructure;
            log.DebugFormat( "ts={0}", ts.ID );
            int bigBlindMin = TournamentStructure.Level.ParseBigBlind( QuizOptions[ "quizBlindLevelMin" ].ToString() );
            int bigBlindMax = TournamentStructure.Level.ParseBigBlind( QuizOptions[ "quizBlindLevelMax" ].ToString() );
            int anteMin = TournamentStructure.Level.ParseAnte( QuizOptions[ "quizBlindLevelMin" ].ToString() );
            int anteMax = TournamentStructure.Level.ParseAnte( QuizOptions[ "quizBlindLevelMax" ].ToString() );
            log.DebugFormat( "bigBlindMin={0}", bigBlindMin );
            log.DebugFormat( "bigBlindMax={0}", bigBlindMax );
            // With 13500 chips over 9 players, the average stack is 1500, so the minimum big blind
            // is raised to at least 15 and the maximum is capped at 375; a maximum of 0 is also
            // replaced by that cap.
            int averageStack = TotalChipCount/playerCount;
            if( bigBlindMin < (averageStack)/100 )
                bigBlindMin = (averageStack)/100;
            if( 0 == bigBlindMax || bigBlindMax > averageStack/4 )
                bigBlindMax = averageStack/4;
            log.DebugFormat( "averageStack={0}", averageStack );
            log.DebugFormat( "bigBlindMin={0}", bigBlindMin );
            log.DebugFormat( "bigBlindMax={0}", bigBlindMax );
            log.DebugFormat( "ts.Levels.Length={0}", ts.Levels.Length );
            TournamentStructure.Level level;
            int minIndex = 0;
            // minIndex ends on an exact big blind and ante match, or else on the last level whose
            // big blind is below the minimum with an ante no higher than the minimum ante. It can
            // therefore sit one level under the minimum, which Validate rejects when a minimum is
            // set.
            if( 0 < bigBlindMin ){
                for( int index = 0; index < ts.Levels.Length; index++ ){
                    level = ts.Levels[ index ];
                    if( level.BigBlind < bigBlindMin && level.Ante <= anteMin ){
                        minIndex = index;
                    }
                    else if( level.BigBlind == bigBlindMin && level.Ante == anteMin ){
                        minIndex = index;
                        break;
                    }
                }
            }
            log.DebugFormat( "minBlindIndex={0}", minIndex );
            // maxIndex is the last level before the first one whose big blind exceeds the maximum
            // with an ante of at least the maximum ante; it stays at the last level if no level
            // does.
            int maxIndex = ts.Levels.Length - 1;
            if( 0 < bigBlindMax ){
                for( int index = 0; index < ts.Levels.Length; index++ ){
                    level = ts.Levels[ index ];
                    if( level.BigBlind > bigBlindMax && level.Ante >= anteMax ){
                        break;
                    }
                    else{
                        maxIndex = index;
                    }
                }
            }
            log.DebugFormat( "maxBlindIndex={0}", maxIndex );
            // The draw is uniform over minIndex to maxIndex inclusive; if minIndex is more than
            // one past maxIndex, Random.Next throws, and the constructor catches that as a failed
            // attempt.
            int index2 = s_random.Next( minIndex, maxIndex + 1 );
            log.DebugFormat( "t={0}", index2 );
            level = ts.Levels[ index2 ];
            log.DebugFormat( "level={0}", level );
            this.BigBlind = level.BigBlind;
            this.SmallBlind = level.SmallBlind;
            this.Ante = level.Ante;
        }

        private bool IncrementBlinds(){
            TournamentStructure ts = this.TournamentStructure;
            foreach( TournamentStructure.Level level in ts.Levels ){
                if( level.BigBlind > this.ActualBigBlind ){
                    this.BigBlind = level.BigBlind;
                    this.SmallBlind = level.SmallBlind;
                    this.Ante = level.Ante;
                    if( 0 < s_random.Next( 2 ) ){
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Walks the players before the hero and reshapes their actions into a consistent sequence;
        /// bb tracks the amount to match, starting at the big blind. Returns false only for an
        /// action type outside the handled set, such as None.
        /// </summary>
        private bool ValidateAndFixPlayerActions(){
            int bb = ActualBigBlind;
            int heroIndex = this.Hero.Index;
            for( int index = 0; index < heroIndex; index++ ){
                Player player = (Player)this.Players[ index ];
                Action.ActionType type = player.Action.Type;
                switch( player.Action.Type ){
                    case Action.ActionType.Fold:
                    case Action.ActionType.Check:
                        break;
                    // A call below the amount to match is raised to it, or to the whole stack when
                    // the stack is shorter; a call at or above it is kept.
                    case Action.ActionType.Call:
                        if( player.Action.Amount >= bb )
                            break;
                        player.Action.Amount = (player.Stack < bb) ? player.Stack : bb;
                        break;
                    // Raises are resized to three times the amount to match: a stack short of one
                    // amount makes a call of the stack, and one short of three amounts makes a
                    // push. With a big blind of 100, a raise with a 2000 stack becomes 300; a
                    // later raise with 700 then becomes a push of 700, which becomes the amount to
                    // match.
                    case Action.ActionType.Raise:
                    case Action.ActionType.RaiseTo:
                    case Action.ActionType.Reraise:
                        if( player.Stack < bb ){
                            player.Action.Type = Action.ActionType.Call;
                            player.Action.Amount = player.Stack;
                        }
                        else if( player.Stack < 3*bb ){
                             player.Action.Type = Action.ActionType.Push;
                             player.Action.Amount = player.Stack;
                             bb = player.Action.Amount;
                        }
                        else{
                            player.Action.Amount = 3*bb;
                            bb = player.Action.Amount;
                        }
                        break;
                    // A push smaller than the amount to match becomes a call of the stack; pushes
                    // leave bb unchanged.
                    case Action.ActionType.Push:
                        if( player.Stack < bb){
                            player.Action.Type = Action.ActionType.Call;
                            player.Action.Amount = player.Stack;
                        }
                        break;
                    default:
                        return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Accepts the spot only when the hero may push or call: the passive branch always adds
        /// one, so the count reaches two exactly when the first test succeeds.
        /// </summary>
        private bool ValidateHeroActions(){
            int validActionCount = 0;
            Action.ActionType possibleActions = Hero.AllowableActions;
            if( Action.ActionType.Push == (Action.ActionType.Push & possibleActions) ){
                validActionCount++;
            }else if( Action.ActionType.Call == (Action.ActionType.Call & possibleActions) ){
                validActionCount++;
            }
            if( Action.ActionType.Check == (Action.ActionType.Check & possibleActions) ){
                validActionCount++;
            }else{
                validActionCount++;
            }
            return (2 == validActionCount );
        }

        /// <summary>
        /// Draws opponent actions up to 100 times until a player before the hero takes an action
        /// that fits quizOpponentPreviousAction; any action fits Any and Fold. A hero in seat 0
        /// stops after the first draw.
        /// </summary>
        private bool InitializePlayerActions(){
            bool heroHasRange = false;
            int heroIndex = Hero.Index;
            for( int attempts = 0; attempts < 100 && !heroHasRange; attempts++ ){
                if( SetPlayerActions() ){
                    if( 0 >= heroIndex ){
                        break;
                    }
                    for( int index = 0; index < heroIndex && !heroHasRange; index++ ){
                        switch( (Options.OpponentPreviousActionEnum)QuizOptions[ "quizOpponentPreviousAction" ] ){
                            default:
                            case Options.OpponentPreviousActionEnum.Any:
                            case Options.OpponentPreviousActionEnum.Fold:
                                heroHasRange = true;
                                break;
                            case Options.OpponentPreviousActionEnum.LimpOrFold:
                                heroHasRange = ( Action.ActionType.Call == ((Player)Players[ index ]).Action.Type );
                                break;
                            case Options.OpponentPreviousActionEnum.LimpRaiseOrFold:
                                heroHasRange = ( Action.ActionType.Call == ((Player)Players[ index ]).Action.Type ||
                                                    Action.ActionType.Raise == ((Player)Players[ index ]).Action.Type ||
                                                    Action.ActionType.RaiseTo == ((Player)Players[ index ]).Action.Type );
                                break;
                            case Options.OpponentPreviousActionEnum.PushOrFold:
                                heroHasRange = ( Action.ActionType.Push == ((Player)Players[ index ]).Action.Type );
                                break;
                            case Options.OpponentPreviousActionEnum.RaiseOrFold:
                                heroHasRange = ( Action.ActionType.Raise == ((Player)Players[ index ]).Action.Type ||
                                                    Action.ActionType.RaiseTo == ((Player)Players[ index ]).Action.Type );
                                break;
                        }
                    }
                }
            }
            // Without a fitting draw, one more draw is made and its result returned.
            // SetPlayerActions returns true on every path, so this method returns true, and
            // Validate is what rejects unfitting sequences.
            return heroHasRange ? heroHasRange : SetPlayerActions();
        }
        /// <summary>
        /// Assigns random actions to every player seated before the hero, then sets the hero to
        /// Fold with no amount. The quizOpponentPreviousAction option switches off the call, raise
        /// and push choices it does not permit, and a blocked choice falls through to the next
        /// option or to Fold.
        /// </summary>
        private bool SetPlayerActions(){
            int heroIndex = Hero.Index;
            bool isCallAllowed = true, isRaiseAllowed = true, isPushAllowed = true;
            if( 0 < heroIndex ){
                switch( (Options.OpponentPreviousActionEnum)QuizOptions[ "quizOpponentPreviousAction" ] ){
                    case Options.OpponentPreviousActionEnum.Any:
                    default:
                        break;
                    case Options.OpponentPreviousActionEnum.Fold:
                        isCallAllowed = isRaiseAllowed = isPushAllowed = false;
                        break;
                    case Options.OpponentPreviousActionEnum.LimpOrFold:
                        isRaiseAllowed = isPushAllowed = false;
                        break;
                    case Options.OpponentPreviousActionEnum.LimpRaiseOrFold:
                        isPushAllowed = false;
                        break;
                    case Options.OpponentPreviousActionEnum.PushOrFold:
                        isCallAllowed = isRaiseAllowed = false;
                        break;
                    case Options.OpponentPreviousActionEnum.RaiseOrFold:
                        isCallAllowed = isPushAllowed = false;
                        break;
                }
            }
            // prevActionType keeps the latest raise or push and betAmount the largest bet so far;
            // both shape the choices of later players.
            Action.ActionType prevActionType = Action.ActionType.Fold;
            int betAmount = 0;
            for( int index = 0; index < heroIndex; index++ ){
                Player player = (Player)Players[ index ];
                double effStack = player.EffectiveStackInBigBlinds;
                // Fold chance grows with the effective stack, capped at 10, and with table size: a
                // stack of 4 at six players gives 0.01 × 4 × 6 = 0.24, and a capped stack gives
                // 0.6, which the multiplier after a raise or push lifts to 3 or 6, a certain fold.
                double foldProbability = 0.01 * ((10 > effStack)? effStack : 10)*Players.Count;
                switch( prevActionType ){
                    case Action.ActionType.Raise:
                    case Action.ActionType.RaiseTo:
                        foldProbability *= 5;break;
                    case Action.ActionType.Push:
                        foldProbability *= 10;break;
                    default:
                        break;
                }
                double gain = s_random.NextDouble();
                if( gain < foldProbability ){
                    player.Action.Type = Action.ActionType.Fold;
                    player.Action.Amount = 0;
                }
                else if( 5*betAmount >= (int)effStack ){
                    if( isPushAllowed ){
                        player.Action.Type = Action.ActionType.Push;
                        player.Action.Amount = player.Stack;
                        prevActionType = Action.ActionType.Push;
                        if( player.Action.Amount > betAmount ){
                            betAmount = player.Action.Amount;
                        }
                    }
                    else{
                        player.Action.Type = Action.ActionType.Fold;
                        player.Action.Amount = 0;
                    }
                }
                else if( 10*betAmount >= (int)effStack ){
                    if( isPushAllowed && 0.5 < s_random.NextDouble() ){
                        player.Action.Type = Action.ActionType.Push;
                        player.Action.Amount = player.Stack;
                        prevActionType = player.Action.Type;
                        if( player.Action.Amount > betAmount ){
                            betAmount = player.Action.Amount;
                        }
                    }
                    else if( isCallAllowed && 0.75 < s_random.NextDouble() ){
                        player.Action.Type = Action.ActionType.Call;
                        player.Action.Amount = betAmount;
                    }
                    else{
                        player.Action.Type = Action.ActionType.Fold;
                        player.Action.Amount = 0;
                    }
                }
                else if( 0 < betAmount ){
                    if( isRaiseAllowed && 0.5 < s_random.NextDouble() ){
                        player.Action.Type = Action.ActionType.RaiseTo;
                        player.Action.Amount = betAmount * s_random.Next( 4, 9)/2;
                        prevActionType = player.Action.Type;
                        if( player.Action.Amount > betAmount ){
                            betAmount = player.Action.Amount;
                        }
                    }
                    else if( isCallAllowed && 0.75 < s_random.NextDouble() ){
                        player.Action.Type = Action.ActionType.Call;
                        player.Action.Amount = betAmount;
                    }
                    else{
                        player.Action.Type = Action.ActionType.Fold;
                        player.Action.Amount = 0;
                    }
                }
                else if( 10 > effStack ){
                    if( isPushAllowed ){
                        player.Action.Type = Action.ActionType.Push;
                        player.Action.Amount = player.Stack;
                        prevActionType = player.Action.Type;
                        if( player.Action.Amount > betAmount ){
                            betAmount = player.Action.Amount;
                        }
                    }
                    else if( isCallAllowed && 0.75 < s_random.NextDouble() ){
                        player.Action.Type = Action.ActionType.Call;
                        player.Action.Amount = betAmount;
                    }
                    else{
                        player.Action.Type = Action.ActionType.Fold;
                        player.Action.Amount = 0;
                    }
                }
                else if( isRaiseAllowed && 0.5 < s_random.NextDouble() ){
                    player.Action.Type = Action.ActionType.RaiseTo;
                    player.Action.Amount = ActualBigBlind * s_random.Next( 4, 9)/2;
                    prevActionType = player.Action.Type;
                    betAmount = player.Action.Amount;
                }
                else if( isCallAllowed && 0.75 < s_random.NextDouble() ){
                    player.Action.Type = Action.ActionType.Call;
                    player.Action.Amount = betAmount;
                }
                else{
                    player.Action.Type = Action.ActionType.Fold;
                    player.Action.Amount = 0;
                }
                // No action may commit more than the player's stack.
                if( player.Action.Amount > player.Stack ){
                    player.Action.Amount = player.Stack;
                }
                if( Action.ActionType.None == player.Action.Type ){
                    player.Action.Type = Action.ActionType.Fold;
                    player.Action.Amount = 0;
                }
            }
            // The hero always ends as Fold here; the constructor later clears the action to None.
            Player hero = this.Hero;
            hero.Action.Type = Action.ActionType.Fold;
            hero.Action.Amount = 0;
            return true;
        }

        /// <summary>
        /// Checks that the hero can take the action type the quizHeroAction option asks for; values
        /// outside the three listed cases are rejected.
        /// </summary>
        private bool IsHeroActionValid(){
            bool isHeroActionValid = false;
            switch( (Options.HeroActionEnum)QuizOptions[ "quizHeroAction" ] ){
                case Options.HeroActionEnum.PushOrCall:
                    isHeroActionValid = true;
                    break;
                case Options.HeroActionEnum.PushOnly:
                    isHeroActionValid = Hero.AllowPush;
                    break;
                case Options.HeroActionEnum.CallOnly:
                    isHeroActionValid = Hero.AllowCall;
                    break;
            }
            return isHeroActionValid;
        }

        /// <summary>
        /// Target answer for the hand search: Push asks for a positive edge band, Fold for a
        /// negative one.
        /// </summary>
        private enum Answer{
            Push,
            Fold,
        }

        /// <summary>
        /// A Random difficulty casts a draw of 0, 1 or 2 to the enum; InitializeHoleCards treats
        /// any value it does not list like Easy.
        /// </summary>
        private Options.DifficultyEnum GetDifficultyLevel(){
            if( Options.DifficultyEnum.Random == (Options.DifficultyEnum)QuizOptions[ "quizDifficulty" ] ){
                return (Options.DifficultyEnum)s_random.Next( 0, 3 );
            }
            return (Options.DifficultyEnum)QuizOptions[ "quizDifficulty" ];
        }

        /// <summary>
        /// Searches the current hand ranking for a stretch of columns whose edge falls in a band
        /// set by difficulty and requiredAnswer, then deals a random hand from that stretch. The
        /// scans treat edge as falling as the column number rises; they probe every maxRange
        /// columns and return false whenever the band is skipped or absent.
        /// </summary>
        private bool InitializeHoleCards( Answer requiredAnswer ){
            double edgeMin = 0, edgeMax = 0;
            int maxRange = 17;
            switch( GetDifficultyLevel() ){
                case Options.DifficultyEnum.Easy:
                default:
                    // Bands by difficulty: Easy is 0.01 to 0.02 (or −0.02 to −0.01 for Fold),
                    // Average is half that, and Expert is 0.001 to 0.005; harder levels also probe
                    // in smaller steps.
                    edgeMin = (Answer.Push == requiredAnswer ? 0.01 : -0.02 );
                    edgeMax = (Answer.Push == requiredAnswer ? 0.02 : -0.01 );
                    maxRange = 17;
                    break;
                case Options.DifficultyEnum.Average:
                    edgeMin = (Answer.Push == requiredAnswer ? 0.005 : -0.01 );
                    edgeMax = (Answer.Push == requiredAnswer ? 0.01 : -0.005 );
                    maxRange = 10;
                    break;
                case Options.DifficultyEnum.Expert:
                    edgeMin = (Answer.Push == requiredAnswer ? 0.001 : -0.005 );
                    edgeMax = (Answer.Push == requiredAnswer ? 0.005 : -0.001 );
                    maxRange = 5;
                    break;
            }
            // Under the chip equity model, the band is in chips: total stacks times the fraction,
            // so 9000 chips turn the Easy Push band into 90 to 180.
            if( 0 != (Game.GameFlags.ChipEquityModel & this.Flags ) ){
                int pot = 0;
                foreach( Player player in this.Players ){
                    pot += player.Stack;
                }
                edgeMin *= pot;
                edgeMax *= pot;
            }

            this.InvalidateAnalysis();
            this.ClearCache();
            TournamentStructure ts = TournamentStructure;
            // The structure's payouts are assigned to ICM before the first AnalyzeHand call.
            ICM.Payouts = ts.Payouts;
            ICM.ChipPayout = ts.ChipPayout;
            // Column 1 must beat the lower bound and column 169 must stay below the upper bound;
            // otherwise the band lies outside the ranking.
            double edge = this.AnalyzeHand( HandRankingManager.Instance.CurrentHandRanking.ToHandString( 1 ) );
            if( 0 < (Game.HandAnalysisWarning.HandValueConflict & this.AnalysisWarningFlags) ){
                return false;
            }
            if( edge <= edgeMin )
                return false;
            edge = this.AnalyzeHand( HandRankingManager.Instance.CurrentHandRanking.ToHandString( 169 ) );
            if( edge >= edgeMax )
                return false;
            int cols = 1;
            // Steps from column 1 by maxRange until an edge lands inside the band; an edge at or
            // below the minimum before that means the band was skipped. With step 17, the probes
            // are 1, 18, 35 and so on up to 154, then 171, which exceeds 169 and fails.
            for( ; cols < 169; cols += maxRange ){
                edge = this.AnalyzeHand( HandRankingManager.Instance.CurrentHandRanking.ToHandString( cols ) );
                if( edge <= edgeMin ){
                    return false;
                }
                if( edge >= edgeMin && edge <= edgeMax ){
                    break;
                }
            }
            if( 169 < cols )
                return false;
            // Extends the stretch in the same steps until an edge falls below the minimum, then
            // steps back one probe; a first hit at 52 with a drop at 86 gives the stretch 52 to
            // 69.
            int maxCols = cols + maxRange;
            for( ; maxCols < 169; maxCols += maxRange ){
                edge = this.AnalyzeHand( HandRankingManager.Instance.CurrentHandRanking.ToHandString( maxCols ) );
                if(edge < edgeMin ){
                    maxCols -= maxRange;
                    break;
                }
            }
            // The end is capped at the last column, 169.
            if( 169 < maxCols )
                maxCols = 169;
            // A stretch that fell back to its start has no room to draw from, so the attempt
            // fails.
            if( cols == maxCols )
                return false;
            // Adding one to Next's exclusive bound makes maxCols itself drawable.
            int columnNum = s_random.Next( cols, maxCols + 1 );
            string handString = HandRankingManager.Instance.CurrentHandRanking.ToHandString( columnNum );
            this.HeroHoleCards = DeckUtil.StringToCards( handString );
            // Analysing the chosen hand leaves the game's analysis on it, which the constructor
            // then checks for errors and conflicts.
            this.AnalyzeHand( handString );
            return true;
		}
    }
}
