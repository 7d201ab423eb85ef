/*
 * Settings class deriving from ApplicationSettingsBase. Its empty constructor adds nothing beyond
 * what the base constructor does.
 */
using System.Configuration;

namespace CalleDor._5.Properties
{
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        public Settings()
        {
        }
    }
}
