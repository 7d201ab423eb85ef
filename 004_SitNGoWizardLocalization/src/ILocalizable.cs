/*
 * Declares two parameterless void hooks, named for the start and end of localizing.
 */
namespace SitNGoWizard.Localization
{
	public interface ILocalizable
	{
		void OnBeginLocalize();
		void OnEndLocalize();
	}
}
