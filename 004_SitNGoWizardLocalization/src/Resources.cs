/*
 * Wraps one shared ResourceManager that reads the LocalizedStrings resources and offers three
 * lookups: by string key, by the Key enum, and by the resource key held in an enum field's
 * DescriptionAttribute. The static constructor creates the manager before any member is used, so
 * every lookup here and the GlobalizedPropertyAttribute getters read the same instance until
 * Instance is reassigned. GetString(Key) funnels into GetString(string), which substitutes a
 * visible marker for missing text, while GetLocalizedName2 queries the manager directly and has
 * its own marker for unattributed values.
 */
using System;
using System.Resources;
using System.Reflection;

namespace SitNGoWizard.Localization
{
    public class Resources
    {
        /// <summary>
        /// Single lookup source for every static member; the runtime runs the static constructor
        /// before first use, so readers find it already set.
        /// </summary>
        static private ResourceManager s_resourceManager = null;

        static Resources()
        {
            // The base name must match the embedded resource's full name, and the assembly is
            // located through LocalizedStrings, so both must stay in the same assembly; the
            // culture is chosen by the manager at each lookup from the current UI culture.
            s_resourceManager = new ResourceManager("SitNGoWizard.Localization.LocalizedStrings", typeof(LocalizedStrings).Assembly);
        }

        /// <summary>
        /// The internal setter lets code in this assembly replace the manager, and the replacement
        /// takes effect for every later lookup, including the attribute getters.
        /// </summary>
        internal static ResourceManager Instance
        {
            get
            {
                return s_resourceManager;
            }
            set
            {
                s_resourceManager  = value;
            }
        }

        #region string Keys
        /// <summary>
        /// Each member's name is the resource key it stands for: GetString(Key) passes
        /// key.ToString(), so Key.Main_Title looks up "Main_Title". Renaming a member changes the
        /// key and must be matched in the resource file; the numeric values play no part in the
        /// lookups shown.
        /// </summary>
        public enum Key
        {
            /// <summary>
            /// The leading underscore is part of the key, so the resource entry must be named
            /// "_OKButton".
            /// </summary>
            _OKButton,
            _CancelButton,
            Action_Call,
            Action_Check,
            Action_Fold,
            Action_Push,
            Action_RaiseTo,
            Analysis_OutcomeMainPot,
            Analysis_OutcomeSidePot,
            AnalysisViewDetails_Column_Action,
            AnalysisViewDetails_Column_Equity,
            AnalysisViewDetails_Column_HandRange,
            AnalysisViewDetails_Column_HoldRange,
            AnalysisViewDetails_Column_Probability,
            AnalysisViewDetails_Column_WinRate,
            AnalysisViewHeroFoldDetails_Title,
            AnalysisViewHeroPushDetails_Title,
            AnalysisViewSummary_Column_Diff,
            AnalysisViewSummary_Column_Edge,
            AnalysisViewSummary_Column_EquityFold,
            AnalysisViewSummary_Column_EquityPush,
            AnalysisViewSummary_Column_HandRange,
            AnalysisViewSummary_Column_Status,
            AnalysisViewSummary_Column_Suggestion,
            AnalysisViewSummary_Title,
            AnalysisView_Title,
            CollectStatisticsIntroductionForm_Title,
            CollectStatisticsIntroductionForm_AcceptButton,
            CollectStatisticsIntroductionForm_CancelButton,
            DropDownTimeRangeForm_Hours,
            GamesView_Column_ID,
            GamesView_Column_TournamentID,
            GamesView_Column_Time,
            GamesView_Column_Players,
            GameViewPlayerActions_Column_Action,
            GameViewPlayerActions_Column_HandRange,
            GameViewPlayerActions_Column_PreviousAction,
            HandHistoryFoldersForm_AddFolderButton,
            HandHistoryFoldersForm_Browse_Message,
            HandHistoryFoldersForm_RemoveFolderButton,
            HandHistoryFoldersForm_Title,
            HandRangeSimulation_Title,
            ListFilter_CustomFilter,            
            Main_CustomHandTab_Title,
            Main_HandHistoriesTab_Title,
            Main_Menu_HandHistoryFolders,
            Main_Menu_Options,
            Main_Menu_ToolTip_HandHistoryFolder,
            Main_Menu_ToolTip_Options,
            Main_QuizTab_Title,
            Main_Title,
            NewGame_AutoAdjustLastStack,
            NewGame_Blinds,
            NewGame_Column_Action,
            NewGame_Column_Cards,
            NewGame_Column_Player,
            NewGame_Column_Stack,
            NewGame_ColumnToolTip_Action,
            NewGame_ColumnToolTip_Cards,
            NewGame_ColumnToolTip_Player,
            NewGame_ColumnToolTip_Stack,
            NewGame_CustomGameName,
            NewGame_PokerSite,
            NewGame_SmallBlindEliminated,
            NewGame_Title,
            NewGame_TournamentStructure,
            OpponentModelingWarning_Title,
            Options_Category_Analysis,
            Options_Category_Database,
            Options_Category_General,
            Options_Category_Quiz,
            Options_Description_Database_DatabaseType,
            Options_Description_DynamicPayouts,
            Options_Description_EdgeScale,
            Options_Description_EmpiricalOpponentModel,
            Options_Description_EquityModel,
            Options_Description_FourColorDeck,
            Options_Description_MaximumEdge,
            Options_Description_MinimumEdge,
            Options_Description_PostgreSQLPassword,
            Options_Description_PostgreSQLServer,
            Options_Description_PostgreSQLUserID,
            Options_Description_QuizDifficulty,
            Options_Description_SimulateFutureGames,
            Options_Description_SQLitePath,
            Options_Description_StartOfDay,
            Options_Label_Category,
            Options_Label_Property,
            Options_Name_Database_DatabaseType,
            Options_Name_DynamicPayouts,
            Options_Name_EdgeScale,
            Options_Name_EmpiricalOpponentModel,
            Options_Name_EquityModel,
            Options_Name_FourColorDeck,
            Options_Name_MaximumEdge,
            Options_Name_MinimumEdge,
            Options_Name_QuizDifficulty,
            Options_Name_PostgreSQLPassword,
            Options_Name_PostgreSQLServer,
            Options_Name_PostgreSQLUserID,
            Options_Name_SimulateFutureGames,
            Options_Name_SQLitePath,
            Options_Name_StartOfDay,
            Options_Title,
            Options_Value_Any,
            Player_Action_Ante,
            Player_Action_Bet,
            Player_Action_BigBlind,
            Player_Action_Call,
            Player_Action_Check,
            Player_Action_Fold,
            Player_Action_None,
            Player_Action_Push,
            Player_Action_Raise,
            Player_Action_SmallBlind,
            PokerSite_Absolute,
            PokerSite_Betfair,
            PokerSite_Cake,
            PokerSite_FullTilt,
            PokerSite_Party,
            PokerSite_PokerStars,
            ReplayerView_Title,
            ToolStrip_Analysis,
            ToolStrip_Hands,
            ToolStrip_Replayer,
            ToolStrip_Tournaments,
            ToolStripButton_FirstHand,
            ToolStripButton_FirstTournament,
            ToolStripButton_HandHistoryFolders,
            ToolStripButton_LastHand,
            ToolStripButton_LastTournament,
            ToolStripButton_NextHand,
            ToolStripButton_NextTournament,
            ToolStripButton_PreviousHand,
            ToolStripButton_PreviousTournament,
            ToolStripButton_ReplayerEnd,
            ToolStripButton_ReplayerNext,
            ToolStripButton_ReplayerPause,
            ToolStripButton_ReplayerPlay,
            ToolStripButton_ReplayerPrevious,
            ToolStripButton_ReplayerStart,
            ToolStripButton_ToolTip_FirstHand,
            ToolStripButton_ToolTip_FirstTournament,
            ToolStripButton_ToolTip_HandHistoryFolders,
            ToolStripButton_ToolTip_LastHand,
            ToolStripButton_ToolTip_LastTournament,
            ToolStripButton_ToolTip_NextHand,
            ToolStripButton_ToolTip_NextTournament,
            ToolStripButton_ToolTip_PreviousHand,
            ToolStripButton_ToolTip_PreviousTournament,
            ToolStripButton_ToolTip_ReplayerEnd,
            ToolStripButton_ToolTip_ReplayerNext,
            ToolStripButton_ToolTip_ReplayerPause,
            ToolStripButton_ToolTip_ReplayerPlay,
            ToolStripButton_ToolTip_ReplayerPrevious,
            ToolStripButton_ToolTip_ReplayerStart,
            TournamentsView_Column_Date,
            TournamentsView_Column_EntryFee,
            TournamentsView_Column_Finish,
            TournamentsView_Column_GameCount,
            TournamentsView_Column_ID,
            TournamentsView_Column_Players,
            TournamentsView_Column_Site,
            TournamentsView_Column_Start,
            TournamentsView_Column_Type,
            TournamentsView_Title,
            ViewHand_Column_Action,
            ViewHand_Column_CallHeroHandRange,
            ViewHand_Column_Cards,
            ViewHand_Column_Equity,
            ViewHand_Column_ID,
            ViewHand_Column_Model,
            ViewHand_Column_OpenHandRange,
            ViewHand_Column_Stack,
            ViewHand_Title,
            ViewHands_Column_Blinds,
            ViewHands_Column_Cards,
            ViewHands_Column_HeroAction,
            ViewHands_Column_ID,
            ViewHands_Column_Index,
            ViewHands_Column_Players,
            ViewHands_Column_Position,
            ViewHands_Column_PreviousAction,
            ViewHands_Column_Stack,
            ViewHands_Column_TournamentID,
            ViewHands_Title
        }
        #endregion

        #region GetString
        /// <summary>
        /// Converts the enum to its member name and reuses the string overload, so this path gets
        /// the same missing-text marker.
        /// </summary>
        public static string GetString(Resources.Key key)
        {
            return GetString(key.ToString());
        }

        public static string GetString(string key)
        {
            // ResourceManager returns null when neither the current culture nor its fallbacks
            // contain an entry for the key.
            string s = Instance.GetString(key);

            // Missing and empty entries both become the key wrapped in three underscores, e.g. an
            // absent "NewGame_Title" shows as "___NewGame_Title___", which leaves untranslated
            // text visible on screen instead of blank; callers therefore never receive null or an
            // empty string from this method.
            if ((s == null) || (string.Empty == s))
                s = "___" + key + "___";

            return s;
        }
        #endregion

        #region GetLocalizedName
        /// <summary>
        /// Localizes an enum value through the DescriptionAttribute on its field, whose Description
        /// is treated as a resource key rather than display text. Expects e to be a single named
        /// member, since its ToString() must name a field for GetField to find it.
        /// </summary>
        public static string GetLocalizedName2(Enum e)
        {
            // Result when the field carries no DescriptionAttribute, e.g. a member Fold without
            // one yields "xxxFoldxxx".
            string s = "xxx" + e.ToString() + "xxx";

            FieldInfo fi = e.GetType().GetField(e.ToString());
            // The false argument restricts the search to attributes declared on the field itself.
            System.ComponentModel.DescriptionAttribute[] da =
                                        (System.ComponentModel.DescriptionAttribute[])
                                                fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            if (da.Length>0)
            {
                // Only the first DescriptionAttribute is used, and the lookup goes straight to the
                // manager, so a key absent from the resources returns null here rather than a
                // marker.
                s = s_resourceManager.GetString(da[0].Description);
            }

            return s;
        }

        #endregion
    }
}
