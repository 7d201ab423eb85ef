/*
 * Uses, as its description, the text that LocalizationManager.Instance.Lookup returns for the key.
 */
namespace SitNGoWizard.Localization
{
	public class LocalizedDescriptionAttribute : System.ComponentModel.DescriptionAttribute
	{
		public LocalizedDescriptionAttribute(string key) : base (LocalizationManager.Instance.Lookup(key)) {}
    }
}
