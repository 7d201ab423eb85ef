using System.Configuration;

namespace SitNGoWizard.Properties
{
    /// <summary>
    /// The program's saved user settings; the defaults are those of the [DefaultValue]s of AppOptions
    /// and QuizOptions (hand ranges kept as shares, 0..1; enum settings as their int).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Mono writes the settings that were read but not changed as empty values, which then
        /// read back as "" (and defaults for the rest); assigning each value to itself writes it as it is.
        /// </summary>
        public override void Save()
        {
            foreach (SettingsPropertyValue value in PropertyValues)
            {
                value.PropertyValue = value.PropertyValue;
            }
            base.Save();
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool CaseInsensitiveParser
        {
            get { return (bool)this["CaseInsensitiveParser"]; }
            set { this["CaseInsensitiveParser"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool CollectStatistics
        {
            get { return (bool)this["CollectStatistics"]; }
            set { this["CollectStatistics"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowAnalysisDetails
        {
            get { return (bool)this["ShowAnalysisDetails"]; }
            set { this["ShowAnalysisDetails"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowAnonymousPlayerNames
        {
            get { return (bool)this["ShowAnonymousPlayerNames"]; }
            set { this["ShowAnonymousPlayerNames"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SimulateFutureGames
        {
            get { return (bool)this["SimulateFutureGames"]; }
            set { this["SimulateFutureGames"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool RegistrationSubmitted
        {
            get { return (bool)this["RegistrationSubmitted"]; }
            set { this["RegistrationSubmitted"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool EmpiricalOpponentModeling
        {
            get { return (bool)this["EmpiricalOpponentModeling"]; }
            set { this["EmpiricalOpponentModeling"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool HandRangePickerHandGridExpanded
        {
            get { return (bool)this["HandRangePickerHandGridExpanded"]; }
            set { this["HandRangePickerHandGridExpanded"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool HandRangePickerOutcomesExpanded
        {
            get { return (bool)this["HandRangePickerOutcomesExpanded"]; }
            set { this["HandRangePickerOutcomesExpanded"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DoNotShowTranslateIntroduction
        {
            get { return (bool)this["DoNotShowTranslateIntroduction"]; }
            set { this["DoNotShowTranslateIntroduction"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool NewGameSmallBlindEliminated
        {
            get { return (bool)this["NewGameSmallBlindEliminated"]; }
            set { this["NewGameSmallBlindEliminated"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool CheckForUpdateReset
        {
            get { return (bool)this["CheckForUpdateReset"]; }
            set { this["CheckForUpdateReset"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool CheckForUpdate
        {
            get { return (bool)this["CheckForUpdate"]; }
            set { this["CheckForUpdate"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool FourColorDeck
        {
            get { return (bool)this["FourColorDeck"]; }
            set { this["FourColorDeck"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool GraphicGameView
        {
            get { return (bool)this["GraphicGameView"]; }
            set { this["GraphicGameView"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowConnectToServerConfirmation
        {
            get { return (bool)this["ShowConnectToServerConfirmation"]; }
            set { this["ShowConnectToServerConfirmation"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowStacksAfterAction
        {
            get { return (bool)this["ShowStacksAfterAction"]; }
            set { this["ShowStacksAfterAction"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowTranslateLinks
        {
            get { return (bool)this["ShowTranslateLinks"]; }
            set { this["ShowTranslateLinks"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool StackSizeWarning
        {
            get { return (bool)this["StackSizeWarning"]; }
            set { this["StackSizeWarning"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowCollectStatsIntroduction
        {
            get { return (bool)this["ShowCollectStatsIntroduction"]; }
            set { this["ShowCollectStatsIntroduction"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowOpponentModelingWarning
        {
            get { return (bool)this["ShowOpponentModelingWarning"]; }
            set { this["ShowOpponentModelingWarning"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool NewGameAutoAdjustLastStack
        {
            get { return (bool)this["NewGameAutoAdjustLastStack"]; }
            set { this["NewGameAutoAdjustLastStack"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSiteAbsolute
        {
            get { return (bool)this["ShowPokerSiteAbsolute"]; }
            set { this["ShowPokerSiteAbsolute"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructureAbsolute
        {
            get { return (string)this["DefaultTournamentStructureAbsolute"]; }
            set { this["DefaultTournamentStructureAbsolute"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSiteBetfair
        {
            get { return (bool)this["ShowPokerSiteBetfair"]; }
            set { this["ShowPokerSiteBetfair"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructureBetfair
        {
            get { return (string)this["DefaultTournamentStructureBetfair"]; }
            set { this["DefaultTournamentStructureBetfair"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSiteBodog
        {
            get { return (bool)this["ShowPokerSiteBodog"]; }
            set { this["ShowPokerSiteBodog"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructureBodog
        {
            get { return (string)this["DefaultTournamentStructureBodog"]; }
            set { this["DefaultTournamentStructureBodog"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSiteCake
        {
            get { return (bool)this["ShowPokerSiteCake"]; }
            set { this["ShowPokerSiteCake"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructureCake
        {
            get { return (string)this["DefaultTournamentStructureCake"]; }
            set { this["DefaultTournamentStructureCake"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSiteCryptoLogic
        {
            get { return (bool)this["ShowPokerSiteCryptoLogic"]; }
            set { this["ShowPokerSiteCryptoLogic"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructureCryptoLogic
        {
            get { return (string)this["DefaultTournamentStructureCryptoLogic"]; }
            set { this["DefaultTournamentStructureCryptoLogic"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSiteEntraction
        {
            get { return (bool)this["ShowPokerSiteEntraction"]; }
            set { this["ShowPokerSiteEntraction"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructureEntraction
        {
            get { return (string)this["DefaultTournamentStructureEntraction"]; }
            set { this["DefaultTournamentStructureEntraction"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSiteEverest
        {
            get { return (bool)this["ShowPokerSiteEverest"]; }
            set { this["ShowPokerSiteEverest"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructureEverest
        {
            get { return (string)this["DefaultTournamentStructureEverest"]; }
            set { this["DefaultTournamentStructureEverest"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSiteFullTilt
        {
            get { return (bool)this["ShowPokerSiteFullTilt"]; }
            set { this["ShowPokerSiteFullTilt"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructureFullTilt
        {
            get { return (string)this["DefaultTournamentStructureFullTilt"]; }
            set { this["DefaultTournamentStructureFullTilt"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSiteGiocoDigitale
        {
            get { return (bool)this["ShowPokerSiteGiocoDigitale"]; }
            set { this["ShowPokerSiteGiocoDigitale"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructureGiocoDigitale
        {
            get { return (string)this["DefaultTournamentStructureGiocoDigitale"]; }
            set { this["DefaultTournamentStructureGiocoDigitale"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSiteIPNPoker
        {
            get { return (bool)this["ShowPokerSiteIPNPoker"]; }
            set { this["ShowPokerSiteIPNPoker"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructureIPNPoker
        {
            get { return (string)this["DefaultTournamentStructureIPNPoker"]; }
            set { this["DefaultTournamentStructureIPNPoker"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSiteMerge
        {
            get { return (bool)this["ShowPokerSiteMerge"]; }
            set { this["ShowPokerSiteMerge"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructureMerge
        {
            get { return (string)this["DefaultTournamentStructureMerge"]; }
            set { this["DefaultTournamentStructureMerge"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSiteMicroGaming
        {
            get { return (bool)this["ShowPokerSiteMicroGaming"]; }
            set { this["ShowPokerSiteMicroGaming"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructureMicroGaming
        {
            get { return (string)this["DefaultTournamentStructureMicroGaming"]; }
            set { this["DefaultTournamentStructureMicroGaming"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSiteOnGameNetwork
        {
            get { return (bool)this["ShowPokerSiteOnGameNetwork"]; }
            set { this["ShowPokerSiteOnGameNetwork"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructureOnGameNetwork
        {
            get { return (string)this["DefaultTournamentStructureOnGameNetwork"]; }
            set { this["DefaultTournamentStructureOnGameNetwork"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSitePKR
        {
            get { return (bool)this["ShowPokerSitePKR"]; }
            set { this["ShowPokerSitePKR"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructurePKR
        {
            get { return (string)this["DefaultTournamentStructurePKR"]; }
            set { this["DefaultTournamentStructurePKR"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSitePacific
        {
            get { return (bool)this["ShowPokerSitePacific"]; }
            set { this["ShowPokerSitePacific"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructurePacific
        {
            get { return (string)this["DefaultTournamentStructurePacific"]; }
            set { this["DefaultTournamentStructurePacific"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSiteParty
        {
            get { return (bool)this["ShowPokerSiteParty"]; }
            set { this["ShowPokerSiteParty"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructureParty
        {
            get { return (string)this["DefaultTournamentStructureParty"]; }
            set { this["DefaultTournamentStructureParty"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSitePartyOld
        {
            get { return (bool)this["ShowPokerSitePartyOld"]; }
            set { this["ShowPokerSitePartyOld"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructurePartyOld
        {
            get { return (string)this["DefaultTournamentStructurePartyOld"]; }
            set { this["DefaultTournamentStructurePartyOld"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSitePokerStars
        {
            get { return (bool)this["ShowPokerSitePokerStars"]; }
            set { this["ShowPokerSitePokerStars"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructurePokerStars
        {
            get { return (string)this["DefaultTournamentStructurePokerStars"]; }
            set { this["DefaultTournamentStructurePokerStars"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSiteTitan
        {
            get { return (bool)this["ShowPokerSiteTitan"]; }
            set { this["ShowPokerSiteTitan"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE")]
        public string DefaultTournamentStructureTitan
        {
            get { return (string)this["DefaultTournamentStructureTitan"]; }
            set { this["DefaultTournamentStructureTitan"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSiteUltimateBet
        {
            get { return (bool)this["ShowPokerSiteUltimateBet"]; }
            set { this["ShowPokerSiteUltimateBet"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructureUltimateBet
        {
            get { return (string)this["DefaultTournamentStructureUltimateBet"]; }
            set { this["DefaultTournamentStructureUltimateBet"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSiteWinamax
        {
            get { return (bool)this["ShowPokerSiteWinamax"]; }
            set { this["ShowPokerSiteWinamax"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructureWinamax
        {
            get { return (string)this["DefaultTournamentStructureWinamax"]; }
            set { this["DefaultTournamentStructureWinamax"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowPokerSiteWorldPokerExchange
        {
            get { return (bool)this["ShowPokerSiteWorldPokerExchange"]; }
            set { this["ShowPokerSiteWorldPokerExchange"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("NLHE Full Table")]
        public string DefaultTournamentStructureWorldPokerExchange
        {
            get { return (string)this["DefaultTournamentStructureWorldPokerExchange"]; }
            set { this["DefaultTournamentStructureWorldPokerExchange"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Average")]
        public string DefaultOpponentModel
        {
            get { return (string)this["DefaultOpponentModel"]; }
            set { this["DefaultOpponentModel"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Average")]
        public string DefaultHeroOpponentModel
        {
            get { return (string)this["DefaultHeroOpponentModel"]; }
            set { this["DefaultHeroOpponentModel"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("en")]
        public string Language
        {
            get { return (string)this["Language"]; }
            set { this["Language"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string FullTiltPokerAppFolder
        {
            get { return (string)this["FullTiltPokerAppFolder"]; }
            set { this["FullTiltPokerAppFolder"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string PartyPokerAppFolder
        {
            get { return (string)this["PartyPokerAppFolder"]; }
            set { this["PartyPokerAppFolder"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string PokerStarsAppFolder
        {
            get { return (string)this["PokerStarsAppFolder"]; }
            set { this["PokerStarsAppFolder"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Any")]
        public string QuizBlindLevelMax
        {
            get { return (string)this["QuizBlindLevelMax"]; }
            set { this["QuizBlindLevelMax"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Any")]
        public string QuizBlindLevelMin
        {
            get { return (string)this["QuizBlindLevelMin"]; }
            set { this["QuizBlindLevelMin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Average")]
        public string QuizOpponentModel
        {
            get { return (string)this["QuizOpponentModel"]; }
            set { this["QuizOpponentModel"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("PokerStars")]
        public string QuizPokerSite
        {
            get { return (string)this["QuizPokerSite"]; }
            set { this["QuizPokerSite"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("PokerStars")]
        public string QuizTournamentStructure
        {
            get { return (string)this["QuizTournamentStructure"]; }
            set { this["QuizTournamentStructure"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string LastOpenedFolder
        {
            get { return (string)this["LastOpenedFolder"]; }
            set { this["LastOpenedFolder"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("AsKs")]
        public string NewGameHeroHoleCards
        {
            get { return (string)this["NewGameHeroHoleCards"]; }
            set { this["NewGameHeroHoleCards"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string NewGameHeroID
        {
            get { return (string)this["NewGameHeroID"]; }
            set { this["NewGameHeroID"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("PokerStars")]
        public string NewGameSiteID
        {
            get { return (string)this["NewGameSiteID"]; }
            set { this["NewGameSiteID"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string NewGameTournamentStructureID
        {
            get { return (string)this["NewGameTournamentStructureID"]; }
            set { this["NewGameTournamentStructureID"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("1")]
        public double EdgeMultiplier
        {
            get { return (double)this["EdgeMultiplier"]; }
            set { this["EdgeMultiplier"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("2")]
        public double MaximumEdge
        {
            get { return (double)this["MaximumEdge"]; }
            set { this["MaximumEdge"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public double MinimumEdge
        {
            get { return (double)this["MinimumEdge"]; }
            set { this["MinimumEdge"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("1")]
        public double OpponentLooseness
        {
            get { return (double)this["OpponentLooseness"]; }
            set { this["OpponentLooseness"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public double OpponentCall1RangeMin
        {
            get { return (double)this["OpponentCall1RangeMin"]; }
            set { this["OpponentCall1RangeMin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("1")]
        public double OpponentCall1RangeMax
        {
            get { return (double)this["OpponentCall1RangeMax"]; }
            set { this["OpponentCall1RangeMax"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public double OpponentCall2RangeMin
        {
            get { return (double)this["OpponentCall2RangeMin"]; }
            set { this["OpponentCall2RangeMin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("1")]
        public double OpponentCall2RangeMax
        {
            get { return (double)this["OpponentCall2RangeMax"]; }
            set { this["OpponentCall2RangeMax"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public double OpponentOpenRangeMin
        {
            get { return (double)this["OpponentOpenRangeMin"]; }
            set { this["OpponentOpenRangeMin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("1")]
        public double OpponentOpenRangeMax
        {
            get { return (double)this["OpponentOpenRangeMax"]; }
            set { this["OpponentOpenRangeMax"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public double QuizOpponentCallRangeMin
        {
            get { return (double)this["QuizOpponentCallRangeMin"]; }
            set { this["QuizOpponentCallRangeMin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("1")]
        public double QuizOpponentCallRangeMax
        {
            get { return (double)this["QuizOpponentCallRangeMax"]; }
            set { this["QuizOpponentCallRangeMax"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public double QuizOpponentOpenRangeMin
        {
            get { return (double)this["QuizOpponentOpenRangeMin"]; }
            set { this["QuizOpponentOpenRangeMin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("1")]
        public double QuizOpponentOpenRangeMax
        {
            get { return (double)this["QuizOpponentOpenRangeMax"]; }
            set { this["QuizOpponentOpenRangeMax"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public double QuizOpponentOvercallRangeMin
        {
            get { return (double)this["QuizOpponentOvercallRangeMin"]; }
            set { this["QuizOpponentOvercallRangeMin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("1")]
        public double QuizOpponentOvercallRangeMax
        {
            get { return (double)this["QuizOpponentOvercallRangeMax"]; }
            set { this["QuizOpponentOvercallRangeMax"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int EquityModel
        {
            get { return (int)this["EquityModel"]; }
            set { this["EquityModel"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int HandFilter
        {
            get { return (int)this["HandFilter"]; }
            set { this["HandFilter"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("10")]
        public int MaximumQualifiedStackSize
        {
            get { return (int)this["MaximumQualifiedStackSize"]; }
            set { this["MaximumQualifiedStackSize"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int QuizAnswerMode
        {
            get { return (int)this["QuizAnswerMode"]; }
            set { this["QuizAnswerMode"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int QuizDifficulty
        {
            get { return (int)this["QuizDifficulty"]; }
            set { this["QuizDifficulty"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int QuizEquityModel
        {
            get { return (int)this["QuizEquityModel"]; }
            set { this["QuizEquityModel"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int QuizHeroAction
        {
            get { return (int)this["QuizHeroAction"]; }
            set { this["QuizHeroAction"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int QuizHeroPosition
        {
            get { return (int)this["QuizHeroPosition"]; }
            set { this["QuizHeroPosition"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("100")]
        public int QuizHeroStackMax
        {
            get { return (int)this["QuizHeroStackMax"]; }
            set { this["QuizHeroStackMax"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int QuizHeroStackMin
        {
            get { return (int)this["QuizHeroStackMin"]; }
            set { this["QuizHeroStackMin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("4")]
        public int QuizMaximumPlayers
        {
            get { return (int)this["QuizMaximumPlayers"]; }
            set { this["QuizMaximumPlayers"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("2")]
        public int QuizMinimumPlayers
        {
            get { return (int)this["QuizMinimumPlayers"]; }
            set { this["QuizMinimumPlayers"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int QuizOpponentPreviousAction
        {
            get { return (int)this["QuizOpponentPreviousAction"]; }
            set { this["QuizOpponentPreviousAction"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("100")]
        public int QuizOpponentStackMax
        {
            get { return (int)this["QuizOpponentStackMax"]; }
            set { this["QuizOpponentStackMax"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int QuizOpponentStackMin
        {
            get { return (int)this["QuizOpponentStackMin"]; }
            set { this["QuizOpponentStackMin"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int QuizReviewMode
        {
            get { return (int)this["QuizReviewMode"]; }
            set { this["QuizReviewMode"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int QuizStackRoundOff
        {
            get { return (int)this["QuizStackRoundOff"]; }
            set { this["QuizStackRoundOff"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int CopyToClipboardFormat
        {
            get { return (int)this["CopyToClipboardFormat"]; }
            set { this["CopyToClipboardFormat"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int GameSimulationSplitterDistance
        {
            get { return (int)this["GameSimulationSplitterDistance"]; }
            set { this["GameSimulationSplitterDistance"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int UserDefinedTournamentStuctureEditorSplitterLocation
        {
            get { return (int)this["UserDefinedTournamentStuctureEditorSplitterLocation"]; }
            set { this["UserDefinedTournamentStuctureEditorSplitterLocation"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("20")]
        public int NewGameBigBlind
        {
            get { return (int)this["NewGameBigBlind"]; }
            set { this["NewGameBigBlind"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("10")]
        public int NewGamePlayerCount
        {
            get { return (int)this["NewGamePlayerCount"]; }
            set { this["NewGamePlayerCount"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public global::System.Drawing.Point AppLocation
        {
            get { return (global::System.Drawing.Point)this["AppLocation"]; }
            set { this["AppLocation"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public global::System.Drawing.Point GameSimulationLocation
        {
            get { return (global::System.Drawing.Point)this["GameSimulationLocation"]; }
            set { this["GameSimulationLocation"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public global::System.Drawing.Point PlayerNotesEditorLocation
        {
            get { return (global::System.Drawing.Point)this["PlayerNotesEditorLocation"]; }
            set { this["PlayerNotesEditorLocation"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public global::System.Drawing.Point QuizOptionsDialogLocation
        {
            get { return (global::System.Drawing.Point)this["QuizOptionsDialogLocation"]; }
            set { this["QuizOptionsDialogLocation"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public global::System.Drawing.Point UserDefinedTournamentStuctureEditorLocation
        {
            get { return (global::System.Drawing.Point)this["UserDefinedTournamentStuctureEditorLocation"]; }
            set { this["UserDefinedTournamentStuctureEditorLocation"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public global::System.Drawing.Size AppSize
        {
            get { return (global::System.Drawing.Size)this["AppSize"]; }
            set { this["AppSize"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public global::System.Drawing.Size GameSimulationSize
        {
            get { return (global::System.Drawing.Size)this["GameSimulationSize"]; }
            set { this["GameSimulationSize"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public global::System.Drawing.Size PlayerNotesEditorSize
        {
            get { return (global::System.Drawing.Size)this["PlayerNotesEditorSize"]; }
            set { this["PlayerNotesEditorSize"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public global::System.Drawing.Size QuizOptionsDialogSize
        {
            get { return (global::System.Drawing.Size)this["QuizOptionsDialogSize"]; }
            set { this["QuizOptionsDialogSize"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public global::System.Drawing.Size UserDefinedTournamentStuctureEditorSize
        {
            get { return (global::System.Drawing.Size)this["UserDefinedTournamentStuctureEditorSize"]; }
            set { this["UserDefinedTournamentStuctureEditorSize"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public global::System.DateTime LastAppStringsDownload
        {
            get { return (global::System.DateTime)this["LastAppStringsDownload"]; }
            set { this["LastAppStringsDownload"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public global::System.DateTime LastCheckForUpdate
        {
            get { return (global::System.DateTime)this["LastCheckForUpdate"]; }
            set { this["LastCheckForUpdate"] = value; }
        }

        [UserScopedSetting]
        public global::System.Collections.Specialized.StringCollection MRUFolders
        {
            get { return (global::System.Collections.Specialized.StringCollection)this["MRUFolders"]; }
            set { this["MRUFolders"] = value; }
        }
    }
}
