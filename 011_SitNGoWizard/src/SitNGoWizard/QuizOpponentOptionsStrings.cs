namespace SitNGoWizard
{
	using System.Windows.Forms;
	using SitNGoWizard.General;
	using SitNGoWizard.Localization;

	/// <summary>
	/// Contains localized strings for QuizOpponentOptions control.
	/// </summary>
	public class QuizOpponentOptionsStrings : ILocalizable
	{
		/// <summary>
		/// Assigned only in the Instance getter below and never cleared, so one object serves every
		/// reader of these quiz opponent strings for the life of the process.
		/// </summary>
		private static QuizOpponentOptionsStrings _instance;

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static QuizOpponentOptionsStrings Instance
		{
			get
			{
				// The object is created on the first read of Instance, and every later read
				// returns that same object unchanged.
				if (_instance == null)
				{
					// A new instance holds null in every label and description property. The
					// DefaultValue given in each LocalizedString attribute is metadata only and is
					// not copied into the property by this class, so something must assign the
					// values before they can be shown.
					_instance = new QuizOpponentOptionsStrings();
				}

				// All callers share this instance and every setter is public, so changing a label
				// or description here changes it for every control that reads it.
				return QuizOpponentOptionsStrings._instance;
			}
		}

		/// <summary>
		/// Gets or sets the category.
		/// </summary>
		/// <value>The category.</value>
		[LocalizedString(DefaultValue="3. Opponent")]
		public string Category { get; set; }

		/// <summary>
		/// Gets or sets the opponent model.
		/// </summary>
		/// <value>The opponent model.</value>
		[LocalizedString(DefaultValue="Opponent model")]
		public string OpponentModel { get; set; }

		/// <summary>
		/// Gets or sets the opponent previous action.
		/// </summary>
		/// <value>The opponent previous action.</value>
		[LocalizedString(DefaultValue="Opponent previous action")]
		public string OpponentPreviousAction { get; set; }

		/// <summary>
		/// Gets or sets the minimum opponent stack.
		/// </summary>
		/// <value>The minimum opponent stack.</value>
		[LocalizedString(DefaultValue="Minimum opponent stack")]
		public string MinimumOpponentStack { get; set; }

		/// <summary>
		/// Gets or sets the maximum opponent stack.
		/// </summary>
		/// <value>The maximum opponent stack.</value>
		[LocalizedString(DefaultValue="Maximum opponent stack")]
		public string MaximumOpponentStack { get; set; }

		/// <summary>
		/// Gets or sets the minimum opponent push range.
		/// </summary>
		/// <value>The minimum opponent push range.</value>
		[LocalizedString(DefaultValue="Minimum opponent push range")]
		public string MinimumOpponentPushRange { get; set; }
		
		/// <summary>
		/// Gets or sets the maximum opponent push range.
		/// </summary>
		/// <value>The maximum opponent push range.</value>
		[LocalizedString(DefaultValue="Maximum opponent push range")]
		public string MaximumOpponentPushRange { get; set; }

		/// <summary>
		/// Gets or sets the minimum opponent call range.
		/// </summary>
		/// <value>The minimum opponent call range.</value>
		[LocalizedString(DefaultValue="Minimum opponent call range")]
		public string MinimumOpponentCallRange { get; set; }

		/// <summary>
		/// Gets or sets the maximum opponent call range.
		/// </summary>
		/// <value>The maximum opponent call range.</value>
		[LocalizedString(DefaultValue="Maximum opponent call range")]
		public string MaximumOpponentCallRange { get; set; }

		/// <summary>
		/// Gets or sets the minimum opponent over call range.
		/// </summary>
		/// <value>The minimum opponent over call range.</value>
		[LocalizedString(DefaultValue="Minimum opponent overcall range")]
		public string MinimumOpponentOverCallRange { get; set; }

		/// <summary>
		/// Gets or sets the maximum opponent overcall range.
		/// </summary>
		/// <value>The maximum opponent overcall range.</value>
		[LocalizedString(DefaultValue="Maximum opponent overcall range")]
		public string MaximumOpponentOvercallRange {get; set;}

		/// <summary>
		/// Gets or sets the opponent model description.
		/// </summary>
		/// <value>The opponent model description.</value>
		[LocalizedString(DefaultValue="Default opponent model.")]
		public string OpponentModelDescription { get; set; }

		/// <summary>
		/// Gets or sets the opponent previous action description.
		/// </summary>
		/// <value>The opponent previous action description.</value>
		[LocalizedString(DefaultValue="Opponent previous action.")]
		public string OpponentPreviousActionDescription { get; set; }

		/// <summary>
		/// Gets or sets the minimum opponent stack description.
		/// </summary>
		/// <value>The minimum opponent stack description.</value>
		[LocalizedString(DefaultValue="The minimum opponent stack size in big blinds.")]
		public string MinimumOpponentStackDescription { get; set; }

		/// <summary>
		/// Gets or sets the maximum opponent stack description.
		/// </summary>
		/// <value>The maximum opponent stack description.</value>
		[LocalizedString(DefaultValue="The maximum opponent stack size in big blinds.")]
		public string MaximumOpponentStackDescription { get; set; }

		/// <summary>
		/// Gets or sets the minimum opponent push range description.
		/// </summary>
		/// <value>The minimum opponent push range description.</value>
		[LocalizedString(DefaultValue="The minimum opponent open range in percent.")]
		public string MinimumOpponentPushRangeDescription { get; set; }

		/// <summary>
		/// Gets or sets the maximum opponent push range description.
		/// </summary>
		/// <value>The maximum opponent push range description.</value>
		[LocalizedString(DefaultValue="The maximum opponent open range in percent.")]
		public string MaximumOpponentPushRangeDescription { get; set; }

		/// <summary>
		/// Gets or sets the minimum opponent call range description.
		/// </summary>
		/// <value>The minimum opponent call range description.</value>
		[LocalizedString(DefaultValue="The minimum opponent call range in percent.")]
		public string MinimumOpponentCallRangeDescription { get; set; }

		/// <summary>
		/// Gets or sets the maximum opponent call range description.
		/// </summary>
		/// <value>The maximum opponent call range description.</value>
		[LocalizedString(DefaultValue="The maximum opponent call range in percent.")]
		public string MaximumOpponentCallRangeDescription { get; set; }

		/// <summary>
		/// Gets or sets the minimum opponent over call range description.
		/// </summary>
		/// <value>The minimum opponent over call range description.</value>
		[LocalizedString(DefaultValue="The minimum opponent overcall range in percent.")]
		public string MinimumOpponentOverCallRangeDescription { get; set; }

		/// <summary>
		/// Gets or sets the maximum opponent overcall range description.
		/// </summary>
		/// <value>The maximum opponent overcall range description.</value>
		[LocalizedString(DefaultValue="The maximum opponent overcall range in percent.")]
		public string MaximumOpponentOvercallRangeDescription { get; set; }
		

		#region ILocalizable Members

		/// <summary>
		/// Called before localized fields are locatized.
		/// </summary>
		public void OnBeginLocalize()
		{

		}

		/// <summary>
		/// Called after localized fields are localized.
		/// </summary>
		public void OnEndLocalize()
		{
			
		}

		#endregion
	}
}
