using SitNGoWizard.Localization;
using SitNGoWizard.UI;

namespace SitNGoWizard.Exporter
{
	/// <summary>
	/// Copy to Clipboard exporter for TwoPlusTwo message boards.
	/// </summary>
	class TwoPlusTwoExporter : ExporterBase
	{
		public TwoPlusTwoExporter()
		{
		}

		/// <summary>
		/// Returns the localized forum name, so display text follows the current language.
		/// </summary>
		public override string ToString()
		{
			return CopyToClipboardOptionsStrings.Instance.TwoPlusTwoForums;
		}
	}
}
