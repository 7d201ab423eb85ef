/*
 * Holds application settings in a string-keyed dictionary and converts them to and from attributes
 * of a single XML element. The string constants are the dictionary keys, and the nested enums are
 * the choices those settings take. ToElement writes every entry with ToString. FromElement reads
 * each attribute back by trying bool, then double, then int, and otherwise keeping the text.
 * Because of that round trip, an enum value saved by name comes back as a plain string, and
 * callers must convert it. GetEnumDescription gives the Description text shown for an enum member,
 * or the member name when there is none.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using System.ComponentModel;

using log4net;

using SitNGoWizard.Localization;

namespace SitNGoWizard
{
	/// <summary>
	/// The parameterless constructor leaves the dictionary with the default string comparer, which
	/// is ordinal and case-sensitive. A key therefore has to match its constant exactly.
	/// </summary>
	public class Options : Dictionary<string, object>
	{
		#region Nested Types

		/// <summary>
		/// None of these members carries a Description, so GetEnumDescription returns the bare
		/// member name, such as "Expert". Random is -1, outside the 0-to-2 range of the fixed
		/// levels.
		/// </summary>
		public enum DifficultyEnum
		{
			Random					= -1,
			Easy					= 0,
			Average					= 1,
			Expert					= 2
		}

		/// <summary>
		/// Auto is 0 here, so the numbers differ from QuizEquityModelEnum (ICM is 1 here but 0
		/// there). Casting one enum to the other by number does not keep the meaning.
		/// </summary>
		public enum EquityModelEnum
		{
			[Description("Auto")]
			Auto                    = 0,
			[Description("ICM")]
			ICM                     = 1,
			[Description("Chip")]
			Chip                    = 2
		}

		/// <summary>
		/// The Description texts are the user-facing labels that GetEnumDescription returns for
		/// each filter choice.
		/// </summary>
		public enum HandFilterOption
		{
			[Description("Show all games")]
			ShowAll					= 0,
			[Description("Show qualified games")]
			ShowQualified			= 1,
			[Description("Show possible warnings and errors")]
			ShowWarningsAndErrors	= 2,
			[Description("Show possible errors")]
			ShowErrors				= 3
		}

		public enum HeroActionEnum
		{
			[Description ("Push or call")]
			PushOrCall				= 0,
			[Description ("Push only")]
			PushOnly				= 1,
			[Description ("Call only")]
			CallOnly				= 2
		}

		public enum HeroPositionEnum
		{
			[Description ("Any")]
			Any						= 0,
			[Description ("Under the gun")]
			UnderTheGun				= 1,
			[Description ("Early")]
			Early					= 2,
			[Description ("Middle")]
			Middle					= 3,
			[Description ("Late")]
			Late					= 4,
			[Description ("Cut off")]
			CutOff					= 5,
			[Description ("Button")]
			Button					= 6,
			[Description ("Small blind")]
			SmallBlind				= 7,
			[Description ("Big blind")]
			BigBlind				= 8,
		}

		public enum OpponentPreviousActionEnum
		{
			[Description ("Any")]
			Any                     = 0,
			[Description ("Fold")]
			Fold                    = 1,
			[Description ("Limp or fold")]
			LimpOrFold              = 2,
			[Description ("Raise or fold")]
			RaiseOrFold             = 3,
			[Description ("Limp, raise, or fold")]
			LimpRaiseOrFold         = 4,
			[Description ("Push or fold")]
			PushOrFold              = 5
		}

		/// <summary>
		/// This enum has no Auto member and no Description attributes. GetEnumDescription therefore
		/// returns "ICM" or "Chip", the same text as the member names.
		/// </summary>
		public enum QuizEquityModelEnum
		{
			ICM                     = 0,
			Chip                    = 1
		}

        public enum ReviewModeEnum
        {
            [Description("No review")]
            NoReview                = 0,
            [Description("Incorrect answers")]
            IncorrectAnswers        = 1,
            [Description("All hands")]
            AllHands                = 2
        }

		/// <summary>
		/// Each member's numeric value equals the chip step named in its Description, and None is
		/// 0. For example, (int)Hundred is 100.
		/// </summary>
		public enum StackRoundOffEnum
		{
			[Description("No round-off")]
			None					= 0,
			[Description("Round off to nearest 10 chips")]
			Ten						= 10,
			[Description("Round off to nearest 100 chips")]
			Hundred					= 100,
			[Description("Round off to nearest 1000 chips")]
			Thousand				= 1000
		}

		#endregion

		/// <summary>
		/// Every constant's text is used both as a dictionary key and as an XML attribute name in
		/// ToElement. Each must therefore stay a legal XML name, or SetAttribute throws.
		/// </summary>
		public const string applicationFolderFullTilt = "applicationFolderFullTilt";
		public const string applicationFolderParty = "applicationFolderParty";
		public const string applicationFolderPokerStars = "applicationFolderPokerStars";

		public const string caseInsensitiveParser = "caseInsensitiveParser";
		public const string checkForUpdate = "checkForUpdate";
		public const string collectStatistics = "collectStatistics";

		public const string defaultHeroOpponentModel = "defaultHeroOpponentModel";
		public const string defaultTournamentStructureAbsolute = "defaultTournamentStructureAbsolute";
		public const string defaultTournamentStructureBetfair = "defaultTournamentStructureBetfair";
		public const string defaultTournamentStructureBodog = "defaultTournamentStructureBodog";
        public const string defaultTournamentStructureCake = "defaultTournamentStructureCake";
        public const string defaultTournamentStructureMerge = "defaultTournamentStructureMerge";
		public const string defaultTournamentStructureCryptoLogic = "defaultTournamentStructureCryptoLogic";
        public const string defaultTournamentStructureEntraction = "defaultTournamentStructureEntraction";
        public const string defaultTournamentStructureEverest = "defaultTournamentStructureEverest";
        public const string defaultTournamentStructureFullTilt = "defaultTournamentStructureFullTilt";
        public const string defaultTournamentStructureGiocoDigitale = "defaultTournamentStructureGiocoDigitale";
        public const string defaultTournamentStructureIPNPoker = "defaultTournamentStructureIPNPoker";
		public const string defaultTournamentStructureMicroGaming = "defaultTournamentStructureMicroGaming";
        public const string defaultTournamentStructureOnGameNetwork = "defaultTournamentStructureOnGameNetwork";
        public const string defaultTournamentStructurePacific = "defaultTournamentStructurePacific";
        public const string defaultTournamentStructureParty = "defaultTournamentStructureParty";
        public const string defaultTournamentStructurePartyOld = "defaultTournamentStructurePartyOld";
        public const string defaultTournamentStructurePKR = "defaultTournamentStructurePKR";
        public const string defaultTournamentStructurePokerStars = "defaultTournamentStructurePokerStars";
		public const string defaultTournamentStructureTitan = "defaultTournamentStructureTitan";
		public const string defaultTournamentStructureUltimateBet = "defaultTournamentStructureUltimateBet";
		public const string defaultTournamentStructureWinamax = "defaultTournamentStructureWinamax";
        public const string defaultTournamentStructureWorldPokerExchange = "defaultTournamentStructureWorldPokerExchange";

		public const string edgeMultiplier = "edgeMultiplier";
		public const string empiricalOpponentModeling = "empiricalOpponentModeling";
		public const string equityModel = "equityModel";

		public const string fourColorDeck = "fourColorDeck";

		public const string graphicGameView = "graphicGameView";

		public const string handFilter = "handFilter";

		public const string language = "language";

		public const string maximumEdge = "maximumEdge";
		public const string maximumQualifiedStackSize = "maximumQualifiedStackSize";
		public const string minimumEdge = "minimumEdge";

		public const string opponentModelName = "opponentModelName";
		public const string opponentCall1RangeMax = "opponentCall1RangeMax";
        public const string opponentCall1RangeMin = "opponentCall1RangeMin";
        public const string opponentCall2RangeMax = "opponentCall2RangeMax";
        public const string opponentCall2RangeMin = "opponentCall2RangeMin";
		public const string opponentLooseness = "opponentLooseness";
		public const string opponentOpenRangeMax = "opponentOpenRangeMax";
        public const string opponentOpenRangeMin = "opponentOpenRangeMin";

		public const string quizHeroAction = "quizHeroAction";
		public const string quizBlindLevelMax = "quizBlindLevelMax";
		public const string quizBlindLevelMin = "quizBlindLevelMin";
		public const string quizDifficulty = "quizDifficulty";
		public const string quizEquityModel = "quizEquityModel";
        public const string quizReviewMode = "quizReviewMode";
		public const string quizStackRoundOff = "quizStackRoundOff";
		public const string quizHeroPosition = "quizHeroPosition";
		public const string quizHeroStackMax = "quizHeroStackMax";
		public const string quizHeroStackMin = "quizHeroStackMin";
		public const string quizMaximumPlayers = "quizMaximumPlayers";
		public const string quizMinimumPlayers = "quizMinimumPlayers";
		public const string quizAnswerMode = "quizAnswerMode";
        public const string quizOpponentCallRangeMax = "quizOpponentCallRangeMax";
        public const string quizOpponentCallRangeMin = "quizOpponentCallRangeMin";
		public const string quizOpponentPreviousAction = "quizOpponentPreviousAction";
		public const string quizOpponentOpenRangeMax = "quizOpponentOpenRangeMax";
        public const string quizOpponentOpenRangeMin = "quizOpponentOpenRangeMin";
        public const string quizOpponentOvercallRangeMax = "quizOpponentOvercallRangeMax";
        public const string quizOpponentOvercallRangeMin = "quizOpponentOvercallRangeMin";
		public const string quizOpponentStackMax = "quizOpponentStackMax";
		public const string quizOpponentStackMin = "quizOpponentStackMin";
        public const string quizOpponentModel = "quizOpponentModel";
        public const string quizPokerSite = "quizPokerSite";
        public const string quizTournamentStructure = "quizTournamentStructure";
		
        public const string registrationSubmitted = "registrationSubmitted";

		public const string showAnalysisDetails = "showAnalysisDetails";
		public const string showAnonymousPlayerNames = "showAnonymousPlayerNames";
		public const string showConnectToServerConfirmationDialog = "showConnectToServerConfirmationDialog";
		public const string stackSizeWarning = "stackSizeWarning";
		public const string showPokerSiteAbsolute = "showPokerSiteAbsolute";
		public const string showPokerSiteBetfair = "showPokerSiteBetfair";
		public const string showPokerSiteBodog = "showPokerSiteBodog";
        public const string showPokerSiteCake = "showPokerSiteCake";
        public const string showPokerSiteMerge = "showPokerSiteMerge";
        /// <summary>
        /// The key text spells CryptoLogic with a capital L, unlike the field name. Lookups are
        /// case-sensitive, so the string value is what counts.
        /// </summary>
        public const string showPokerSiteCryptologic = "showPokerSiteCryptoLogic";
        public const string showPokerSiteEntraction = "showPokerSiteEntraction";
        public const string showPokerSiteEverest = "showPokerSiteEverest";
		public const string showPokerSiteFullTilt = "showPokerSiteFullTilt";
        public const string showPokerSiteGiocoDigitale = "showPokerSiteGiocoDigitale";
        public const string showPokerSiteIPNPoker = "showPokerSiteIPNPoker";
		public const string showPokerSiteMicroGaming = "showPokerSiteMicroGaming";
        public const string showPokerSiteOnGameNetwork = "showPokerSiteOnGameNetwork";
        public const string showPokerSitePacific = "showPokerSitePacific";
        public const string showPokerSiteParty = "showPokerSiteParty";
        public const string showPokerSitePartyOld = "showPokerSitePartyOld";
        public const string showPokerSitePKR = "showPokerSitePKR";
        public const string showPokerSitePokerStars = "showPokerSitePokerStars";
		public const string showPokerSiteTitan = "showPokerSiteTitan";
		public const string showPokerSiteUltimateBet = "showPokerSiteUltimateBet";
		public const string showPokerSiteWinamax = "showPokerSiteWinamax";
        public const string showPokerSiteWorldPokerExchange = "showPokerSiteWorldPokerExchange";
        public const string showStacksAfterAction = "showStacksAfterAction";
		public const string showTranslateLinks = "showTranslateLinks";
		public const string simulateFutureGames = "simulateFutureGames";
		public const string useDynamicPayouts = "useDynamicPayouts";

		/// <summary>
		/// This is the same text as the Description of the Any members of HeroPositionEnum and
		/// OpponentPreviousActionEnum.
		/// </summary>
		public const string ANY = "Any";

        /// <summary>
        /// These new members hide the Dictionary's own properties only to attach Browsable(false),
        /// which keeps them out of a property grid showing this object. Each simply returns the
        /// base value, so calls through a Dictionary reference give the same result.
        /// </summary>
        [Category("Misc")]
        [Browsable(false)]
		new public int Count
		{
			get { return base.Count; }
		}

        [Category("Misc")]
        [Browsable(false)]
        new public IEqualityComparer<String> Comparer
        {
            get { return base.Comparer; }
        }

		[Browsable(false)]
        [Category("Misc")]
		new public KeyCollection Keys
		{
			get { return base.Keys; }
		}

		[Browsable(false)]
        [Category("Misc")]
		new public ValueCollection Values
		{
			get { return base.Values; }
		}

		public Options()
		{
		}

		/// <summary>
		/// Builds one element named by Elem.Options, with one attribute per entry. Attributes
		/// follow the dictionary's enumeration order, which does not matter on reading because
		/// FromElement sets entries by name. Each value is stored as its ToString text. For
		/// example, true becomes "True", and DifficultyEnum.Expert becomes "Expert".
		/// </summary>
		public XmlElement ToElement(XmlDocument doc)
		{
			XmlElement optionsElem = doc.CreateElement(Elem.Options.ToString());
			foreach (string key in Keys)
			{
				optionsElem.SetAttribute(key, this[key].ToString());
			}
			return optionsElem;
		}

		/// <summary>
		/// Merges attributes into the dictionary rather than replacing it. Entries whose keys are
		/// absent from the element keep their current values, and present keys overwrite them.
		/// </summary>
		public void FromElement(XmlElement elem)
		{
			System.Collections.IEnumerator myEnumerator = elem.Attributes.GetEnumerator();
			while (myEnumerator.MoveNext())
			{
				string fullKey = ((XmlAttribute)myEnumerator.Current).Name;
				string val = elem.GetAttribute(fullKey);

                bool boolVal = false;
                int intVal = 0;
                double doubleVal = 0.0;
                // The parse order decides the stored type. bool.TryParse accepts "True" in any
                // case. Numeric text such as "5" passes double.TryParse first and is stored as the
                // double 5.0, not as an int. Text like "Expert" fails all three parses and stays a
                // string.
                if (bool.TryParse(val.ToString(), out boolVal))
                {
                    this[fullKey] = boolVal;
                }
                else if (double.TryParse(val.ToString(), out doubleVal))
                {
                    this[fullKey] = doubleVal;
                }
                else if (int.TryParse(val.ToString(), out intVal))
                {
                    this[fullKey] = intVal;
                }
                else
                {
                    this[fullKey] = val.ToString();
                }
			}
		}

		/// <summary>
		/// Looks up the enum field whose name matches value.ToString() and returns its first
		/// DescriptionAttribute. For example, StackRoundOffEnum.Ten returns "Round off to nearest
		/// 10 chips". The value has to be a single named member, because for an unnamed number
		/// ToString yields digits, GetField finds no field, and fi is null.
		/// </summary>
		public static string GetEnumDescription(Enum value)
		{
			FieldInfo fi = value.GetType().GetField(value.ToString());

			DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

			if (attributes.Length > 0)
			{
				return attributes[0].Description;
			}
			else
			{
				// Members without a Description fall back to their name, so DifficultyEnum.Easy
				// gives "Easy".
				return value.ToString();
			}
		}
	}
}
