/*
 * Holds the quiz settings edited in a Windows Forms property grid, keeping every value in the base
 * class's keyed store. The constructor sets the static poker site manager and app options, then
 * Load copies each saved setting into the store, and Save copies them back. Properties convert
 * between stored forms (ints, fractions, strings) and editor forms (enum descriptions, whole
 * percentages, numeric strings). After each grid edit, PropertyChanged reverts out-of-range stack
 * and range values and then calls Validate. Validate snaps the tournament structure and blind
 * levels to ones the current site has, pulls minimums down to maximums and reports chip-count
 * conflicts.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Collections.Generic;
using SitNGoWizard.Localization;

namespace SitNGoWizard
{
	/// <summary>
	/// DefaultProperty makes TournamentStructure the property a designer selects first.
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(SitNGoWizard.PropertySorter))]
	[System.ComponentModel.DefaultProperty("TournamentStructure")]
	public class QuizOptions : Options
	{
		#region Constructor
		/// <summary>
		/// Used by Load when the saved poker site is empty; it stays the site if no site ID
		/// prefixes the saved structure name.
		/// </summary>
		private const string DEFAULT_POKER_SITE = "PokerStars";
		/// <summary>
		/// Fallback name matched by CurrentTournamentStruture against each structure's ToString
		/// when the stored structure is not found for the site.
		/// </summary>
		private const string DEFAULT_TOURNAMENT_STRUCTURE = "PokerStars No Limit Hold'em Full Table";

		/// <summary>
		/// The static fields are set before Load because Load and Validate reach the site manager
		/// through them. Since they are static, every construction replaces them for all instances.
		/// </summary>
		public QuizOptions(IPokerSiteManager pokerSiteManger, Options appOptions)
		{
			s_pokerSiteManager = pokerSiteManger;
			s_appOptions = appOptions;

			// Validate, run at the end of Load, needs the site to have at least one tournament
			// structure; with none, CurrentTournamentStruture returns null and Validate cannot
			// take its ToString.
			Load();
		}
		#endregion

		#region Methods
		/// <summary>
		/// Each setting is copied under its key in the same types Save casts back to: ints, doubles
		/// for ranges and strings for blind levels, model, site and structure. The site and
		/// structure must be loaded before the repair block below, and Validate must come last so
		/// it checks the final values.
		/// </summary>
		public void Load()
		{
			this[quizHeroAction] = SitNGoWizard.Properties.Settings.Default.QuizHeroAction;
			this[quizBlindLevelMax] = SitNGoWizard.Properties.Settings.Default.QuizBlindLevelMax;
			this[quizBlindLevelMin] = SitNGoWizard.Properties.Settings.Default.QuizBlindLevelMin;
			this[quizDifficulty] = SitNGoWizard.Properties.Settings.Default.QuizDifficulty;
			this[quizEquityModel] = SitNGoWizard.Properties.Settings.Default.QuizEquityModel;

			this[quizReviewMode] = SitNGoWizard.Properties.Settings.Default.QuizReviewMode;
			this[quizStackRoundOff] = SitNGoWizard.Properties.Settings.Default.QuizStackRoundOff;
			this[quizHeroPosition] = SitNGoWizard.Properties.Settings.Default.QuizHeroPosition;
			this[quizHeroStackMax] = SitNGoWizard.Properties.Settings.Default.QuizHeroStackMax;
			this[quizHeroStackMin] = SitNGoWizard.Properties.Settings.Default.QuizHeroStackMin;

			this[quizMaximumPlayers] = SitNGoWizard.Properties.Settings.Default.QuizMaximumPlayers;
			this[quizMinimumPlayers] = SitNGoWizard.Properties.Settings.Default.QuizMinimumPlayers;
			this[quizAnswerMode] = SitNGoWizard.Properties.Settings.Default.QuizAnswerMode;
			this[quizOpponentCallRangeMax] = SitNGoWizard.Properties.Settings.Default.QuizOpponentCallRangeMax;
			this[quizOpponentCallRangeMin] = SitNGoWizard.Properties.Settings.Default.QuizOpponentCallRangeMin;

			this[quizOpponentPreviousAction] = SitNGoWizard.Properties.Settings.Default.QuizOpponentPreviousAction;
			this[quizOpponentOpenRangeMax] = SitNGoWizard.Properties.Settings.Default.QuizOpponentOpenRangeMax;
			this[quizOpponentOpenRangeMin] = SitNGoWizard.Properties.Settings.Default.QuizOpponentOpenRangeMin;
			this[quizOpponentOvercallRangeMax] = SitNGoWizard.Properties.Settings.Default.QuizOpponentOvercallRangeMax;
			this[quizOpponentOvercallRangeMin] = SitNGoWizard.Properties.Settings.Default.QuizOpponentOvercallRangeMin;

			this[quizOpponentStackMax] = SitNGoWizard.Properties.Settings.Default.QuizOpponentStackMax;
			this[quizOpponentStackMin] = SitNGoWizard.Properties.Settings.Default.QuizOpponentStackMin;
			this[quizOpponentModel] = SitNGoWizard.Properties.Settings.Default.QuizOpponentModel;
			this[quizPokerSite] = SitNGoWizard.Properties.Settings.Default.QuizPokerSite;
			this[quizTournamentStructure] = SitNGoWizard.Properties.Settings.Default.QuizTournamentStructure;
			//defaults above are overriden, due to changes in configuration file for Poker room structures when changing pokert room name
			if( string.IsNullOrEmpty(this[quizPokerSite].ToString()) )
			{
				// Example: empty site and saved structure "Xyz Turbo" with an ID "xyz" in the
				// list: the case-insensitive prefix matches, the site becomes "xyz" and
				// Substring(4) leaves "Turbo", dropping the ID and the one separator character
				// after it.
				this[quizPokerSite] = DEFAULT_POKER_SITE;
				foreach(string id in s_pokerSiteManager.PokerSiteIDs)
				{
					// IDs are tried in the manager's order and the first prefix match wins, so an
					// ID that is a prefix of another listed later takes precedence.
					if(this[quizTournamentStructure].ToString().ToLower().StartsWith(id.ToLower()))
					{
						this[quizPokerSite] = id;
						this[quizTournamentStructure] = this[quizTournamentStructure].ToString().Substring(id.Length + 1);
						break;
					}
				}
			}
	
			// StaticOptions always points to the instance loaded most recently.
			QuizOptions.StaticOptions = this;
			Validate();
			
			log.Debug("Load");
			DumpToLog();
		}

		/// <summary>
		/// Each cast needs the stored value to still have the type Load gave it; a range stored as
		/// an int instead of a double would throw here. Settings.Default.Save is not called in this
		/// method, so values are only assigned to the in-memory settings.
		/// </summary>
		public void Save()
		{
			SitNGoWizard.Properties.Settings.Default.QuizHeroAction = (int)this[quizHeroAction];
			SitNGoWizard.Properties.Settings.Default.QuizBlindLevelMax = (string)this[quizBlindLevelMax];
			SitNGoWizard.Properties.Settings.Default.QuizBlindLevelMin = (string)this[quizBlindLevelMin];
			SitNGoWizard.Properties.Settings.Default.QuizDifficulty = (int)this[quizDifficulty];
			SitNGoWizard.Properties.Settings.Default.QuizEquityModel = (int)this[quizEquityModel];

			SitNGoWizard.Properties.Settings.Default.QuizReviewMode = (int)this[quizReviewMode];
			SitNGoWizard.Properties.Settings.Default.QuizStackRoundOff = (int)this[quizStackRoundOff];
			SitNGoWizard.Properties.Settings.Default.QuizHeroPosition = (int)this[quizHeroPosition];
			SitNGoWizard.Properties.Settings.Default.QuizHeroStackMax = (int)this[quizHeroStackMax];
			SitNGoWizard.Properties.Settings.Default.QuizHeroStackMin = (int)this[quizHeroStackMin];

			SitNGoWizard.Properties.Settings.Default.QuizMaximumPlayers = (int)this[quizMaximumPlayers];
			SitNGoWizard.Properties.Settings.Default.QuizMinimumPlayers = (int)this[quizMinimumPlayers];
			SitNGoWizard.Properties.Settings.Default.QuizAnswerMode = (int)this[quizAnswerMode];
			SitNGoWizard.Properties.Settings.Default.QuizOpponentCallRangeMax = (double)this[quizOpponentCallRangeMax];
			SitNGoWizard.Properties.Settings.Default.QuizOpponentCallRangeMin = (double)this[quizOpponentCallRangeMin];

			SitNGoWizard.Properties.Settings.Default.QuizOpponentPreviousAction = (int)this[quizOpponentPreviousAction];
			SitNGoWizard.Properties.Settings.Default.QuizOpponentOpenRangeMax = (double)this[quizOpponentOpenRangeMax];
			SitNGoWizard.Properties.Settings.Default.QuizOpponentOpenRangeMin = (double)this[quizOpponentOpenRangeMin];
			SitNGoWizard.Properties.Settings.Default.QuizOpponentOvercallRangeMax = (double)this[quizOpponentOvercallRangeMax];
			SitNGoWizard.Properties.Settings.Default.QuizOpponentOvercallRangeMin = (double)this[quizOpponentOvercallRangeMin];

			SitNGoWizard.Properties.Settings.Default.QuizOpponentStackMax = (int)this[quizOpponentStackMax];
			SitNGoWizard.Properties.Settings.Default.QuizOpponentStackMin = (int)this[quizOpponentStackMin];
			SitNGoWizard.Properties.Settings.Default.QuizOpponentModel = (string)this[quizOpponentModel];
			SitNGoWizard.Properties.Settings.Default.QuizPokerSite = (string)this[quizPokerSite];
			SitNGoWizard.Properties.Settings.Default.QuizTournamentStructure = (string)this[quizTournamentStructure];

			log.Debug("Save");
			DumpToLog();
		}

		/// <summary>
		/// Every key must hold a non-null value, because each one is turned into text with ToString
		/// before logging.
		/// </summary>
		void DumpToLog()
		{
			log.DebugFormat("quizHeroAction={0}", this[quizHeroAction].ToString());
			log.DebugFormat("quizBlindLevelMax={0}", this[quizBlindLevelMax].ToString());
			log.DebugFormat("quizBlindLevelMin={0}", this[quizBlindLevelMin].ToString());
			log.DebugFormat("quizDifficulty={0}", this[quizDifficulty].ToString());
			log.DebugFormat("quizEquityModel={0}", this[quizEquityModel].ToString());

			log.DebugFormat("quizReviewMode={0}", this[quizReviewMode].ToString());
			log.DebugFormat("quizStackRoundOff={0}", this[quizStackRoundOff].ToString());
			log.DebugFormat("quizHeroPosition={0}", this[quizHeroPosition].ToString());
			log.DebugFormat("quizHeroStackMax={0}", this[quizHeroStackMax].ToString());
			log.DebugFormat("quizHeroStackMin={0}", this[quizHeroStackMin].ToString());

			log.DebugFormat("quizMaximumPlayers={0}", this[quizMaximumPlayers].ToString());
			log.DebugFormat("quizMinimumPlayers={0}", this[quizMinimumPlayers].ToString());
			log.DebugFormat("quizAnswerMode={0}", this[quizAnswerMode].ToString());
			log.DebugFormat("quizOpponentCallRangeMax={0}", this[quizOpponentCallRangeMax].ToString());
			log.DebugFormat("quizOpponentCallRangeMin={0}", this[quizOpponentCallRangeMin].ToString());

			log.DebugFormat("quizOpponentPreviousAction={0}", this[quizOpponentPreviousAction].ToString());
			log.DebugFormat("quizOpponentOpenRangeMax={0}", this[quizOpponentOpenRangeMax].ToString());
			log.DebugFormat("quizOpponentOpenRangeMin={0}", this[quizOpponentOpenRangeMin].ToString());
			log.DebugFormat("quizOpponentOvercallRangeMax={0}", this[quizOpponentOvercallRangeMax].ToString());
			log.DebugFormat("quizOpponentOvercallRangeMin={0}", this[quizOpponentOvercallRangeMin].ToString());

			log.DebugFormat("quizOpponentStackMax={0}", this[quizOpponentStackMax].ToString());
			log.DebugFormat("quizOpponentStackMin={0}", this[quizOpponentStackMin].ToString());
			log.DebugFormat("quizOpponentModel={0}", this[quizOpponentModel].ToString());
			log.DebugFormat("quizPokerSite={0}", this[quizPokerSite].ToString());
			log.DebugFormat("quizTournamentStructure={0}", this[quizTournamentStructure].ToString());
		}
		#endregion

		#region General Properties
		/// <summary>
		/// Resource keys handed to the LocalizedCategory attributes that group the properties into
		/// general, hero and opponent sections.
		/// </summary>
		private const string CATEGORY_General = "QuizGeneralOptionsStrings.Category";
		private const string CATEGORY_Hero = "QuizHeroOptionsStrings.Category";
		private const string CATEGORY_Opponent = "QuizOpponentOptionsStrings.Category";
		
		
		[LocalizedDescription("QuizGeneralOptionsStrings.PokerSiteDescription")]
		[LocalizedDisplayName("QuizGeneralOptionsStrings.PokerSite")]
		[LocalizedCategory(CATEGORY_General)]
		[DefaultValue(DEFAULT_POKER_SITE)]
		[TypeConverter(typeof(QuizPokerSiteIDConverter))]
		[PropertyOrder(10)]
		public string PokerSite
		{
			get
			{
				return this[quizPokerSite].ToString();
			}
			// Changing the site replaces the structure with the manager's default for the new
			// site. This assignment does not go through the TournamentStructure setter, so the
			// player counts are not raised here.
			set
			{
				this[quizPokerSite] = value;
				this[quizTournamentStructure] = s_pokerSiteManager.GetDefaultTournamentStructure(value, s_appOptions);
			}
		}

		[LocalizedDescription("QuizGeneralOptionsStrings.TournamentStructureDescription")]
		[LocalizedDisplayName("QuizGeneralOptionsStrings.TournamentStructure")]
		[LocalizedCategory(CATEGORY_General)]
		[DefaultValue(DEFAULT_TOURNAMENT_STRUCTURE)]
		[TypeConverter(typeof(QuizTournamentStructureConverter))]
		[PropertyOrder(20)]
		public string TournamentStructure
		{
			get
			{
				return this[quizTournamentStructure].ToString();
			}
			// The name is stored first so CurrentTournamentStruture resolves the new structure.
			// Player counts are only raised, never lowered: a structure needing 3 players with
			// minimum 2 and maximum 4 gives minimum 3 and maximum 4.
			set
			{
				this[quizTournamentStructure] = value;
				// If the name is not found for the site, this reads the fallback structure's
				// player count instead.
				int tableMinimum = this.CurrentTournamentStruture.MinimumPlayerCount;
				if (int.Parse(this.MinimumPlayers) < tableMinimum)
				{
					this.MinimumPlayers = tableMinimum.ToString();
				}
				if (int.Parse(this.MaximumPlayers) < tableMinimum)
				{
					this.MaximumPlayers = tableMinimum.ToString();
				}
			}
		}

		[LocalizedDescription("QuizGeneralOptionsStrings.DifficultyDescription")]
		[LocalizedDisplayName("QuizGeneralOptionsStrings.Difficulty")]
		[LocalizedCategory(CATEGORY_General)]
		[DefaultValue(DifficultyEnum.Easy)]
		[PropertyOrder(30)]
		public DifficultyEnum Difficulty
		{
			get
			{
				// Enums are stored by numeric value, so renumbering or reordering the enum members
				// changes what saved settings mean.
				return (DifficultyEnum)this[quizDifficulty];
			}
			set
			{
				this[quizDifficulty] = (int)value;
			}
		}

		[LocalizedDescription("QuizGeneralOptionsStrings.EquityModelDescription")]
		[LocalizedDisplayName("QuizGeneralOptionsStrings.EquityModel")]
		[LocalizedCategory(CATEGORY_General)]
		[DefaultValue(QuizEquityModelEnum.ICM)]
		[PropertyOrder(33)]
		public QuizEquityModelEnum EquityModel
		{
			get
			{
				return (QuizEquityModelEnum)this[quizEquityModel];
			}
			set
			{
				this[quizEquityModel] = (int)value;
			}
		}


		[LocalizedDescription("QuizGeneralOptionsStrings.ReviewModeDescription")]
		[LocalizedDisplayName("QuizGeneralOptionsStrings.ReviewMode")]
		[LocalizedCategory(CATEGORY_General)]
		[DefaultValue(ReviewModeEnum.NoReview)]
		[PropertyOrder(35)]
		public ReviewModeEnum ReviewMode
		{
			get
			{
				return (ReviewModeEnum)this[quizReviewMode];
			}
			set
			{
				this[quizReviewMode] = (int)value;
			}
		}

		[LocalizedDescription("QuizGeneralOptionsStrings.StackRoundOffDescription")]
		[LocalizedDisplayName("QuizGeneralOptionsStrings.StackRoundOff")]
		[LocalizedCategory(CATEGORY_General)]
		[DefaultValue(StackRoundOffEnum.None)]
		[PropertyOrder(36)]
		public StackRoundOffEnum StackRoundOff
		{
			get
			{
				return (StackRoundOffEnum)this[quizStackRoundOff];
			}
			set
			{
				this[quizStackRoundOff] = (int)value;
			}
		}

		/// <summary>
		/// Exposed as a string for the converter but stored as an int; the setter's int.Parse
		/// throws on text that is not a number.
		/// </summary>
		[LocalizedDescription("QuizGeneralOptionsStrings.MinimumPlayersDescription")]
		[LocalizedDisplayName("QuizGeneralOptionsStrings.MinimumPlayers")]
		[LocalizedCategory(CATEGORY_General)]
		[DefaultValue("2")]
		[TypeConverter(typeof(MinimumPlayerCountConverter))]
		[PropertyOrder(40)]
		public string MinimumPlayers
		{
			get
			{
				return this[quizMinimumPlayers].ToString();
			}
			set
			{
				this[quizMinimumPlayers] = int.Parse(value);
			}
		}

		[LocalizedDescription("QuizGeneralOptionsStrings.MaximumPlayersDescription")]
		[LocalizedDisplayName("QuizGeneralOptionsStrings.MaximumPlayers")]
		[LocalizedCategory(CATEGORY_General)]
		[DefaultValue("4")]
		[TypeConverter(typeof(MaximumPlayerCountConverter))]
		[PropertyOrder(50)]
		public string MaximumPlayers
		{
			get
			{
				return this[quizMaximumPlayers].ToString();
			}
			set
			{
				this[quizMaximumPlayers] = int.Parse(value);
			}
		}

		/// <summary>
		/// Stored as level text or Options.ANY; Validate replaces any other text with the nearest
		/// level of the current structure.
		/// </summary>
		[LocalizedDescription("QuizGeneralOptionsStrings.MinimumBlindLevelDescription")]
		[LocalizedDisplayName("QuizGeneralOptionsStrings.MinimumBlindLevel")]
		[LocalizedCategory(CATEGORY_General)]
		[DefaultValue(Options.ANY)]
		[TypeConverter(typeof(MinimumBlindLevelConverter))]
		[PropertyOrder(60)]
		public string MinimumBlindLevel
		{
			get
			{
				return this[quizBlindLevelMin].ToString();
			}
			set
			{
				this[quizBlindLevelMin] = value;
			}
		}

		[LocalizedDescription("QuizGeneralOptionsStrings.MaximumBlindLevelDescription")]
		[LocalizedDisplayName("QuizGeneralOptionsStrings.MaximumBlindLevel")]
		[LocalizedCategory(CATEGORY_General)]
		[DefaultValue(Options.ANY)]
		[TypeConverter(typeof(MaximumBlindLevelConverter))]
		[PropertyOrder(70)]
		public string MaximumBlindLevel
		{
			get
			{
				return this[quizBlindLevelMax].ToString();
			}
			set
			{
				this[quizBlindLevelMax] = value;
			}
		}

		#endregion

		#region Hero Properties

		[LocalizedDescription("QuizHeroOptionsStrings.HeroPositionDescription")]
		[LocalizedDisplayName("QuizHeroOptionsStrings.HeroPosition")]
		[LocalizedCategory(CATEGORY_Hero)]
		[DefaultValue("Any")]
		[TypeConverter(typeof(HeroPositionConverter))]
		[PropertyOrder(10)]
		public string HeroPosition
		{
			// Returns the enum's description text. If the cast or lookup throws, the description
			// of Any is shown, though the stored number is left as is.
			get
			{
				string notDefined = string.Empty;
				try
				{
					notDefined = QuizOptions.GetEnumDescription((HeroPositionEnum)this[quizHeroPosition]);
				}
				catch (Exception)
				{
					notDefined = QuizOptions.GetEnumDescription(Options.HeroPositionEnum.Any);
				}
				return notDefined;
			}
			set
			{
				// Matches the text against each enum value's description; text matching none
				// leaves the stored position unchanged.
				foreach (HeroPositionEnum x in Enum.GetValues(typeof(Options.HeroPositionEnum)))
				{
					if (value == QuizOptions.GetEnumDescription(x))
					{
						this[quizHeroPosition] = (int)x;
						break;
					}
				}
			}
		}

		[LocalizedDescription("QuizHeroOptionsStrings.HeroActionDescription")]
		[LocalizedDisplayName("QuizHeroOptionsStrings.HeroAction")]
		[LocalizedCategory(CATEGORY_Hero)]
		[DefaultValue("Push or call")]
		[TypeConverter(typeof(HeroActionConverter))]
		[PropertyOrder(20)]
		public string HeroAction
		{
			get
			{
				string notDefined = string.Empty;
				try
				{
					notDefined = QuizOptions.GetEnumDescription((HeroActionEnum)this[quizHeroAction]);
				}
				catch (Exception)
				{
					notDefined = QuizOptions.GetEnumDescription(Options.HeroActionEnum.PushOrCall);
				}
				return notDefined;
			}
			// Only the three listed descriptions are recognised; any other text is ignored and the
			// stored action stays.
			set
			{
				if (value == QuizOptions.GetEnumDescription(HeroActionEnum.PushOrCall))
				{
					this[quizHeroAction] = (int)HeroActionEnum.PushOrCall;
				}
				else if (value == QuizOptions.GetEnumDescription(HeroActionEnum.PushOnly))
				{
					this[quizHeroAction] = (int)HeroActionEnum.PushOnly;
				}
				else if (value == QuizOptions.GetEnumDescription(HeroActionEnum.CallOnly))
				{
					this[quizHeroAction] = (int)HeroActionEnum.CallOnly;
				}
			}
		}

		/// <summary>
		/// Stack bounds are plain ints; PropertyChanged reverts negative values and a minimum above
		/// a nonzero maximum.
		/// </summary>
		[LocalizedDescription("QuizHeroOptionsStrings.MinimumHeroStackDescription")]
		[LocalizedDisplayName("QuizHeroOptionsStrings.MinimumHeroStack")]
		[LocalizedCategory(CATEGORY_Hero)]
		[DefaultValue(0)]
		[TypeConverter(typeof(StackConverter))]
		[PropertyOrder(30)]
		public int MinimumHeroStack
		{
			get
			{
				return (int)this[quizHeroStackMin];
			}
			set
			{
				this[quizHeroStackMin] = value;
			}
		}

		[LocalizedDescription("QuizHeroOptionsStrings.MaximumHeroStackDescription")]
		[LocalizedDisplayName("QuizHeroOptionsStrings.MaximumHeroStack")]
		[LocalizedCategory(CATEGORY_Hero)]
		[DefaultValue(100)]
		[TypeConverter(typeof(StackConverter))]
		[PropertyOrder(40)]
		public int MaximumHeroStack
		{
			get
			{
				return (int)this[quizHeroStackMax];
			}
			set
			{
				this[quizHeroStackMax] = value;
			}
		}

		#endregion
		#region Opponent Properties

		/// <summary>
		/// Stored verbatim as the text the converter supplies.
		/// </summary>
		[LocalizedDescription("QuizOpponentOptionsStrings.OpponentModelDescription")]
		[LocalizedDisplayName("QuizOpponentOptionsStrings.OpponentModel")]
		[LocalizedCategory(CATEGORY_Opponent)]
		[DefaultValue("Average")]
		[TypeConverter(typeof(QuizOpponentModelConverter))]
		[PropertyOrder(10)]
		public string OpponentModel
		{
			get
			{
				return this[quizOpponentModel].ToString();
			}
			set
			{
				this[quizOpponentModel] = value;
			}
		}

		[LocalizedDescription("QuizOpponentOptionsStrings.OpponentPreviousActionDescription")]
		[LocalizedDisplayName("QuizOpponentOptionsStrings.OpponentPreviousAction")]
		[LocalizedCategory(CATEGORY_Opponent)]
		[DefaultValue("Any")]
		[TypeConverter(typeof(OpponentPreviousActionConverter))]
		[PropertyOrder(20)]
		public string OpponentPreviousAction
		{
			get
			{
				string notDefined = string.Empty;
				try
				{
					notDefined = QuizOptions.GetEnumDescription((OpponentPreviousActionEnum)this[quizOpponentPreviousAction]);
				}
				catch (Exception)
				{
					notDefined = QuizOptions.GetEnumDescription(Options.OpponentPreviousActionEnum.Any);
				}
				return notDefined;
			}
			set
			{
				foreach (OpponentPreviousActionEnum x in Enum.GetValues(typeof(Options.OpponentPreviousActionEnum)))
				{
					if (value == QuizOptions.GetEnumDescription(x))
					{
						this[quizOpponentPreviousAction] = (int)x;
						break;
					}
				}
			}
		}

		[LocalizedDescription("QuizOpponentOptionsStrings.MinimumOpponentStackDescription")]
		[LocalizedDisplayName("QuizOpponentOptionsStrings.MinimumOpponentStack")]
		[LocalizedCategory(CATEGORY_Opponent)]
		[DefaultValue(0)]
		[TypeConverter(typeof(StackConverter))]
		[PropertyOrder(30)]
		public int MinimumOpponentStack
		{
			get
			{
				return (int)this[quizOpponentStackMin];
			}
			set
			{
				this[quizOpponentStackMin] = value;
			}
		}

		[LocalizedDescription("QuizOpponentOptionsStrings.MaximumOpponentStackDescription")]
		[LocalizedDisplayName("QuizOpponentOptionsStrings.MaximumOpponentStack")]
		[LocalizedCategory(CATEGORY_Opponent)]
		[DefaultValue(100)]
		[TypeConverter(typeof(StackConverter))]
		[PropertyOrder(40)]
		public int MaximumOpponentStack
		{
			get
			{
				return (int)this[quizOpponentStackMax];
			}
			set
			{
				this[quizOpponentStackMax] = value;
			}
		}


		[LocalizedDescription("QuizOpponentOptionsStrings.MinimumOpponentPushRangeDescription")]
		[LocalizedDisplayName("QuizOpponentOptionsStrings.MinimumOpponentPushRange")]
		[LocalizedCategory(CATEGORY_Opponent)]
		[DefaultValue(0)]
		[TypeConverter(typeof(HandRangeConverter))]
		[PropertyOrder(50)]
		public int MinimumOpponentPushRange
		{
			get
			{
				// Stored as a fraction and shown as a percentage, rounded to the nearest whole number.
				// For example, 0.25 is shown as 25. The setter stores value * .01.
				return (int)Math.Round(100 * (double)this[quizOpponentOpenRangeMin]);
			}
			// Example: 25 is stored as 0.25. Fractions that are not whole percentages round on the
			// way out, so 0.333 shows as 33.
			set
			{
				this[quizOpponentOpenRangeMin] = .01 * (double)value;
			}
		}


		[LocalizedDescription("QuizOpponentOptionsStrings.MaximumOpponentPushRangeDescription")]
		[LocalizedDisplayName("QuizOpponentOptionsStrings.MaximumOpponentPushRange")]
		[LocalizedCategory(CATEGORY_Opponent)]
		[DefaultValue(100)]
		[TypeConverter(typeof(HandRangeConverter))]
		[PropertyOrder(60)]
		public int MaximumOpponentPushRange
		{
			get
			{
				return (int)Math.Round(100 * (double)this[quizOpponentOpenRangeMax]);
			}
			set
			{
				this[quizOpponentOpenRangeMax] = .01 * (double)value;
			}
		}

		[LocalizedDescription("QuizOpponentOptionsStrings.MinimumOpponentCallRangeDescription")]
		[LocalizedDisplayName("QuizOpponentOptionsStrings.MinimumOpponentCallRange")]
		[LocalizedCategory(CATEGORY_Opponent)]
		[DefaultValue(0)]
		[TypeConverter(typeof(HandRangeConverter))]
		[PropertyOrder(70)]
		public int MinimumOpponentCallRange
		{
			get
			{
				return (int)Math.Round(100 * (double)this[quizOpponentCallRangeMin]);
			}
			set
			{
				this[quizOpponentCallRangeMin] = .01 * (double)value;
			}
		}

		[LocalizedDescription("QuizOpponentOptionsStrings.MaximumOpponentCallRangeDescription")]
		[LocalizedDisplayName("QuizOpponentOptionsStrings.MaximumOpponentCallRange")]
		[LocalizedCategory(CATEGORY_Opponent)]
		[DefaultValue(100)]
		[TypeConverter(typeof(HandRangeConverter))]
		[PropertyOrder(80)]
		public int MaximumOpponentCallRange
		{
			get
			{
				return (int)Math.Round(100 * (double)this[quizOpponentCallRangeMax]);
			}
			set
			{
				this[quizOpponentCallRangeMax] = .01 * (double)value;
			}
		}

		[LocalizedDescription("QuizOpponentOptionsStrings.MinimumOpponentOverCallRangeDescription")]
		[LocalizedDisplayName("QuizOpponentOptionsStrings.MinimumOpponentOverCallRange")]
		[LocalizedCategory(CATEGORY_Opponent)]
		[DefaultValue(0)]
		[TypeConverter(typeof(HandRangeConverter))]		
		[PropertyOrder(90)]
		public int MinimumOpponentOverCallRange
		{
			get
			{
				return (int)Math.Round(100 * (double)this[quizOpponentOvercallRangeMin]);
			}
			set
			{
				this[quizOpponentOvercallRangeMin] = .01 * (double)value;
			}
		}

		[LocalizedDescription("QuizOpponentOptionsStrings.MaximumOpponentOvercallRangeDescription")]
		[LocalizedDisplayName("QuizOpponentOptionsStrings.MaximumOpponentOvercallRange")]
		[LocalizedCategory(CATEGORY_Opponent)]
		[DefaultValue(100)]
		[TypeConverter(typeof(HandRangeConverter))]
		[PropertyOrder(100)]
		public int MaximumOpponentOvercallRange
		{
			get
			{
				return (int)Math.Round(100 * (double)this[quizOpponentOvercallRangeMax]);
			}
			set
			{
				this[quizOpponentOvercallRangeMax] = .01 * (double)value;
			}
		}


		#endregion
		#region Non-Editable Properties

		/// <summary>
		/// Chooses the site's structure whose ToString equals the stored name. Without one, the
		/// structure named DEFAULT_TOURNAMENT_STRUCTURE is used if the site has it, otherwise the
		/// first in the list. An empty list gives null.
		/// </summary>
		[Category("None")]
		[Browsable(false)]
		public TournamentStructure CurrentTournamentStruture
		{
			get
			{
				List<TournamentStructure> tournamentStructures = s_pokerSiteManager.GetTournamentStructures(this[quizPokerSite].ToString());
				TournamentStructure defaultTS = null;
				TournamentStructure backupDefaultTS = null;
				foreach (TournamentStructure ts in tournamentStructures)
				{
					if (ts.ToString() == this[quizTournamentStructure].ToString())
					{
						defaultTS = ts;
						break;
					}
					else if (ts.ToString() == QuizOptions.DEFAULT_TOURNAMENT_STRUCTURE)
					{
						// A default-named structure replaces any earlier first-in-list backup, and
						// later structures never replace it.
						backupDefaultTS = ts;
					}
					else if (backupDefaultTS == null)
					{
						backupDefaultTS = ts;
					}
				}
				if (defaultTS == null)
				{
					defaultTS = backupDefaultTS;
				}

				return defaultTS;
			}
		}

		#endregion
		#region General Methods
		/// <summary>
		/// Returns the text of the level with the smallest absolute Compare result; ties keep the
		/// earlier level because of the strict less-than. A structure with no levels gives ANY.
		/// </summary>
		private string GetNearestBlindLevelDescription(string levelDescription)
		{
			if (levelDescription == Options.ANY)
			{
				return Options.ANY;
			}

			string closestTypeDescription = Options.ANY;
			int shortestDifference = Int32.MaxValue;
			TournamentStructure t = CurrentTournamentStruture;
			int diff;
			foreach (TournamentStructure.Level l in t.Levels)
			{
				// Once a difference of 0 is found, later levels are no longer compared.
				if (shortestDifference > 0)
				{
					diff = Math.Abs(l.Compare(levelDescription));
					if (diff < shortestDifference)
					{
						closestTypeDescription = l.ToString();
						shortestDifference = diff;
					}
				}
			}

			return closestTypeDescription;
		}
		
		private static readonly log4net.ILog log
                    = log4net.LogManager.GetLogger(typeof(AppOptions));
		/// <summary>
		/// Set by every Load, so it refers to the instance loaded last.
		/// </summary>
		public static QuizOptions StaticOptions = null;
		/// <summary>
		/// Shared by all instances and replaced by each constructor call.
		/// </summary>
		public static IPokerSiteManager s_pokerSiteManager = null;
		internal static Options s_appOptions = null;
		#endregion

		/// <summary>
		/// Runs after the grid has already stored the new value through the setter, so each check
		/// reads the new value and, when it fails, writes e.OldValue back. Validate then runs
		/// whatever property changed.
		/// </summary>
		public void PropertyChanged(System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			switch (e.ChangedItem.PropertyDescriptor.Name)
			{
				case "HeroPosition":
					HeroActionEnum action = (HeroActionEnum)this[quizHeroAction];
					HeroPositionEnum position = (HeroPositionEnum)this[quizHeroPosition];
					// A CallOnly action under the gun and a PushOnly action in the big blind are
					// both changed to PushOrCall when the position changes.
					if (position == HeroPositionEnum.UnderTheGun && action == HeroActionEnum.CallOnly)
					{
						this[quizHeroAction] = (int)HeroActionEnum.PushOrCall;
					}
					else if (position == HeroPositionEnum.BigBlind && action == HeroActionEnum.PushOnly)
					{
						this[quizHeroAction] = (int)HeroActionEnum.PushOrCall;
					}
					break;
				case "HeroAction":
					break;
				case "MinimumHeroStack":
					{
						int min = (int)this[quizHeroStackMin];
						int max = (int)this[quizHeroStackMax];
						// && binds tighter than ||, so a maximum of 0 skips the min-over-max test.
						// Example: min 50, max 30 is reverted; min 50, max 0 is kept here, but
						// Validate then clamps min to 0.
						if (min < 0 || max > 0 && min > max)
						{
							this[quizHeroStackMin] = (int)e.OldValue;
						}
					}
					break;
				case "MaximumHeroStack":
					{
						int min = (int)this[quizHeroStackMin];
						int max = (int)this[quizHeroStackMax];
						if (max < 0 || max > 0 && min > max)
						{
							this[quizHeroStackMax] = (int)e.OldValue;
						}
					}
					break;
				case "OpponentModel":
					break;
				case "OpponentPreviousAction":
					break;
				case "MinimumOpponentPushRange":
					{
						int min = (int)Math.Round(100 * (double)this[quizOpponentOpenRangeMin]);
						int max = (int)Math.Round(100 * (double)this[quizOpponentOpenRangeMax]);
						// e.OldValue is the whole percentage shown in the grid, so it is scaled
						// back by .01. Example: an edit from 20 to 120 restores 0.20.
						if (0 > min || 100 < min || (0 < max && min > max))
						{
							this[quizOpponentOpenRangeMin] = .01 * (int)e.OldValue;
						}
					}
					break;
				case "MaximumOpponentPushRange":
					{
						int min = (int)Math.Round(100 * (double)this[quizOpponentOpenRangeMin]);
						int max = (int)Math.Round(100 * (double)this[quizOpponentOpenRangeMax]);
						// Same bounds as the minimum case, tested on the new maximum; a maximum of
						// 0 skips the min-over-max test.
						if (0 > max || 100 < max || (0 < max && min > max))
						{
							this[quizOpponentOpenRangeMax] = .01 * (int)e.OldValue;
						}
					}
					break;
				case "MinimumOpponentCallRange":
					{
						int min = (int)Math.Round(100 * (double)this[quizOpponentCallRangeMin]);
						int max = (int)Math.Round(100 * (double)this[quizOpponentCallRangeMax]);
						if (0 > min || 100 < min || (0 < max && min > max))
						{
							this[quizOpponentCallRangeMin] = .01 * (int)e.OldValue;
						}
					}
					break;
				case "MaximumOpponentCallRange":
					{
						int min = (int)Math.Round(100 * (double)this[quizOpponentCallRangeMin]);
						int max = (int)Math.Round(100 * (double)this[quizOpponentCallRangeMax]);
						if (0 > max || 100 < max || (0 < max && min > max))
						{
							this[quizOpponentCallRangeMax] = .01 * (int)e.OldValue;
						}
					}
					break;
				case "MinimumOpponentStack":
					{
						int min = (int)this[quizOpponentStackMin];
						int max = (int)this[quizOpponentStackMax];
						if (min < 0 || max > 0 && min > max)
						{
							this[quizOpponentStackMin] = (int)e.OldValue;
						}
					}
					break;
				case "MaximumOpponentStack":
					{
						int min = (int)this[quizOpponentStackMin];
						int max = (int)this[quizOpponentStackMax];
						if (max < 0 || max > 0 && (min > max))
						{
							this[quizOpponentStackMax] = (int)e.OldValue;
						}
					}
					break;
				// Overcall range edits and the other properties land here, so only Validate's
				// clamps apply to them.
				default:
					break;
			}

			// Validate runs after every edit; the message it returns is not used in this method.
			Validate();
		}
		#region Helper Methods

		[Category("None")]
		[Browsable(false)]
		public int MinimumAllowableBigBlind
		{
			// Total chips = ChipCount × PlayerCount, divided by the largest stacks combined at the
			// fewest players, rounded down plus one. Example: 1500 × 9 = 13500, hero max 20, 3
			// players, opponent max 20: 20 + 2 × 20 = 60, 13500 / 60 = 225, result 226.
			get
			{
				TournamentStructure t = CurrentTournamentStruture;
				int totalChips = t.ChipCount * t.PlayerCount;
				int chipsPerPlayerNeeded = (int)this[quizHeroStackMax] + ((int)this[quizMinimumPlayers] - 1) * (int)this[quizOpponentStackMax];

				// With all those maximums at 0 the division is skipped and Int32.MaxValue is
				// returned.
				if (chipsPerPlayerNeeded == 0)
				{
					return Int32.MaxValue;
				}
				int bigBlind = (int)((double)totalChips / (double)chipsPerPlayerNeeded) + 1;
				return bigBlind;
			}
		}

			[Category("None")]
			[Browsable(false)]
		public int MaximumAllowableBigBlind
		{
			// Divides total chips by the smallest stacks combined at the most players, rounded
			// down. Example: 13500 chips, hero min 10, 4 players, opponent min 10: 10 + 3 × 10 =
			// 40, so 337. All minimums 0 give Int32.MaxValue, and then Validate's minimum-level
			// check never fires.
			get
			{
				TournamentStructure t = CurrentTournamentStruture;
				int totalChips = t.ChipCount * t.PlayerCount;
				int chipsPerPlayerNeeded = (int)this[quizHeroStackMin] + ((int)this[quizMaximumPlayers] - 1) * (int)this[quizOpponentStackMin];

				if (chipsPerPlayerNeeded == 0)
				{
					return Int32.MaxValue;
				}

				int bigBlind = (int)((double)totalChips / (double)chipsPerPlayerNeeded);
				return bigBlind;
			}
		}

		/// <summary>
		/// Returns an empty string when nothing conflicts, otherwise a message for the user. The
		/// structure is fixed first so blind levels snap to that structure's levels, and the range
		/// clamps come before the chip checks that read them.
		/// </summary>
		public string Validate()
		{
			string message = string.Empty;

			TournamentStructure t = CurrentTournamentStruture;
			// An unknown structure name is replaced by the name of the fallback that
			// CurrentTournamentStruture chose.
			this[quizTournamentStructure] = t.ToString();

			if (this[quizBlindLevelMin].ToString() != ANY)
			{
				this[quizBlindLevelMin] = GetNearestBlindLevelDescription(this[quizBlindLevelMin].ToString());
			}

			if (this[quizBlindLevelMax].ToString() != ANY)
			{
				this[quizBlindLevelMax] = GetNearestBlindLevelDescription(this[quizBlindLevelMax].ToString());
			}

			// Each clamp lowers the minimum to the maximum and never raises the maximum: hero
			// stacks 60 and 40 become 40 and 40.
			if ((int)this[quizHeroStackMin] > (int)this[quizHeroStackMax])
			{
				this[quizHeroStackMin] = this[quizHeroStackMax];
			}

			if ((double)this[quizOpponentOpenRangeMin] > (double)this[quizOpponentOpenRangeMax])
			{
				this[quizOpponentOpenRangeMin] = this[quizOpponentOpenRangeMax];
			}

			if ((double)this[quizOpponentCallRangeMin] > (double)this[quizOpponentCallRangeMax])
			{
				this[quizOpponentCallRangeMin] = this[quizOpponentCallRangeMax];
			}

			if ((double)this[quizOpponentOvercallRangeMin] > (double)this[quizOpponentOvercallRangeMax])
			{
				this[quizOpponentOvercallRangeMin] = this[quizOpponentOvercallRangeMax];
			}

			if ((int)this[quizOpponentStackMin] > (int)this[quizOpponentStackMax])
			{
				this[quizOpponentStackMin] = this[quizOpponentStackMax];
			}

			// The blind level was already snapped to an existing level above, so GetLevel looks up
			// text that the current structure has.
			if (this[quizBlindLevelMin].ToString() != ANY)
			{
				TournamentStructure.Level l = t.GetLevel(this[quizBlindLevelMin].ToString());
				if (l.BigBlind > this.MaximumAllowableBigBlind)
				{
					message = "The current minimum stack sizes for the hero and opponents will cause the total number of chips in play to be exceeded. Please reduce the hero or opponent's mimimum stack size.";
				}
			}

			// If both checks fail, this message replaces the earlier one, so only one message is
			// returned.
			if (this[quizBlindLevelMax].ToString() != ANY)
			{
				TournamentStructure.Level l = t.GetLevel(this[quizBlindLevelMax].ToString());
				if (l.BigBlind < this.MinimumAllowableBigBlind)
				{
					message = "The current maximum stack sizes for the hero and opponents will cause the total number of chips in play to be too small. Please increase the hero or opponent's maximum stack size.";
				}
			}
				
			return message;
		}
		#endregion
	}
}
