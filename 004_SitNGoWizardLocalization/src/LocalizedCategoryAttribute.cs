/*
 * Uses, as its category, the text that LocalizationManager.Instance.Lookup returns for the key.
 */
namespace SitNGoWizard.Localization
{
	public class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute
	{
		public LocalizedCategoryAttribute(string key) : base (LocalizationManager.Instance.Lookup(key)) {}
    }
}
