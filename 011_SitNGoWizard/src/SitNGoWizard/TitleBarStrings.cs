namespace SitNGoWizard
{
	using SitNGoWizard.Localization;

	/// <summary>
	/// Contains localized strings for titlebar
	/// </summary>
	public class TitleBarStrings : ILocalizable
	{
		/// <summary>
		/// Private and assigned only in the Instance getter, so once created the same object is
		/// kept for the rest of the process.
		/// </summary>
		private static TitleBarStrings _instance;
		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static TitleBarStrings Instance
		{
			get 
			{
				if (_instance == null)
				{
					// Built on first read rather than when the type loads. Its string properties
					// start out null, because the LocalizedString attributes are metadata and
					// assign nothing by themselves.
					_instance = new TitleBarStrings();
				}
				// Every caller gets this one shared object, so a value set on any of its
				// properties is seen by all readers.
				return TitleBarStrings._instance;
			}
		}

		/// <summary>
		/// Gets or sets the release.
		/// </summary>
		/// <value>The release.</value>
		[LocalizedString(DefaultValue="Release")]
		public string Release { get; set; }

		/// <summary>
		/// Gets or sets the trial mode.
		/// </summary>
		/// <value>The trial mode.</value>
		[LocalizedString(DefaultValue="Trial Mode")]
		public string TrialMode { get; set; }

		/// <summary>
		/// Gets or sets the registered.
		/// </summary>
		/// <value>The registered.</value>
		[LocalizedString(DefaultValue="Registered")]
		public string Registered { get; set; }

		/// <summary>
		/// Gets or sets the expired.
		/// </summary>
		/// <value>The expired.</value>
		[LocalizedString(DefaultValue="Expired")]
		public string Expired { get; set; }

		/// <summary>
		/// Gets or sets the day remaining.
		/// </summary>
		/// <value>The day remaining.</value>
		[LocalizedString(DefaultValue="Day Remaining")]
		public string DayRemaining { get; set; }

		/// <summary>
		/// Gets or sets the days remaining.
		/// </summary>
		/// <value>The days remaining.</value>
		[LocalizedString(DefaultValue = "Days Remaining")]
		public string DaysRemaining { get; set; }

		/// <summary>
		/// Gets or sets the debug mode.
		/// </summary>
		/// <value>The debug mode.</value>
		[LocalizedString(DefaultValue = "Debug Mode")]
		public string DebugMode { get; set; }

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
