using System.Configuration;

namespace CalleDor._5.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        public Settings()
        {
        }
    }
}
