/*
 * Holds the application's user options for a property grid, backed by the keyed store inherited
 * from Options and by the generated Properties.Settings.Default. The constructor copies each
 * listed setting into the store, resolves the language at run time and forces future-game
 * simulation off. Each public property reads its entry with a fallback for an absent key and
 * writes the entry back, sometimes converting between a display string or whole percent and the
 * stored form. Save copies the store back into the settings, persists them and pushes the language
 * choices to LocalizationManager. DumpToLog writes every entry at debug level after loading and
 * after each save.
 */
using System;
using log4net;
using Syncfusion.Windows.Forms.Chart;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Principal;
using System.Windows.Forms.Design;

namespace SitNGoWizard
{
	using SitNGoWizard.Localization;
	using System.ComponentModel;

	/// <summary>
	/// TypeConverter names PropertySorter as the converter a PropertyGrid uses to list these
	/// properties. DefaultProperty names the property the grid selects first. The PropertyOrder
	/// numbers on the properties repeat across categories; for example, 10 appears in four of them.
	/// </summary>
	[TypeConverter(typeof(PropertySorter))]
	[DefaultProperty("EdgeMultiplier")]
	public class AppOptions : Options
	{
		/// <summary>
		/// One log4net logger, named after this type and shared by all instances. The constructor
		/// and Save write through it at debug level, by way of DumpToLog.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(typeof(AppOptions));
		
		#region Category

		/// <summary>
		/// Resource keys for the grid's category headings. Each key is passed to LocalizedCategory,
		/// so every property in a group carries the same key and a heading is renamed by changing
		/// one constant.
		/// </summary>
		private const string CATEGORY_General = "GeneralOptionsStrings.Category";
		/// <summary>
		/// Groups the edge, opponent range, equity and analysis display options.
		/// </summary>
		private const string CATEGORY_Analysis = "AnalysisOptionsStrings.Category";
		/// <summary>
		/// Groups the per-site show/hide switches further down.
		/// </summary>
		private const string CATEGORY_PokerSiteFilters = "PokerSiteFilterOptions.Category";
		/// <summary>
		/// Groups the per-site default tournament structure names that close the property list.
		/// </summary>
		private const string CATEGORY_DefaultTournamentStructures = "DefaultTournamentStructureOptions.Category";

		#endregion

		#region Game Options
		
		/// <summary>
		/// Presents the stored hand-filter code as a description string, and HandFilterConverter
		/// offers the choices. The store keeps the int form, because the setter writes (int) enum
		/// values and Save turns the entry back into an int with Convert.ToInt32.
		/// </summary>
		[LocalizedDisplayName("GeneralOptionsStrings.HandFilter")]
		[LocalizedDescription("GeneralOptionsStrings.HandFilterDescription")]
		[LocalizedCategory(CATEGORY_General)]
		[TypeConverter(typeof(HandFilterConverter))]
		[PropertyOrder(10)]
		[DefaultValue("Show all games")]
		public string HandFilter {
			// The stored boxed int is unboxed straight to HandFilterOption and passed to
			// GetEnumDescription. If the lookup or the cast throws for any reason, the catch
			// returns the ShowAll description, so the grid always gets some text rather than an
			// exception.
			get {
				string handFilterString = string.Empty;

				try
				{
					handFilterString = Options.GetEnumDescription((HandFilterOption) this[handFilter]);
				}
				catch (Exception)
				{
					handFilterString = Options.GetEnumDescription(HandFilterOption.ShowAll);
				}

				return handFilterString;
			}
			// Matches the incoming text against the three localized CommonStrings labels in order.
			// Any text that matches none of them, including null or the show-all text, stores
			// ShowAll. Example: the ShowWarningsLabel text stores
			// (int)HandFilterOption.ShowWarningsAndErrors, and a later read returns that value's
			// description.
			set {
				if (value == CommonStrings.Instance.ShowQualifiedGamesLabel) {
					this[handFilter] = (int)HandFilterOption.ShowQualified;
				}
				else if (value == CommonStrings.Instance.ShowWarningsLabel) {
					this[handFilter] = (int)HandFilterOption.ShowWarningsAndErrors;
				}
				else if (value == CommonStrings.Instance.ShowErrorsLabel) {
					this[handFilter] = (int)HandFilterOption.ShowErrors;
				}
				else {
					this[handFilter] = (int)HandFilterOption.ShowAll;
				}
			}
		}

		/// <summary>
		/// Shows the language as a display name, while the store and the settings keep the language
		/// name. LanguageUtil converts in both directions, and "English" is shown when the store
		/// has no entry.
		/// </summary>
		[LocalizedDisplayName("GeneralOptionsStrings.Language")]
		[LocalizedDescription("GeneralOptionsStrings.LanguageDescription")]
		[LocalizedCategory(CATEGORY_General)]
		[TypeConverter(typeof(LanguageConverter))]
		[PropertyOrder(15)]
		[DefaultValue("English")]
		public string Language
		{
			// Each read converts the stored name through GetLanguageDisplayName. The getter never
			// rewrites the entry itself, so the store always keeps the name form that Save
			// persists.
			get { 
				if ( ContainsKey(language) )
					return LanguageUtil.GetLanguageDisplayName(this[language].ToString());
				else
					return "English";
			}
			// Stores whatever GetLanguageName returns for the chosen display text. The
			// constructor, not this setter, is what replaces an empty entry with the current
			// language name.
			set {
				this[language] = LanguageUtil.GetLanguageName(value);
			}
		}

		/// <summary>
		/// Reads true when the key is absent. Save passes the stored value to
		/// LocalizationManager.SetAllowTransation only after persisting the settings, so an
		/// assignment here takes effect on the running UI at the next Save, not immediately.
		/// </summary>
		[LocalizedDisplayName("GeneralOptionsStrings.ShowTranslateLinks")]
		[LocalizedDescription("GeneralOptionsStrings.ShowTranslateLinksDescription")]
		[LocalizedCategory(CATEGORY_General)]
		[PropertyOrder(16)]
		[DefaultValue(true)]
		public bool ShowTranslateLinks {
			get {
				if (!ContainsKey(showTranslateLinks))
					return true;

				return (bool)this[showTranslateLinks];
			}
			set {
				this[showTranslateLinks] = value;
			}
		}
		
		/// <summary>
		/// An absent key reads true. Otherwise the entry is unboxed to bool, so the store must hold
		/// a bool under fourColorDeck; the constructor loads it from the bool setting and the
		/// setter stores the bool it is given.
		/// </summary>
		[LocalizedDisplayName("GeneralOptionsStrings.FourColorDeck")]
		[LocalizedDescription("GeneralOptionsStrings.FourColorDeckDescription")]
		[LocalizedCategory(CATEGORY_General)]
		[PropertyOrder(20)]
		[DefaultValue(true)]
		public bool FourColorDeck {
			get {
				if (!ContainsKey(fourColorDeck))
					return true;

				return (bool)this[fourColorDeck];
			}
			set {
				this[fourColorDeck] = value;
			}
		}
		
		/// <summary>
		/// Same absent-key default of true and the same bool unboxing as FourColorDeck. Save copies
		/// the entry to Settings.GraphicGameView.
		/// </summary>
		[LocalizedDisplayName("GeneralOptionsStrings.GraphicGameView")]
		[LocalizedDescription("GeneralOptionsStrings.GraphicGameViewDescription")]
		[LocalizedCategory(CATEGORY_General)]
		[PropertyOrder(25)]
		[DefaultValue(true)]
		public bool GraphicGameView {
			get {
				if (!ContainsKey(graphicGameView))
					return true;

				return (bool)this[graphicGameView];
			}
			set {
				this[graphicGameView] = value;
			}
		}

		/// <summary>
		/// Off unless set: an absent key reads false, matching its DefaultValue of false. A grid
		/// therefore shows it in normal weight until someone sets it to true.
		/// </summary>
		[LocalizedDisplayName("GeneralOptionsStrings.CaseInsensitiveParser")]
		[LocalizedDescription("GeneralOptionsStrings.CaseInsensitiveParserDescription")]
		[LocalizedCategory(CATEGORY_General)]
		[PropertyOrder(26)]
		[DefaultValue(false)]
		public bool CaseInsensitiveParser {
			get {
				if (!ContainsKey(caseInsensitiveParser)) {
					return false;
				}

				return (bool)this[caseInsensitiveParser];
			}
			set {
				this[caseInsensitiveParser] = value;
			}
		}

		/// <summary>
		/// An absent key reads false here. With the key present, the stored bool is returned as is,
		/// and Save writes it to Settings.ShowStacksAfterAction.
		/// </summary>
		[LocalizedDisplayName("GeneralOptionsStrings.ShowStacksAfterAction")]
		[LocalizedDescription("GeneralOptionsStrings.ShowStacksAfterActionDescription")]
		[LocalizedCategory(CATEGORY_General)]
		[PropertyOrder(27)]
		[DefaultValue(true)]
		public bool ShowStacksAfterAction
		{
			get
			{
				if (!ContainsKey(showStacksAfterAction))
				{
					return false;
				}

				return (bool)this[showStacksAfterAction];
			}
			set
			{
				this[showStacksAfterAction] = value;
			}
		}

		
		/// <summary>
		/// The 'Check for updates' option defines if the application should periodically check for updates.
		/// </summary>
		/// <value>Boolean value indicating whether to check for updates.</value>
		[LocalizedDisplayName("GeneralOptionsStrings.CheckForUpdates")]
		[LocalizedDescription("GeneralOptionsStrings.CheckForUpdatesDescription")]
		[LocalizedCategory(CATEGORY_General)]
		[PropertyOrder(30)]
		[DefaultValue(true)]
		public bool CheckForUpdates {
			// Backed by the key checkForUpdate, which Save writes to Settings.CheckForUpdate. When
			// no entry exists, the getter reads true.
			get {
				if (!ContainsKey(checkForUpdate))
					return true;

				return (bool)this[checkForUpdate];
			}
			set {
				this[checkForUpdate] = value;
			}
		}

		/// <summary>
		/// Reads false when the key is absent. Save copies the entry to Settings.CollectStatistics,
		/// and the logger records it under collectStatistics.
		/// </summary>
		[LocalizedDisplayName("GeneralOptionsStrings.CollectStatistics")]
		[LocalizedDescription("GeneralOptionsStrings.CollectStatisticsDescription")]
		[LocalizedCategory(CATEGORY_General)]
		[PropertyOrder(35)]
		[DefaultValue(false)]
		public bool CollectStatistics {
			get {
				if (!ContainsKey(collectStatistics))
					return false;

				return (bool)this[collectStatistics];
			}
			set {
				this[collectStatistics] = value;
			}
		}

		
		/// <summary>
		/// The 'Show connect to server confirmation dialog' indicates whether to show the dialog to change the connection to the tracker server.
		/// </summary>
		/// <value>True if the dialog should be shown.</value>
		[LocalizedDisplayName("GeneralOptionsStrings.ShowConnectToServerConfirmation")]
		[LocalizedDescription("GeneralOptionsStrings.ShowConnectToServerConfirmationDescription")]
		[LocalizedCategory(CATEGORY_General)]
		[PropertyOrder(40)]
		[DefaultValue(true)]
		public bool ShowConnectToServerConfirmation {
			// Backed by the key showConnectToServerConfirmationDialog, whose name differs from the
			// property's, and saved to Settings.ShowConnectToServerConfirmation. An absent key
			// reads true.
			get {
				if (!ContainsKey(showConnectToServerConfirmationDialog))
					return true;

				return (bool)this[showConnectToServerConfirmationDialog];
			}
			set {
				this[showConnectToServerConfirmationDialog] = value;
			}
		}

		/// <summary>
		/// Reads false when the key is absent, so a missing entry leaves this option off. The
		/// stored bool is unboxed on every read.
		/// </summary>
		[LocalizedDisplayName("GeneralOptionsStrings.ShowAnonymousPlayerNames")]
		[LocalizedDescription("GeneralOptionsStrings.ShowAnonymousPlayerNamesDescription")]
		[LocalizedCategory(CATEGORY_General)]
		[PropertyOrder(45)]
		[DefaultValue(false)]
		public bool ShowAnonymousPlayerNames {
			get {
				if (!ContainsKey(showAnonymousPlayerNames))
					return false;

				return (bool)this[showAnonymousPlayerNames];
			}
			set {
				this[showAnonymousPlayerNames] = value;
			}
		}

		#endregion Game Options
		#region Game Locations
		
		/// <summary>
		/// Holds a folder path edited through FolderNameEditor, which gives the grid a
		/// folder-browse button. The getter turns the stored object into text with ToString and
		/// returns an empty string when the key is absent; nothing here checks that the folder
		/// exists.
		/// </summary>
		[LocalizedDisplayName("GeneralOptionsStrings.PartyPokerApplicationFolder")]
		[LocalizedDescription("GeneralOptionsStrings.PartyPokerApplicationFolderDescription")]
		[LocalizedCategory(CATEGORY_General)]
		[PropertyOrder(50)]
		[DefaultValue("")]
		[Editor(typeof(FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string PartyPokerApplicationFolder {
			get { 
				if ( ContainsKey(applicationFolderParty) )
					return this[applicationFolderParty].ToString();
				else
					return "";
			}
			set {
				this[applicationFolderParty] = value;
			}
		}
		
		/// <summary>
		/// Same pattern as the Party Poker folder, stored under applicationFolderPokerStars and
		/// saved to Settings.PokerStarsAppFolder. An absent key reads as an empty string.
		/// </summary>
		[LocalizedDisplayName("GeneralOptionsStrings.PokerStarsApplicationFolder")]
		[LocalizedDescription("GeneralOptionsStrings.PokerStarsApplicationFolderDescription")]
		[LocalizedCategory(CATEGORY_General)]
		[PropertyOrder(60)]
		[DefaultValue("")]
		[Editor(typeof(FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string PokerStarsApplicationFolder {
			get { 
				if ( ContainsKey(applicationFolderPokerStars) )
					return this[applicationFolderPokerStars].ToString();
				else
					return "";
			}
			set {
				this[applicationFolderPokerStars] = value;
			}
		}
		
		/// <summary>
		/// Same pattern again, stored under applicationFolderFullTilt and saved to
		/// Settings.FullTiltPokerAppFolder. The constructor fills this entry first of all the keys.
		/// </summary>
		[LocalizedDisplayName("GeneralOptionsStrings.FullTiltPokerApplicationFolder")]
		[LocalizedDescription("GeneralOptionsStrings.FullTiltPokerApplicationFolderDescription")]
		[LocalizedCategory(CATEGORY_General)]
		[PropertyOrder(70)]
		[DefaultValue("")]
		[Editor(typeof(FolderNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string FullTiltPokerApplicationFolder {
			get { 
				if ( ContainsKey(applicationFolderFullTilt) )
					return this[applicationFolderFullTilt].ToString();
				else
					return "";
			}
			set {
				this[applicationFolderFullTilt] = value;
			}
		}
		
		#endregion
		#region Analysis Options

		/// <summary>
		/// Hidden from the grid by Browsable(false), so only code can change it. The setter stores
		/// the double as given and places no range on it.
		/// </summary>
		[LocalizedDisplayName("AnalysisOptionsStrings.EdgeMultiplier")]
		[LocalizedDescription("The computed edge is multiplied by this number.")]
		[LocalizedCategory("Category")]
		[Browsable(false)]
		[PropertyOrder(10)]
		[DefaultValue(1.0)]
		public double EdgeMultiplier {
			// Round-trips the entry through ToString and double.TryParse, so it works whether the
			// store holds a double, as the constructor and setter leave it, or numeric text. A
			// missing key or unparseable text both give 1.0; for example, a stored "abc" reads
			// 1.0.
			get {
				if (ContainsKey(edgeMultiplier)) {
					double result = 0;
					if ( double.TryParse(this[edgeMultiplier].ToString(), out result) )
						return result;
				}
				
				return 1.0;
			}
			set {
				this[edgeMultiplier] = value;
			}
		}
		
		/// <summary>
		/// Hidden from the grid like EdgeMultiplier. It is stored as a double by the setter and
		/// parsed back on read.
		/// </summary>
		[LocalizedDisplayName("AnalysisOptionsStrings.MinimumEdge")]
		[LocalizedDescription("The minimum edge required to recommend an action other than foldiing (%).")]
		[LocalizedCategory(CATEGORY_Analysis)]
		[Browsable(false)]
		[PropertyOrder(20)]
		[DefaultValue(0.0)]
		public double MinimumEdge {
			// Same parse-with-fallback as EdgeMultiplier, but it falls back to 0 when the key is
			// missing or the text does not parse.
			get {
				if (ContainsKey(minimumEdge)) {
					double result = 0;
					if ( double.TryParse(this[minimumEdge].ToString(), out result) )
						return result;
				}
				
				return 0;
			}
			set {
				this[minimumEdge] = value;
			}
		}
		
		/// <summary>
		/// Hidden from the grid. It uses the same storage scheme as MinimumEdge, with its own key
		/// maximumEdge.
		/// </summary>
		[LocalizedDisplayName("AnalysisOptionsStrings.MaximumEdge")]
		[LocalizedDescription("The maximum edge required to recommend an action other than foldiing (%).")]
		[LocalizedCategory(CATEGORY_Analysis)]
		[Browsable(false)]
		[PropertyOrder(30)]
		[DefaultValue(2.0)]
		public double MaximumEdge {
			// A missing key or unparseable text reads 2.0, matching its DefaultValue. Nothing here
			// compares the result with MinimumEdge.
			get {
				if (ContainsKey(maximumEdge)) {
					double result = 0;
					if ( double.TryParse(this[maximumEdge].ToString(), out result) )
						return result;
				}
				
				return 2.0;
			}
			set {
				this[maximumEdge] = value;
			}
		}
		
		[LocalizedDisplayName("AnalysisOptionsStrings.MaximumQualifiedStackSize")]
		[LocalizedDescription("The maximum effective hero stack size (in big blinds) to qualify for a recommended action.")]
		[LocalizedCategory(CATEGORY_Analysis)]
		[PropertyOrder(35)]
		[DefaultValue(10)]
		public int MaximumQualifiedStackSize {
			// Parses with Util.ParseInt instead of TryParse, so the result for unparseable text
			// depends on that helper. Only an absent key gives the fallback of 10.
			get {
				if (ContainsKey(maximumQualifiedStackSize))
					return Util.ParseInt(this[maximumQualifiedStackSize].ToString());
				
				return 10;
			}
			set {
				this[maximumQualifiedStackSize] = value;
			}
		}
		
		/// <summary>
		/// Hidden from the grid. The setter stores the double directly under opponentLooseness.
		/// </summary>
		[LocalizedDisplayName("AnalysisOptionsStrings.OpponentLooseness")]
		[LocalizedDescription("The estimated hand range of the opponent will be multiplied by this number.")]
		[LocalizedCategory(CATEGORY_Analysis)]
		[Browsable(false)]
		[PropertyOrder(100)]
		[DefaultValue(1.0)]
		public double OpponentLooseness {
			// Uses Util.ParseDouble, so the fallback of 1.0 applies only when the key is absent,
			// not when parsing fails.
			get {
				if (ContainsKey(opponentLooseness))
					return Util.ParseDouble(this[opponentLooseness].ToString());
				
				return 1.0;
			}
			set {
				this[opponentLooseness] = value;
			}
		}
		
		/// <summary>
		/// Stores the model name chosen through OpponentModelConverter as plain text.
		/// </summary>
		[LocalizedDisplayName("AnalysisOptionsStrings.DefaultOpponentModel")]
		[LocalizedDescription("The default opponent model.")]
		[LocalizedCategory(CATEGORY_Analysis)]
		[TypeConverter(typeof(OpponentModelConverter))]
		[PropertyOrder(105)]
		[DefaultValue("Average")]
		public string DefaultOpponentModel {
			// An absent key reads "Average". The constructor, and Save after its copy, both
			// replace the empirical model's name in the settings with the localized Average
			// string, so that model is not written to the settings as the default.
			get {
				if ( this.ContainsKey(opponentModelName) )
					return this[opponentModelName].ToString();
				
				return "Average";
			}
			set {
				this[opponentModelName] = value;
			}
		}
		
		/// <summary>
		/// The grid shows a whole percent, while the store and settings keep a fraction. For
		/// example, a stored 0.25 reads as 25, and setting 25 stores "0.25". The getter rounds to
		/// the nearest whole percent.
		/// </summary>
		[LocalizedDisplayName("AnalysisOptionsStrings.MinimumOpponentOpenRange")]
		[LocalizedDescription("The minimum estimated open hand range of any opponent (percent).")]
		[LocalizedCategory(CATEGORY_Analysis)]
		[PropertyOrder(110)]
		[DefaultValue(0)]
		public int MinimumOpponentOpenRange {
			// Rounding example: a stored fraction of 0.126 gives 100 * 0.126 = 12.6, which
			// Math.Round turns into 13, so precision finer than one percent is lost on read. A
			// missing key or text that does not parse reads 0.
			get {
				if (ContainsKey(opponentOpenRangeMin)) {
					double result = 0;
					if ( double.TryParse(this[opponentOpenRangeMin].ToString(), out result) )
						return (int)Math.Round(100 * result);
				}
				
				return 0;
			}
			// Stores a string here, while the constructor loads a double from the settings. The
			// getter's ToString and TryParse accept both forms, and Save turns either one back
			// into a double with Util.ParseDouble.
			set {
				this[opponentOpenRangeMin] = (0.01 * value).ToString();
			}
		}
		
		[LocalizedDisplayName("AnalysisOptionsStrings.MaximumOpponentOpenRange")]
		[LocalizedDescription("The maximum estimated open hand range of any opponent (percent).")]
		[LocalizedCategory(CATEGORY_Analysis)]
		[PropertyOrder(120)]
		[DefaultValue(100)]
		public int MaximumOpponentOpenRange {
			// Same percent-to-fraction conversion as the minimum. An absent or unparseable entry
			// reads 100, which is the whole range.
			get {
				if (ContainsKey(opponentOpenRangeMax)) {
					double result = 0;
					if ( double.TryParse(this[opponentOpenRangeMax].ToString(), out result) )
						return (int)Math.Round(100 * result);
				}
				
				return 100;
			}
			set {
				// Example: setting 80 stores the text of 0.01 * 80, and the getter multiplies that
				// back by 100 and rounds to 80.
				this[opponentOpenRangeMax] = (0.01 * value).ToString();
			}
		}
		
		[LocalizedDisplayName("AnalysisOptionsStrings.MinimumOpponentCall1Range")]
		[LocalizedDescription("The minimum estimated call (Call1) hand range of any opponent (percent).")]
		[LocalizedCategory(CATEGORY_Analysis)]
		[PropertyOrder(130)]
		[DefaultValue(0)]
		public int MinimumOpponentCall1Range {
			// Example: setting 15 stores "0.15" under opponentCall1RangeMin, and a later read
			// rounds 100 * 0.15 back to 15. A missing key or unparseable text reads 0.
			get {
				if (ContainsKey(opponentCall1RangeMin)) {
					double result = 0;
					if ( double.TryParse(this[opponentCall1RangeMin].ToString(), out result) )
						return (int)Math.Round(100 * result);
				}
				
				return 0;
			}
			set {
				this[opponentCall1RangeMin] = (0.01 * value).ToString();
			}
		}
		
		[LocalizedDisplayName("AnalysisOptionsStrings.MaximumOpponentCall1Range")]
		[LocalizedDescription("The maximum estimated call (Call1) hand range of any opponent (percent).")]
		[LocalizedCategory(CATEGORY_Analysis)]
		[PropertyOrder(140)]
		[DefaultValue(100)]
		public int MaximumOpponentCall1Range {
			// Same conversion as the Call1 minimum, under opponentCall1RangeMax. An absent or
			// unparseable entry reads 100.
			get {
				if (ContainsKey(opponentCall1RangeMax)) {
					double result = 0;
					if ( double.TryParse(this[opponentCall1RangeMax].ToString(), out result) )
						return (int)Math.Round(100 * result);
				}
				
				return 100;
			}
			set {
				this[opponentCall1RangeMax] = (0.01 * value).ToString();
			}
		}
		
		[LocalizedDisplayName("AnalysisOptionsStrings.MinimumOpponentCall2Range")]
		[LocalizedDescription("The minimum estimated overcall (Call2) hand range of any opponent (percent).")]
		[LocalizedCategory(CATEGORY_Analysis)]
		[PropertyOrder(150)]
		[DefaultValue(0)]
		public int MinimumOpponentCall2Range {
			// Same whole-percent view over the fraction stored under opponentCall2RangeMin. An
			// absent or unparseable entry reads 0.
			get {
				if (ContainsKey(opponentCall2RangeMin)) {
					double result = 0;
					if ( double.TryParse(this[opponentCall2RangeMin].ToString(), out result) )
						return (int)Math.Round(100 * result);
				}
				
				return 0;
			}
			set {
				this[opponentCall2RangeMin] = (0.01 * value).ToString();
			}
		}
		
		[LocalizedDisplayName("AnalysisOptionsStrings.MaximumOpponentCall2Range")]
		[LocalizedDescription("The maximum estimated overcall (Call2) hand range of any opponent (percent).")]
		[LocalizedCategory(CATEGORY_Analysis)]
		[PropertyOrder(160)]
		[DefaultValue(100)]
		public int MaximumOpponentCall2Range {
			// Same whole-percent view over the fraction stored under opponentCall2RangeMax. An
			// absent or unparseable entry reads 100.
			get {
				if (ContainsKey(opponentCall2RangeMax)) {
					double result = 0;
					if ( double.TryParse(this[opponentCall2RangeMax].ToString(), out result) )
						return (int)Math.Round(100 * result);
				}
				
				return 100;
			}
			set {
				this[opponentCall2RangeMax] = (0.01 * value).ToString();
			}
		}

		/// <summary>
		/// An absent key reads true. Save copies the entry to Settings.StackSizeWarning.
		/// </summary>
		[LocalizedDisplayName("AnalysisOptionsStrings.StackSizeWarning")]
		[LocalizedDescription("The analysis will display a warning when your stack size exceeds 10 big blinds.")]
		[LocalizedCategory(CATEGORY_Analysis)]
		[PropertyOrder(170)]
		[DefaultValue(true)]
		public bool StackSizeWarning {
			get {
				if (!ContainsKey(stackSizeWarning))
					return true;

				return (bool)this[stackSizeWarning];
			}
			set {
				this[stackSizeWarning] = value;
			}
		}

		[LocalizedDisplayName("AnalysisOptionsStrings.SimulateFutureGames")]
		[LocalizedDescription("Set to true to simulate future games when there are less than 6 players and at least one player has less than 5 big blinds.")]
		[LocalizedCategory(CATEGORY_Analysis)]
		[Browsable(false)]
		[PropertyOrder(173)]
		[DefaultValue(false)]
		public bool SimulateFutureGames {
			// Hidden from the grid. The constructor also overwrites the loaded value with false
			// after copying the settings, so each new AppOptions starts with it off whatever was
			// saved. Only a later assignment in code turns it on, before Save persists it.
			get {
				if (!ContainsKey(simulateFutureGames))
					return false;

				return (bool)this[simulateFutureGames];
			}
			set {
				this[simulateFutureGames] = value;
			}
		}
		
		[LocalizedDisplayName("AnalysisOptionsStrings.UseDynamicPayouts")]
		[LocalizedDescription("Set to true to to have the payout structure adjust when all remaining players are in the money.")]
		[LocalizedCategory(CATEGORY_Analysis)]
		[Browsable(false)]
		[PropertyOrder(175)]
		[DefaultValue(false)]
		public bool UseDynamicPayouts {
			// The getter ignores the store and returns false.
			get {
				return false;
			}
			// The setter ignores value and writes false under useDynamicPayouts. That key is
			// neither loaded by the constructor nor written by Save or DumpToLog, so the entry
			// exists only in this instance.
			set {
				this[useDynamicPayouts] = false;
			}
		}
		
		[LocalizedDisplayName("AnalysisOptionsStrings.EquityModel")]
		[LocalizedDescription("Sets the default equity model.")]
		[LocalizedCategory(CATEGORY_Analysis)]
		[TypeConverter(typeof(EquityModeConverter))]
		[PropertyOrder(179)]
		[DefaultValue("Auto")]
		public string EquityModel {
			// Same unbox-or-fallback scheme as HandFilter: the stored int is unboxed to
			// EquityModelEnum and described, and any exception returns the Auto description.
			get {
				string equityModelString = string.Empty;
				
				try
				{
					equityModelString = Options.GetEnumDescription((EquityModelEnum) this[equityModel]);
				}
				catch (Exception)
				{
					equityModelString = Options.GetEnumDescription(EquityModelEnum.Auto);
				}
				
				return equityModelString;
			}
			// Accepts either the enum description or the CommonStrings label for ICM and for Chip,
			// so both spellings map to the same stored code. Everything else, including null,
			// stores Auto. Example: the ChipLabel text stores (int)EquityModelEnum.Chip.
			set {
				if ( value == Options.GetEnumDescription(EquityModelEnum.ICM) || value == CommonStrings.Instance.ICMLabel )
					this[equityModel] = (int) EquityModelEnum.ICM;
				else if ( value == Options.GetEnumDescription(EquityModelEnum.Chip) || value == CommonStrings.Instance.ChipLabel )
					this[equityModel] = (int) EquityModelEnum.Chip;
				else
					this[equityModel] = (int) EquityModelEnum.Auto;
			}
		}
		
		[LocalizedDisplayName("AnalysisOptionsStrings.ShowAnalysisDetails")]
		[LocalizedDescription("Show details of anlysis.")]
		[LocalizedCategory(CATEGORY_Analysis)]
		[PropertyOrder(190)]
		[DefaultValue(false)]
		public bool ShowAnalysisDetails {
			// Reads false when the key is absent. Save copies the entry to
			// Settings.ShowAnalysisDetails.
			get {
				if (!ContainsKey(showAnalysisDetails))
					return false;

				return (bool)this[showAnalysisDetails];
			}
			set {
				this[showAnalysisDetails] = value;
			}
		}
		
		#endregion
		
		#region Poker Site Options
		
		/// <summary>
		/// The per-site filters share one pattern. An absent key reads true, so a site is shown
		/// unless switched off, and Save copies each entry to the matching ShowPokerSite setting.
		/// </summary>
		[LocalizedDisplayName("PokerSiteFilterOptions.ShowAbsolutePoker")]
		[LocalizedDescription("Show Absolute Poker tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(10)]
		[DefaultValue(true)]
		public bool ShowAbsolutePoker {
			get {
				if (!ContainsKey(showPokerSiteAbsolute))
					return true;

				return (bool)this[showPokerSiteAbsolute];
			}
			set {
				this[showPokerSiteAbsolute] = value;
			}
		}

		[LocalizedDisplayName("PokerSiteFilterOptions.ShowBetfairPoker")]
		[LocalizedDescription("Show Betfair Poker tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(12)]
		[DefaultValue(true)]
		public bool ShowBetfairPoker {
			// Stored under showPokerSiteBetfair and saved to Settings.ShowPokerSiteBetfair. An
			// absent key reads true.
			get {
				if (!ContainsKey(showPokerSiteBetfair))
					return true;

				return (bool)this[showPokerSiteBetfair];
			}
			set {
				this[showPokerSiteBetfair] = value;
			}
		}

		/// <summary>
		/// The property name ShowBodogfairPoker and the key showPokerSiteBodog differ. Code that
		/// reaches this option by property name must use ShowBodogfairPoker as written, while Save
		/// and DumpToLog use the key.
		/// </summary>
		[LocalizedDisplayName("PokerSiteFilterOptions.ShowBodogPoker")]
		[LocalizedDescription("Show Bodog Poker tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(13)]
		[DefaultValue(true)]
		public bool ShowBodogfairPoker {
			get {
				if (!ContainsKey(showPokerSiteBodog))
					return true;

				return (bool)this[showPokerSiteBodog];
			}
			set {
				this[showPokerSiteBodog] = value;
			}
		}

		[LocalizedDisplayName("PokerSiteFilterOptions.ShowCakePoker")]
		[LocalizedDescription("Show Cake Poker tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(14)]
		[DefaultValue(true)]
		public bool ShowCakePoker {
			// Stored under showPokerSiteCake. An absent key reads true, and a stored value must be
			// a bool.
			get {
				if (!ContainsKey(showPokerSiteCake))
					return true;

				return (bool)this[showPokerSiteCake];
			}
			set {
				this[showPokerSiteCake] = value;
			}
		}

		[LocalizedDisplayName("PokerSiteFilterOptions.ShowMergePoker")]
		[LocalizedDescription("Show Merge Poker tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(15)]
		[DefaultValue(true)]
		public bool ShowMergePoker {
			// Stored under showPokerSiteMerge and saved to Settings.ShowPokerSiteMerge. An absent
			// key reads true.
			get {
				if (!ContainsKey(showPokerSiteMerge))
					return true;

				return (bool)this[showPokerSiteMerge];
			}
			set {
				this[showPokerSiteMerge] = value;
			}
		}

		/// <summary>
		/// The key showPokerSiteCryptologic is spelled with a lower-case l, while Save writes it to
		/// Settings.ShowPokerSiteCryptoLogic. Keep both spellings as they are when moving this
		/// option.
		/// </summary>
		[LocalizedDisplayName("PokerSiteFilterOptions.ShowCryptoLogicPoker")]
		[LocalizedDescription("Show CryptoLogic Network tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(20)]
		[DefaultValue(true)]
		public bool ShowCryptoLogicPoker {
			get {
				if (!ContainsKey(showPokerSiteCryptologic))
					return true;

				return (bool)this[showPokerSiteCryptologic];
			}
			set {
				this[showPokerSiteCryptologic] = value;
			}
		}
		
		[LocalizedDisplayName("PokerSiteFilterOptions.ShowEntractionPoker")]
		[LocalizedDescription("Show Entraction Poker tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(23)]
		[DefaultValue(true)]
		public bool ShowEntractionPoker {
			// Stored under showPokerSiteEntraction. An absent key reads true.
			get {
				if (!ContainsKey(showPokerSiteEntraction))
					return true;

				return (bool)this[showPokerSiteEntraction];
			}
			set {
				this[showPokerSiteEntraction] = value;
			}
		}
		
		[LocalizedDisplayName("PokerSiteFilterOptions.ShowEverestPoker")]
		[LocalizedDescription("Show Everest Poker tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(25)]
		[DefaultValue(true)]
		public bool ShowEverestPoker {
			// Stored under showPokerSiteEverest. An absent key reads true.
			get {
				if (!ContainsKey(showPokerSiteEverest))
					return true;

				return (bool)this[showPokerSiteEverest];
			}
			set {
				this[showPokerSiteEverest] = value;
			}
		}

		[LocalizedDisplayName("PokerSiteFilterOptions.ShowFullTiltPoker")]
		[LocalizedDescription("Show Full Tilt Poker tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(30)]
		[DefaultValue(true)]
		public bool ShowFullTiltPoker {
			// Stored under showPokerSiteFullTilt. This is separate from the Full Tilt application
			// folder entry.
			get {
				if (!ContainsKey(showPokerSiteFullTilt))
					return true;

				return (bool)this[showPokerSiteFullTilt];
			}
			set {
				this[showPokerSiteFullTilt] = value;
			}
		}
		
		[LocalizedDisplayName("PokerSiteFilterOptions.ShowGiocoDigitalePoker")]
		[LocalizedDescription("Show Gioco Digitale Poker tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(31)]
		[DefaultValue(true)]
		public bool ShowGiocoDigitalePoker {
			// Stored under showPokerSiteGiocoDigitale. An absent key reads true.
			get {
				if (!ContainsKey(showPokerSiteGiocoDigitale))
					return true;

				return (bool)this[showPokerSiteGiocoDigitale];
			}
			set {
				this[showPokerSiteGiocoDigitale] = value;
			}
		}

		[LocalizedDisplayName("PokerSiteFilterOptions.ShowIPNPoker")]
		[LocalizedDescription("Show IPN Poker tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(35)]
		[DefaultValue(true)]
		public bool ShowIPNPoker {
			// Stored under showPokerSiteIPNPoker and saved to Settings.ShowPokerSiteIPNPoker.
			get {
				if (!ContainsKey(showPokerSiteIPNPoker))
					return true;

				return (bool)this[showPokerSiteIPNPoker];
			}
			set {
				this[showPokerSiteIPNPoker] = value;
			}
		}
		
		[LocalizedDisplayName("PokerSiteFilterOptions.ShowOnGameNetwork")]
		[LocalizedDescription("Show OnGame Network tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(40)]
		[DefaultValue(true)]
		public bool ShowOnGameNetwork {
			// Stored under showPokerSiteOnGameNetwork. The property drops the word Site, but the
			// key and the settings name keep it.
			get {
				if (!ContainsKey(showPokerSiteOnGameNetwork))
					return true;

				return (bool)this[showPokerSiteOnGameNetwork];
			}
			set {
				this[showPokerSiteOnGameNetwork] = value;
			}
		}
		
		[LocalizedDisplayName("PokerSiteFilterOptions.ShowMicroGaming")]
		[LocalizedDescription("Show MicroGaming tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(45)]
		[DefaultValue(true)]
		public bool ShowMicroGaming {
			// Stored under showPokerSiteMicroGaming. An absent key reads true.
			get {
				if (!ContainsKey(showPokerSiteMicroGaming))
					return true;

				return (bool)this[showPokerSiteMicroGaming];
			}
			set {
				this[showPokerSiteMicroGaming] = value;
			}
		}

		[LocalizedDisplayName("PokerSiteFilterOptions.ShowPacificPoker")]
		[LocalizedDescription("Show Pacific Poker tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(50)]
		[DefaultValue(true)]
		public bool ShowPacificPoker {
			// Stored under showPokerSitePacific. An absent key reads true.
			get {
				if (!ContainsKey(showPokerSitePacific))
					return true;

				return (bool)this[showPokerSitePacific];
			}
			set {
				this[showPokerSitePacific] = value;
			}
		}
		
		[LocalizedDisplayName("PokerSiteFilterOptions.ShowOldPartyPoker")]
		[LocalizedDescription("Show Old Party Poker tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(60)]
		[DefaultValue(true)]
		public bool ShowOldPartyPoker {
			// Stored under showPokerSitePartyOld. It has a separate default-structure entry,
			// defaultTournamentStructurePartyOld, which no property here exposes.
			get {
				if (!ContainsKey(showPokerSitePartyOld))
					return true;

				return (bool)this[showPokerSitePartyOld];
			}
			set {
				this[showPokerSitePartyOld] = value;
			}
		}
		
		[LocalizedDisplayName("PokerSiteFilterOptions.ShowPartyPoker")]
		[LocalizedDescription("Show Party Poker tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(70)]
		[DefaultValue(true)]
		public bool ShowPartyPoker {
			// Stored under showPokerSiteParty. This is independent of ShowOldPartyPoker, and each
			// is saved to its own setting.
			get {
				if (!ContainsKey(showPokerSiteParty))
					return true;

				return (bool)this[showPokerSiteParty];
			}
			set {
				this[showPokerSiteParty] = value;
			}
		}
		
		[LocalizedDisplayName("PokerSiteFilterOptions.ShowPKR")]
		[LocalizedDescription("Show PKR tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(80)]
		[DefaultValue(true)]
		public bool ShowPKR {
			// Stored under showPokerSitePKR. An absent key reads true.
			get {
				if (!ContainsKey(showPokerSitePKR))
					return true;

				return (bool)this[showPokerSitePKR];
			}
			set {
				this[showPokerSitePKR] = value;
			}
		}
		
		[LocalizedDisplayName("PokerSiteFilterOptions.ShowPokerStars")]
		[LocalizedDescription("Show PokerStars tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(90)]
		[DefaultValue(true)]
		public bool ShowPokerStars {
			// Stored under showPokerSitePokerStars and saved to Settings.ShowPokerSitePokerStars.
			get {
				if (!ContainsKey(showPokerSitePokerStars))
					return true;

				return (bool)this[showPokerSitePokerStars];
			}
			set {
				this[showPokerSitePokerStars] = value;
			}
		}
		
		[LocalizedDisplayName("PokerSiteFilterOptions.ShowTitanPoker")]
		[LocalizedDescription("Show Titan Poker tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(100)]
		[DefaultValue(true)]
		public bool ShowTitanPoker {
			// Stored under showPokerSiteTitan. An absent key reads true.
			get {
				if (!ContainsKey(showPokerSiteTitan))
					return true;

				return (bool)this[showPokerSiteTitan];
			}
			set {
				this[showPokerSiteTitan] = value;
			}
		}
		
		[LocalizedDisplayName("PokerSiteFilterOptions.ShowUltimateBet")]
		[LocalizedDescription("Show Ultimate Bet tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(110)]
		[DefaultValue(true)]
		public bool ShowUltimateBet {
			// Stored under showPokerSiteUltimateBet. An absent key reads true.
			get {
				if (!ContainsKey(showPokerSiteUltimateBet))
					return true;

				return (bool)this[showPokerSiteUltimateBet];
			}
			set {
				this[showPokerSiteUltimateBet] = value;
			}
		}

		[LocalizedDisplayName("PokerSiteFilterOptions.ShowWinamax")]
		[LocalizedDescription("Show Winamax tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(115)]
		[DefaultValue(true)]
		public bool ShowWinamax {
			// Stored under showPokerSiteWinamax. An absent key reads true.
			get {
				if (!ContainsKey(showPokerSiteWinamax))
					return true;

				return (bool)this[showPokerSiteWinamax];
			}
			set {
				this[showPokerSiteWinamax] = value;
			}
		}

		[LocalizedDisplayName("PokerSiteFilterOptions.ShowWorldPokerExchange")]
		[LocalizedDescription("Show World Poker Exchange tournament structures.")]
		[LocalizedCategory(CATEGORY_PokerSiteFilters)]
		[PropertyOrder(120)]
		[DefaultValue(true)]
		public bool ShowWorldPokerExchange {
			// Stored under showPokerSiteWorldPokerExchange, the last of the filters that Save and
			// DumpToLog handle in the same order.
			get {
				if (!ContainsKey(showPokerSiteWorldPokerExchange))
					return true;

				return (bool)this[showPokerSiteWorldPokerExchange];
			}
			set {
				this[showPokerSiteWorldPokerExchange] = value;
			}
		}
		
		#endregion Poker Site Options

		#region Default Tournament Structure Options
		
		/// <summary>
		/// Each site's default structure is a string picked through TournamentStructureConverter
		/// and stored as is, with no check here against known structures. An absent key reads "NLHE
		/// Full Table", which matches the DefaultValue.
		/// </summary>
		[LocalizedDisplayName("DefaultTournamentStructureOptions.AbsolutePokerDefaultTournamentStructure")]
		[LocalizedDescription("Absolute Poker default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(10)]
		[DefaultValue("NLHE Full Table")]
		public string AbsolutePokerDefaultTournamentStructure {
			get { 
				if ( ContainsKey(defaultTournamentStructureAbsolute) )
					return this[defaultTournamentStructureAbsolute].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructureAbsolute] = value;
			}
		}
		
		[LocalizedDisplayName("DefaultTournamentStructureOptions.BetfairPokerDefaultTournamentStructure")]
		[LocalizedDescription("Betfair Poker default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(12)]
		[DefaultValue("NLHE Full Table")]
		public string BetfairPokerDefaultTournamentStructure {
			// Stored under defaultTournamentStructureBetfair. The getter converts the entry with
			// ToString, and Save casts it back to string.
			get { 
				if ( ContainsKey(defaultTournamentStructureBetfair) )
					return this[defaultTournamentStructureBetfair].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructureBetfair] = value;
			}
		}
		
		[LocalizedDisplayName("DefaultTournamentStructureOptions.BodogPokerDefaultTournamentStructure")]
		[LocalizedDescription("Bodog Poker default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(13)]
		[DefaultValue("NLHE Full Table")]
		public string BodogPokerDefaultTournamentStructure {
			// Stored under defaultTournamentStructureBodog. Unlike the filter property, its name
			// here uses Bodog alone.
			get { 
				if ( ContainsKey(defaultTournamentStructureBodog) )
					return this[defaultTournamentStructureBodog].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructureBodog] = value;
			}
		}
		
		[LocalizedDisplayName("DefaultTournamentStructureOptions.CakePokerDefaultTournamentStructure")]
		[LocalizedDescription("Cake Poker default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(14)]
		[DefaultValue("NLHE Full Table")]
		public string CakePokerDefaultTournamentStructure {
			// Stored under defaultTournamentStructureCake. An absent key reads "NLHE Full Table".
			get { 
				if ( ContainsKey(defaultTournamentStructureCake) )
					return this[defaultTournamentStructureCake].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructureCake] = value;
			}
		}
		
		[LocalizedDisplayName("DefaultTournamentStructureOptions.MergePokerDefaultTournamentStructure")]
		[LocalizedDescription("Merge Poker default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(15)]
		[DefaultValue("NLHE Full Table")]
		public string MergePokerDefaultTournamentStructure {
			// Stored under defaultTournamentStructureMerge. An absent key reads "NLHE Full Table".
			get { 
				if ( ContainsKey(defaultTournamentStructureMerge) )
					return this[defaultTournamentStructureMerge].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructureMerge] = value;
			}
		}
		
		[LocalizedDisplayName("DefaultTournamentStructureOptions.CryptoLogicDefaultTournamentStructure")]
		[LocalizedDescription("CryptoLogic default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(20)]
		[DefaultValue("NLHE Full Table")]
		public string CryptoLogicDefaultTournamentStructure {
			// Stored under defaultTournamentStructureCryptoLogic, with a capital L, unlike the
			// filter key.
			get { 
				if ( ContainsKey(defaultTournamentStructureCryptoLogic) )
					return this[defaultTournamentStructureCryptoLogic].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructureCryptoLogic] = value;
			}
		}
		
		[LocalizedDisplayName("DefaultTournamentStructureOptions.EntractionDefaultTournamentStructure")]
		[LocalizedDescription("Entraction default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(25)]
		[DefaultValue("NLHE Full Table")]
		public string EntractionDefaultTournamentStructure {
			// Stored under defaultTournamentStructureEntraction. An absent key reads "NLHE Full
			// Table".
			get { 
				if ( ContainsKey(defaultTournamentStructureEntraction) )
					return this[defaultTournamentStructureEntraction].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructureEntraction] = value;
			}
		}
		
		[LocalizedDisplayName("DefaultTournamentStructureOptions.EverestDefaultTournamentStructure")]
		[LocalizedDescription("Everest default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(30)]
		[DefaultValue("NLHE Full Table")]
		public string EverestDefaultTournamentStructure {
			// Stored under defaultTournamentStructureEverest. An absent key reads "NLHE Full
			// Table".
			get { 
				if ( ContainsKey(defaultTournamentStructureEverest) )
					return this[defaultTournamentStructureEverest].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructureEverest] = value;
			}
		}
		
		[LocalizedDisplayName("DefaultTournamentStructureOptions.FullTiltDefaultTournamentStructure")]
		[LocalizedDescription("FullTilt default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(40)]
		[DefaultValue("NLHE Full Table")]
		public string FullTiltDefaultTournamentStructure {
			// Stored under defaultTournamentStructureFullTilt. An absent key reads "NLHE Full
			// Table".
			get { 
				if ( ContainsKey(defaultTournamentStructureFullTilt) )
					return this[defaultTournamentStructureFullTilt].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructureFullTilt] = value;
			}
		}
		
		[LocalizedDisplayName("DefaultTournamentStructureOptions.GiocoDigitaleDefaultTournamentStructure")]
		[LocalizedDescription("GiocoDigitale default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(41)]
		[DefaultValue("NLHE Full Table")]
		public string GiocoDigitaleDefaultTournamentStructure {
			// Stored under defaultTournamentStructureGiocoDigitale. An absent key reads "NLHE Full
			// Table".
			get { 
				if ( ContainsKey(defaultTournamentStructureGiocoDigitale) )
					return this[defaultTournamentStructureGiocoDigitale].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructureGiocoDigitale] = value;
			}
		}

		[LocalizedDisplayName("DefaultTournamentStructureOptions.IPNPokerDefaultTournamentStructure")]
		[LocalizedDescription("IPNPoker default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(43)]
		[DefaultValue("NLHE Full Table")]
		public string IPNPokerDefaultTournamentStructure {
			// Stored under defaultTournamentStructureIPNPoker. An absent key reads "NLHE Full
			// Table".
			get { 
				if ( ContainsKey(defaultTournamentStructureIPNPoker) )
					return this[defaultTournamentStructureIPNPoker].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructureIPNPoker] = value;
			}
		}
		
		[LocalizedDisplayName("DefaultTournamentStructureOptions.MicroGamingDefaultTournamentStructure")]
		[LocalizedDescription("MicroGaming Network default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(45)]
		[DefaultValue("NLHE Full Table")]
		public string MicroGamingDefaultTournamentStructure {
			// Stored under defaultTournamentStructureMicroGaming. An absent key reads "NLHE Full
			// Table".
			get { 
				if ( ContainsKey(defaultTournamentStructureMicroGaming) )
					return this[defaultTournamentStructureMicroGaming].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructureMicroGaming] = value;
			}
		}
		
		[LocalizedDisplayName("DefaultTournamentStructureOptions.OnGameDefaultTournamentStructure")]
		[LocalizedDescription("OnGame Network default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(50)]
		[DefaultValue("NLHE Full Table")]
		public string OnGameDefaultTournamentStructure {
			// Stored under defaultTournamentStructureOnGameNetwork, while the property name is
			// shortened to OnGame.
			get { 
				if ( ContainsKey(defaultTournamentStructureOnGameNetwork) )
					return this[defaultTournamentStructureOnGameNetwork].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructureOnGameNetwork] = value;
			}
		}
		
		[LocalizedDisplayName("DefaultTournamentStructureOptions.PacificDefaultTournamentStructure")]
		[LocalizedDescription("Pacific default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(60)]
		[DefaultValue("NLHE Full Table")]
		public string PacificDefaultTournamentStructure {
			// Stored under defaultTournamentStructurePacific. An absent key reads "NLHE Full
			// Table".
			get { 
				if ( ContainsKey(defaultTournamentStructurePacific) )
					return this[defaultTournamentStructurePacific].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructurePacific] = value;
			}
		}
		
		[LocalizedDisplayName("DefaultTournamentStructureOptions.PartyDefaultTournamentStructure")]
		[LocalizedDescription("Party default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(70)]
		[DefaultValue("NLHE Full Table")]
		public string PartyDefaultTournamentStructure {
			// Stored under defaultTournamentStructureParty. The old Party entry is kept separately
			// and has no property here.
			get { 
				if ( ContainsKey(defaultTournamentStructureParty) )
					return this[defaultTournamentStructureParty].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructureParty] = value;
			}
		}
		
		[LocalizedDisplayName("DefaultTournamentStructureOptions.PKRDefaultTournamentStructure")]
		[LocalizedDescription("PKR default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(80)]
		[DefaultValue("NLHE Full Table")]
		public string PKRDefaultTournamentStructure {
			// Stored under defaultTournamentStructurePKR. An absent key reads "NLHE Full Table".
			get { 
				if ( ContainsKey(defaultTournamentStructurePKR) )
					return this[defaultTournamentStructurePKR].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructurePKR] = value;
			}
		}
		
		[LocalizedDisplayName("DefaultTournamentStructureOptions.PokerStarsDefaultTournamentStructure")]
		[LocalizedDescription("PokerStars default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(90)]
		[DefaultValue("NLHE Full Table")]
		public string PokerStarsDefaultTournamentStructure {
			// Stored under defaultTournamentStructurePokerStars. An absent key reads "NLHE Full
			// Table".
			get { 
				if ( ContainsKey(defaultTournamentStructurePokerStars) )
					return this[defaultTournamentStructurePokerStars].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructurePokerStars] = value;
			}
		}
		
		[LocalizedDisplayName("DefaultTournamentStructureOptions.TitanDefaultTournamentStructure")]
		[LocalizedDescription("Titan default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(100)]
		[DefaultValue("NLHE")]
		public string TitanDefaultTournamentStructure {
			// This is the only structure whose fallback is "NLHE" rather than "NLHE Full Table",
			// and its DefaultValue uses the same text.
			get { 
				if ( ContainsKey(defaultTournamentStructureTitan) )
					return this[defaultTournamentStructureTitan].ToString();
				else
					return "NLHE";
			}
			set {
				this[defaultTournamentStructureTitan] = value;
			}
		}
		
		[LocalizedDisplayName("DefaultTournamentStructureOptions.UltimateBetDefaultTournamentStructure")]
		[LocalizedDescription("UltimateBet default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(110)]
		[DefaultValue("NLHE Full Table")]
		public string UltimateBetDefaultTournamentStructure {
			// Stored under defaultTournamentStructureUltimateBet. An absent key reads "NLHE Full
			// Table".
			get { 
				if ( ContainsKey(defaultTournamentStructureUltimateBet) )
					return this[defaultTournamentStructureUltimateBet].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructureUltimateBet] = value;
			}
		}

		[LocalizedDisplayName("DefaultTournamentStructureOptions.WinamaxDefaultTournamentStructure")]
		[LocalizedDescription("Winamax default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(115)]
		[DefaultValue("NLHE Full Table")]
		public string WinamaxDefaultTournamentStructure {
			// Stored under defaultTournamentStructureWinamax. An absent key reads "NLHE Full
			// Table".
			get { 
				if ( ContainsKey(defaultTournamentStructureWinamax) )
					return this[defaultTournamentStructureWinamax].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructureWinamax] = value;
			}
		}
		
		[LocalizedDisplayName("DefaultTournamentStructureOptions.WPEXDefaultTournamentStructure")]
		[LocalizedDescription("WPEX default tournament structure.")]
		[LocalizedCategory(CATEGORY_DefaultTournamentStructures)]
		[TypeConverter(typeof(TournamentStructureConverter))]
		[PropertyOrder(120)]
		[DefaultValue("NLHE Full Table")]
		public string WPEXDefaultTournamentStructure {
			// The property says WPEX, but the key and the setting spell out WorldPokerExchange. An
			// absent key reads "NLHE Full Table".
			get { 
				if ( ContainsKey(defaultTournamentStructureWorldPokerExchange) )
					return this[defaultTournamentStructureWorldPokerExchange].ToString();
				else
					return "NLHE Full Table";
			}
			set {
				this[defaultTournamentStructureWorldPokerExchange] = value;
			}
		}
		
		#endregion
		
		#region Constructor

		/// <summary>
		/// Loads the settings into the store, then applies the run-time adjustments. The
		/// empirical-model check runs first so that the copy of DefaultOpponentModel below picks up
		/// the replaced name.
		/// </summary>
		public AppOptions()
		{
			//If default opponent model is "Empirical Model"
			if (SitNGoWizard.OpponentModel.EmpiricalOpponentModel.Instance.Name == SitNGoWizard.Properties.Settings.Default.DefaultOpponentModel)
			{
				//Set default to "Average" 
				SitNGoWizard.Properties.Settings.Default.DefaultOpponentModel = SitNGoWizard.Localization.Resources.GetString("OpponentModel_Average");
			}
			
			// From here each entry is copied from Settings.Default in its settings type. Going by
			// Save's assignments, bools arrive as bool, ranges and edges as double, and handFilter
			// and equityModel as int, which are the forms the getters above unbox or parse.
			this[applicationFolderFullTilt] = SitNGoWizard.Properties.Settings.Default.FullTiltPokerAppFolder;
			this[applicationFolderParty] = SitNGoWizard.Properties.Settings.Default.PartyPokerAppFolder;
			this[applicationFolderPokerStars] = SitNGoWizard.Properties.Settings.Default.PokerStarsAppFolder;
			this[caseInsensitiveParser] = SitNGoWizard.Properties.Settings.Default.CaseInsensitiveParser;
			this[checkForUpdate] = SitNGoWizard.Properties.Settings.Default.CheckForUpdate;
			this[collectStatistics] = SitNGoWizard.Properties.Settings.Default.CollectStatistics;
			// defaultHeroOpponentModel has no property in this class. It is only carried through
			// to Save and the log.
			this[defaultHeroOpponentModel] = SitNGoWizard.Properties.Settings.Default.DefaultHeroOpponentModel;
			this[defaultTournamentStructureAbsolute] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureAbsolute;
			this[defaultTournamentStructureBetfair] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureBetfair;
			this[defaultTournamentStructureBodog] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureBodog;
			this[defaultTournamentStructureCake] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureCake;
			this[defaultTournamentStructureMerge] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureMerge;
			this[defaultTournamentStructureCryptoLogic] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureCryptoLogic;
			this[defaultTournamentStructureEntraction] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureEntraction;
			this[defaultTournamentStructureEverest] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureEverest;
			this[defaultTournamentStructureFullTilt] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureFullTilt;
			this[defaultTournamentStructureGiocoDigitale] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureGiocoDigitale;
			this[defaultTournamentStructureIPNPoker] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureIPNPoker;
			this[defaultTournamentStructureMicroGaming] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureMicroGaming;
			this[defaultTournamentStructureOnGameNetwork] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureOnGameNetwork;
			this[defaultTournamentStructurePacific] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructurePacific;
			this[defaultTournamentStructureParty] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureParty;
			// The old Party structure is also loaded without a public property. Save writes it
			// back unchanged unless other code alters the entry.
			this[defaultTournamentStructurePartyOld] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructurePartyOld;
			this[defaultTournamentStructurePKR] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructurePKR;
			this[defaultTournamentStructurePokerStars] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructurePokerStars;
			this[defaultTournamentStructureTitan] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureTitan;
			this[defaultTournamentStructureUltimateBet] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureUltimateBet;
			this[defaultTournamentStructureWinamax] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureWinamax;
			this[defaultTournamentStructureWorldPokerExchange] = SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureWorldPokerExchange;
			this[edgeMultiplier] = SitNGoWizard.Properties.Settings.Default.EdgeMultiplier;
			// empiricalOpponentModeling, like registrationSubmitted below, is kept for Save and
			// the log without being shown by this class.
			this[empiricalOpponentModeling] = SitNGoWizard.Properties.Settings.Default.EmpiricalOpponentModeling;
			this[equityModel] = SitNGoWizard.Properties.Settings.Default.EquityModel;
			this[fourColorDeck] = SitNGoWizard.Properties.Settings.Default.FourColorDeck;
			this[graphicGameView] = SitNGoWizard.Properties.Settings.Default.GraphicGameView;
			// handFilter and equityModel arrive as ints, which the HandFilter and EquityModel
			// getters unbox to their enum types.
			this[handFilter] = SitNGoWizard.Properties.Settings.Default.HandFilter;
			this[language] = SitNGoWizard.Properties.Settings.Default.Language;
			this[maximumEdge] = SitNGoWizard.Properties.Settings.Default.MaximumEdge;
			this[maximumQualifiedStackSize] = SitNGoWizard.Properties.Settings.Default.MaximumQualifiedStackSize;
			this[minimumEdge] = SitNGoWizard.Properties.Settings.Default.MinimumEdge;
			this[opponentCall1RangeMax] = SitNGoWizard.Properties.Settings.Default.OpponentCall1RangeMax;
			this[opponentCall1RangeMin] = SitNGoWizard.Properties.Settings.Default.OpponentCall1RangeMin;
			this[opponentCall2RangeMax] = SitNGoWizard.Properties.Settings.Default.OpponentCall2RangeMax;
			this[opponentCall2RangeMin] = SitNGoWizard.Properties.Settings.Default.OpponentCall2RangeMin;
			this[opponentLooseness] = SitNGoWizard.Properties.Settings.Default.OpponentLooseness;
			// opponentModelName receives the settings value after the empirical-model replacement
			// above. If the two names matched, the store starts with the localized Average string.
			this[opponentModelName] = SitNGoWizard.Properties.Settings.Default.DefaultOpponentModel;
			this[opponentOpenRangeMax] = SitNGoWizard.Properties.Settings.Default.OpponentOpenRangeMax;
			this[opponentOpenRangeMin] = SitNGoWizard.Properties.Settings.Default.OpponentOpenRangeMin;
			// registrationSubmitted is round-tripped as a bool. Save unboxes it, so it must stay a
			// bool in the store.
			this[registrationSubmitted] = SitNGoWizard.Properties.Settings.Default.RegistrationSubmitted;
			this[showAnalysisDetails] = SitNGoWizard.Properties.Settings.Default.ShowAnalysisDetails;
			this[showAnonymousPlayerNames] = SitNGoWizard.Properties.Settings.Default.ShowAnonymousPlayerNames;
			this[showPokerSiteAbsolute] = SitNGoWizard.Properties.Settings.Default.ShowPokerSiteAbsolute;
			this[showPokerSiteBetfair] = SitNGoWizard.Properties.Settings.Default.ShowPokerSiteBetfair;
			this[showPokerSiteBodog] = SitNGoWizard.Properties.Settings.Default.ShowPokerSiteBodog;
			this[showPokerSiteCake] = SitNGoWizard.Properties.Settings.Default.ShowPokerSiteCake;
			this[showPokerSiteMerge] = SitNGoWizard.Properties.Settings.Default.ShowPokerSiteMerge;
			this[showPokerSiteCryptologic] = SitNGoWizard.Properties.Settings.Default.ShowPokerSiteCryptoLogic;
			this[showPokerSiteEntraction] = SitNGoWizard.Properties.Settings.Default.ShowPokerSiteEntraction;
			this[showPokerSiteEverest] = SitNGoWizard.Properties.Settings.Default.ShowPokerSiteEverest;
			this[showPokerSiteFullTilt] = SitNGoWizard.Properties.Settings.Default.ShowPokerSiteFullTilt;
			this[showPokerSiteGiocoDigitale] = SitNGoWizard.Properties.Settings.Default.ShowPokerSiteGiocoDigitale;
			this[showPokerSiteIPNPoker] = SitNGoWizard.Properties.Settings.Default.ShowPokerSiteIPNPoker;
			this[showPokerSiteMicroGaming] = SitNGoWizard.Properties.Settings.Default.ShowPokerSiteMicroGaming;
			this[showPokerSiteOnGameNetwork] = SitNGoWizard.Properties.Settings.Default.ShowPokerSiteOnGameNetwork;
			this[showPokerSitePacific] = SitNGoWizard.Properties.Settings.Default.ShowPokerSitePacific;
			this[showPokerSiteParty] = SitNGoWizard.Properties.Settings.Default.ShowPokerSiteParty;
			this[showPokerSitePartyOld] = SitNGoWizard.Properties.Settings.Default.ShowPokerSitePartyOld;
			this[showPokerSitePKR] = SitNGoWizard.Properties.Settings.Default.ShowPokerSitePKR;
			this[showPokerSitePokerStars] = SitNGoWizard.Properties.Settings.Default.ShowPokerSitePokerStars;
			this[showPokerSiteTitan] = SitNGoWizard.Properties.Settings.Default.ShowPokerSiteTitan;
			this[showPokerSiteUltimateBet] = SitNGoWizard.Properties.Settings.Default.ShowPokerSiteUltimateBet;
			this[showPokerSiteWinamax] = SitNGoWizard.Properties.Settings.Default.ShowPokerSiteWinamax;
			this[showPokerSiteWorldPokerExchange] = SitNGoWizard.Properties.Settings.Default.ShowPokerSiteWorldPokerExchange;
			this[showConnectToServerConfirmationDialog] = SitNGoWizard.Properties.Settings.Default.ShowConnectToServerConfirmation;
			this[showStacksAfterAction] = SitNGoWizard.Properties.Settings.Default.ShowStacksAfterAction;
			this[showTranslateLinks] = SitNGoWizard.Properties.Settings.Default.ShowTranslateLinks;
			this[simulateFutureGames] = SitNGoWizard.Properties.Settings.Default.SimulateFutureGames;
			this[stackSizeWarning] = SitNGoWizard.Properties.Settings.Default.StackSizeWarning;

			// LicenseManager.UsageMode is Runtime when the program runs and Designtime inside a
			// designer, so the localization step is skipped when the class is created at design
			// time.
			if (LicenseManager.UsageMode == LicenseUsageMode.Runtime) {
				// An empty stored language is replaced with LanguageUtil.CurrentLanguageName
				// before it reaches LocalizationManager. The ToString call needs the entry to be
				// non-null.
				if (string.IsNullOrEmpty(this[language].ToString())) {
					this[language] = LanguageUtil.CurrentLanguageName;
				}

				// Applying the language here lets the UI use the stored choice as soon as the
				// options exist, before any Save.
				LocalizationManager.Instance.LanguageName = this[language].ToString();
			}
			
			// This runs after the copy, so it overrides the saved SimulateFutureGames value.
			this[simulateFutureGames] = false;
			
			// Logs after all adjustments, so the dump shows the effective starting values,
			// including any substituted language and the forced simulateFutureGames of false.
			DumpToLog();
		}

		#endregion

		#region Save

		/// <summary>
		/// Writes the store back into Settings.Default, persists it, then re-applies the language
		/// options. Property assignments stay in memory until this runs, and calling it twice
		/// simply writes the same values again.
		/// </summary>
		public void Save()
		{
			// Strings come back through ToString or a string cast, and bools by unboxing. Numbers
			// are parsed from the entry's text, which accepts both the doubles the constructor
			// stored and the strings written by the range setters.
			SitNGoWizard.Properties.Settings.Default.FullTiltPokerAppFolder = this[applicationFolderFullTilt].ToString();
			SitNGoWizard.Properties.Settings.Default.PartyPokerAppFolder = this[applicationFolderParty].ToString();
			SitNGoWizard.Properties.Settings.Default.PokerStarsAppFolder = this[applicationFolderPokerStars].ToString();
			// Each bool unbox needs a bool in the store. A missing or differently typed entry
			// would throw here, before Settings.Default.Save is reached.
			SitNGoWizard.Properties.Settings.Default.CaseInsensitiveParser = (bool)this[caseInsensitiveParser];
			SitNGoWizard.Properties.Settings.Default.CheckForUpdate = (bool)this[checkForUpdate];
			SitNGoWizard.Properties.Settings.Default.CollectStatistics = (bool)this[collectStatistics];
			SitNGoWizard.Properties.Settings.Default.DefaultHeroOpponentModel = (string)this[defaultHeroOpponentModel];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureAbsolute = (string)this[defaultTournamentStructureAbsolute];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureBetfair = (string)this[defaultTournamentStructureBetfair];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureBodog = (string)this[defaultTournamentStructureBodog];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureCake = (string)this[defaultTournamentStructureCake];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureMerge = (string)this[defaultTournamentStructureMerge];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureCryptoLogic = (string)this[defaultTournamentStructureCryptoLogic];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureEntraction = (string)this[defaultTournamentStructureEntraction];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureEverest = (string)this[defaultTournamentStructureEverest];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureFullTilt = (string)this[defaultTournamentStructureFullTilt];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureGiocoDigitale = (string)this[defaultTournamentStructureGiocoDigitale];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureIPNPoker = (string)this[defaultTournamentStructureIPNPoker];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureMicroGaming = (string)this[defaultTournamentStructureMicroGaming];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureOnGameNetwork = (string)this[defaultTournamentStructureOnGameNetwork];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructurePacific = (string)this[defaultTournamentStructurePacific];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureParty = (string)this[defaultTournamentStructureParty];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructurePartyOld = (string)this[defaultTournamentStructurePartyOld];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructurePKR = (string)this[defaultTournamentStructurePKR];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructurePokerStars = (string)this[defaultTournamentStructurePokerStars];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureTitan = (string)this[defaultTournamentStructureTitan];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureUltimateBet = (string)this[defaultTournamentStructureUltimateBet];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureWinamax = (string)this[defaultTournamentStructureWinamax];
			SitNGoWizard.Properties.Settings.Default.DefaultTournamentStructureWorldPokerExchange = (string)this[defaultTournamentStructureWorldPokerExchange];
			// The EdgeMultiplier setter leaves a double here, so ToString followed by ParseDouble
			// round-trips it into the double setting.
			SitNGoWizard.Properties.Settings.Default.EdgeMultiplier = Util.ParseDouble(this[edgeMultiplier].ToString());
			SitNGoWizard.Properties.Settings.Default.EmpiricalOpponentModeling = (bool)this[empiricalOpponentModeling];
			// equityModel is stored as a boxed int, so its decimal text parses back to the same
			// code.
			SitNGoWizard.Properties.Settings.Default.EquityModel = Util.ParseInt(this[equityModel].ToString());
			SitNGoWizard.Properties.Settings.Default.FourColorDeck = (bool)this[fourColorDeck];
			SitNGoWizard.Properties.Settings.Default.GraphicGameView = (bool)this[graphicGameView];
			// Convert.ToInt32 accepts the boxed int the HandFilter setter stores without a string
			// round trip.
			SitNGoWizard.Properties.Settings.Default.HandFilter = Convert.ToInt32(this[handFilter]);
			SitNGoWizard.Properties.Settings.Default.Language = (string)this[language];
			SitNGoWizard.Properties.Settings.Default.MaximumEdge = Util.ParseDouble(this[maximumEdge].ToString());
			SitNGoWizard.Properties.Settings.Default.MaximumQualifiedStackSize = Util.ParseInt(this[maximumQualifiedStackSize].ToString());
			SitNGoWizard.Properties.Settings.Default.MinimumEdge = Util.ParseDouble(this[minimumEdge].ToString());
			// The range entries may be strings such as "0.3" from the setters, or doubles from the
			// constructor. Both go through ToString and ParseDouble into the double settings.
			SitNGoWizard.Properties.Settings.Default.OpponentCall1RangeMax = Util.ParseDouble(this[opponentCall1RangeMax].ToString());
			SitNGoWizard.Properties.Settings.Default.OpponentCall1RangeMin = Util.ParseDouble(this[opponentCall1RangeMin].ToString());
			SitNGoWizard.Properties.Settings.Default.OpponentCall2RangeMax = Util.ParseDouble(this[opponentCall2RangeMax].ToString());
			SitNGoWizard.Properties.Settings.Default.OpponentCall2RangeMin = Util.ParseDouble(this[opponentCall2RangeMin].ToString());
			SitNGoWizard.Properties.Settings.Default.OpponentLooseness = Util.ParseDouble(this[opponentLooseness].ToString());
			// The store value is copied first. The check that follows may replace only the
			// settings copy, leaving this instance's opponentModelName as it was.
			SitNGoWizard.Properties.Settings.Default.DefaultOpponentModel = this[opponentModelName].ToString();
			SitNGoWizard.Properties.Settings.Default.OpponentOpenRangeMax = Util.ParseDouble(this[opponentOpenRangeMax].ToString());
			SitNGoWizard.Properties.Settings.Default.OpponentOpenRangeMin = Util.ParseDouble(this[opponentOpenRangeMin].ToString());
			// registrationSubmitted has no property here, but it is still persisted so its loaded
			// value survives the save.
			SitNGoWizard.Properties.Settings.Default.RegistrationSubmitted = (bool)this[registrationSubmitted];
			SitNGoWizard.Properties.Settings.Default.ShowAnalysisDetails = (bool)this[showAnalysisDetails];
			SitNGoWizard.Properties.Settings.Default.ShowAnonymousPlayerNames = (bool)this[showAnonymousPlayerNames];
			SitNGoWizard.Properties.Settings.Default.ShowConnectToServerConfirmation = (bool)this[showConnectToServerConfirmationDialog];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSiteAbsolute = (bool)this[showPokerSiteAbsolute];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSiteBetfair = (bool)this[showPokerSiteBetfair];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSiteBodog = (bool)this[showPokerSiteBodog];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSiteCake = (bool)this[showPokerSiteCake];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSiteMerge = (bool)this[showPokerSiteMerge];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSiteCryptoLogic = (bool)this[showPokerSiteCryptologic];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSiteEntraction = (bool)this[showPokerSiteEntraction];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSiteEverest = (bool)this[showPokerSiteEverest];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSiteFullTilt = (bool)this[showPokerSiteFullTilt];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSiteGiocoDigitale = (bool)this[showPokerSiteGiocoDigitale];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSiteIPNPoker = (bool)this[showPokerSiteIPNPoker];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSiteMicroGaming = (bool)this[showPokerSiteMicroGaming];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSiteOnGameNetwork = (bool)this[showPokerSiteOnGameNetwork];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSitePacific = (bool)this[showPokerSitePacific];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSiteParty = (bool)this[showPokerSiteParty];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSitePartyOld = (bool)this[showPokerSitePartyOld];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSitePKR = (bool)this[showPokerSitePKR];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSitePokerStars = (bool)this[showPokerSitePokerStars];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSiteTitan = (bool)this[showPokerSiteTitan];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSiteUltimateBet = (bool)this[showPokerSiteUltimateBet];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSiteWinamax = (bool)this[showPokerSiteWinamax];
			SitNGoWizard.Properties.Settings.Default.ShowPokerSiteWorldPokerExchange = (bool)this[showPokerSiteWorldPokerExchange];
			SitNGoWizard.Properties.Settings.Default.ShowStacksAfterAction = (bool)this[showStacksAfterAction];
			SitNGoWizard.Properties.Settings.Default.ShowTranslateLinks = (bool)this[showTranslateLinks];
			// simulateFutureGames is persisted like the other flags, but the next constructor
			// resets the loaded value to false.
			SitNGoWizard.Properties.Settings.Default.SimulateFutureGames = (bool) this[simulateFutureGames];
			SitNGoWizard.Properties.Settings.Default.StackSizeWarning = (bool)this[stackSizeWarning];

			//If default opponent model is "Empirical Model"
			if (SitNGoWizard.OpponentModel.EmpiricalOpponentModel.Instance.Name == SitNGoWizard.Properties.Settings.Default.DefaultOpponentModel)
			{
				//Set default to "Average" 
				SitNGoWizard.Properties.Settings.Default.DefaultOpponentModel = SitNGoWizard.Localization.Resources.GetString("OpponentModel_Average");
			}

			// Persists through the generated settings class. The LocalizationManager updates below
			// run only after this call returns.
			SitNGoWizard.Properties.Settings.Default.Save();

			// Applies the saved language name and translate-link flag to LocalizationManager, so
			// the running UI follows the options just saved.
			LocalizationManager.Instance.LanguageName = this[language].ToString();
			LocalizationManager.Instance.SetAllowTransation((bool)this[showTranslateLinks]);

			// Marks the start of the post-save dump in the debug log.
			log.Debug(string.Format("Save"));
			DumpToLog();
		}

		#endregion
		
		#region DumpToLog
		
		/// <summary>
		/// Writes each store entry as name=value at debug level, in a fixed order that mostly
		/// follows the key names alphabetically. Every entry goes through ToString, so each logged
		/// entry must be non-null.
		/// </summary>
		private void DumpToLog()
		{
			log.DebugFormat("applicationFolderFullTilt={0}", this[applicationFolderFullTilt].ToString());
			log.DebugFormat("applicationFolderParty={0}", this[applicationFolderParty].ToString());
			log.DebugFormat("applicationFolderPokerStars={0}", this[applicationFolderPokerStars].ToString());
			log.DebugFormat("caseInsensitiveParser={0}", this[caseInsensitiveParser].ToString());
			log.DebugFormat("checkForUpdate={0}", this[checkForUpdate].ToString());
			log.DebugFormat("collectStatistics={0}", this[collectStatistics].ToString());
			// Entries without a property, such as this one, still appear in the dump, which makes
			// it the one place here where their values are visible.
			log.DebugFormat("defaultHeroOpponentModel={0}", this[defaultHeroOpponentModel].ToString());
			log.DebugFormat("defaultTournamentStructureAbsolute={0}", this[defaultTournamentStructureAbsolute].ToString());
			log.DebugFormat("defaultTournamentStructureBetfair={0}", this[defaultTournamentStructureBetfair].ToString());
			log.DebugFormat("defaultTournamentStructureBodog={0}", this[defaultTournamentStructureBodog].ToString());
			log.DebugFormat("defaultTournamentStructureCake={0}", this[defaultTournamentStructureCake].ToString());
			log.DebugFormat("defaultTournamentStructureMerge={0}", this[defaultTournamentStructureMerge].ToString());
			log.DebugFormat("defaultTournamentStructureCryptoLogic={0}", this[defaultTournamentStructureCryptoLogic].ToString());
			log.DebugFormat("defaultTournamentStructureEntraction={0}", this[defaultTournamentStructureEntraction].ToString());
			log.DebugFormat("defaultTournamentStructureEverest={0}", this[defaultTournamentStructureEverest].ToString());
			log.DebugFormat("defaultTournamentStructureFullTilt={0}", this[defaultTournamentStructureFullTilt].ToString());
			log.DebugFormat("defaultTournamentStructureGiocoDigitale={0}", this[defaultTournamentStructureGiocoDigitale].ToString());
			log.DebugFormat("defaultTournamentStructureIPNPoker={0}", this[defaultTournamentStructureIPNPoker].ToString());
			log.DebugFormat("defaultTournamentStructureMicroGaming={0}", this[defaultTournamentStructureMicroGaming].ToString());
			log.DebugFormat("defaultTournamentStructureOnGameNetwork={0}", this[defaultTournamentStructureOnGameNetwork].ToString());
			log.DebugFormat("defaultTournamentStructurePacific={0}", this[defaultTournamentStructurePacific].ToString());
			log.DebugFormat("defaultTournamentStructureParty={0}", this[defaultTournamentStructureParty].ToString());
			log.DebugFormat("defaultTournamentStructurePartyOld={0}", this[defaultTournamentStructurePartyOld].ToString());
			log.DebugFormat("defaultTournamentStructurePKR={0}", this[defaultTournamentStructurePKR].ToString());
			log.DebugFormat("defaultTournamentStructurePokerStars={0}", this[defaultTournamentStructurePokerStars].ToString());
			log.DebugFormat("defaultTournamentStructureTitan={0}", this[defaultTournamentStructureTitan].ToString());
			log.DebugFormat("defaultTournamentStructureUltimateBet={0}", this[defaultTournamentStructureUltimateBet].ToString());
			log.DebugFormat("defaultTournamentStructureWinamax={0}", this[defaultTournamentStructureWinamax].ToString());
			log.DebugFormat("defaultTournamentStructureWorldPokerExchange={0}", this[defaultTournamentStructureWorldPokerExchange].ToString());
			// edgeMultiplier may appear as a plain double here, while the range entries below may
			// show either a double or the string written by their setters.
			log.DebugFormat("edgeMultiplier={0}", this[edgeMultiplier].ToString());
			log.DebugFormat("empiricalOpponentModeling={0}", this[empiricalOpponentModeling].ToString());
			log.DebugFormat("equityModel={0}", this[equityModel].ToString());
			log.DebugFormat("fourColorDeck={0}", this[fourColorDeck].ToString());
			log.DebugFormat("graphicGameView={0}", this[graphicGameView].ToString());
			log.DebugFormat("handFilter={0}", this[handFilter].ToString());
			log.DebugFormat("language={0}", this[language].ToString());
			log.DebugFormat("maximumEdge={0}", this[maximumEdge].ToString());
			log.DebugFormat("maximumQualifiedStackSize={0}", this[maximumQualifiedStackSize].ToString());
			log.DebugFormat("minimumEdge={0}", this[minimumEdge].ToString());
			log.DebugFormat("opponentCall1RangeMax={0}", this[opponentCall1RangeMax].ToString());
			log.DebugFormat("opponentCall1RangeMin={0}", this[opponentCall1RangeMin].ToString());
			log.DebugFormat("opponentCall2RangeMax={0}", this[opponentCall2RangeMax].ToString());
			log.DebugFormat("opponentCall2RangeMin={0}", this[opponentCall2RangeMin].ToString());
			log.DebugFormat("opponentLooseness={0}", this[opponentLooseness].ToString());
			log.DebugFormat("opponentModelName={0}",this[opponentModelName].ToString());
			log.DebugFormat("opponentOpenRangeMax={0}", this[opponentOpenRangeMax].ToString());
			log.DebugFormat("opponentOpenRangeMin={0}", this[opponentOpenRangeMin].ToString());
			log.DebugFormat("registrationSubmitted={0}", this[registrationSubmitted].ToString());
			log.DebugFormat("showAnalysisDetails={0}", this[showAnalysisDetails].ToString());
			log.DebugFormat("showAnonymousPlayerNames={0}", this[showAnonymousPlayerNames].ToString());
			log.DebugFormat("showPokerSiteAbsolute={0}", this[showPokerSiteAbsolute].ToString());
			log.DebugFormat("showPokerSiteBetfair={0}", this[showPokerSiteBetfair].ToString());
			log.DebugFormat("showPokerSiteBodog={0}", this[showPokerSiteBodog].ToString());
			log.DebugFormat("showPokerSiteCake={0}", this[showPokerSiteCake].ToString());
			log.DebugFormat("showPokerSiteMerge={0}", this[showPokerSiteMerge].ToString());
			log.DebugFormat("showPokerSiteCryptologic={0}", this[showPokerSiteCryptologic].ToString());
			log.DebugFormat("showPokerSiteEntraction={0}", this[showPokerSiteEntraction].ToString());
			log.DebugFormat("showPokerSiteEverest={0}", this[showPokerSiteEverest].ToString());
			log.DebugFormat("showPokerSiteFullTilt={0}", this[showPokerSiteFullTilt].ToString());
			log.DebugFormat("showPokerSiteGiocoDigitale={0}", this[showPokerSiteGiocoDigitale].ToString());
			log.DebugFormat("showPokerSiteIPNPoker={0}", this[showPokerSiteIPNPoker].ToString());
			log.DebugFormat("showPokerSiteMicroGaming={0}", this[showPokerSiteMicroGaming].ToString());
			log.DebugFormat("showPokerSiteOnGameNetwork={0}", this[showPokerSiteOnGameNetwork].ToString());
			log.DebugFormat("showPokerSitePacific={0}", this[showPokerSitePacific].ToString());
			log.DebugFormat("showPokerSiteParty={0}", this[showPokerSiteParty].ToString());
			log.DebugFormat("showPokerSitePartyOld={0}", this[showPokerSitePartyOld].ToString());
			log.DebugFormat("showPokerSitePKR={0}", this[showPokerSitePKR].ToString());
			log.DebugFormat("showPokerSitePokerStars={0}", this[showPokerSitePokerStars].ToString());
			log.DebugFormat("showPokerSiteTitan={0}", this[showPokerSiteTitan].ToString());
			log.DebugFormat("showPokerSiteUltimateBet={0}", this[showPokerSiteUltimateBet].ToString());
			log.DebugFormat("showPokerSiteWinamax={0}", this[showPokerSiteWinamax].ToString());
			log.DebugFormat("showPokerSiteWorldPokerExchange={0}", this[showPokerSiteWorldPokerExchange].ToString());
			log.DebugFormat("showConnectToServerConfirmationDialog={0}", this[showConnectToServerConfirmationDialog].ToString());
			log.DebugFormat("showStacksAfterAction={0}", this[showStacksAfterAction].ToString());
			log.DebugFormat("showTranslateLinks={0}", this[showTranslateLinks].ToString());
			// In the constructor's dump this reads False, because of the forced reset just before
			// DumpToLog.
			log.DebugFormat("simulateFutureGames={0}", this[simulateFutureGames].ToString());
			log.DebugFormat("stackSizeWarning={0}", this[stackSizeWarning].ToString());
		} 
		
		#endregion
	}
}
