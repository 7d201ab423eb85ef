/*
 * Uses, as its display name, the text that LocalizationManager.Instance.Lookup returns for the
 * key.
 */
namespace SitNGoWizard.Localization
{
	public class LocalizedDisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
	{
		public LocalizedDisplayNameAttribute(string key) : base (LocalizationManager.Instance.Lookup(key)) {}
    }
}
