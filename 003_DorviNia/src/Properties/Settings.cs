// The part's saved database settings (missing from the sources): what DatabaseSettings edits and
// Common.ConnectionString reads.
using System.Configuration;

namespace DorviNia.Properties
{
    public sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting, DefaultSettingValue("127.0.0.1")]
        public string Server { get { return (string)this["Server"]; } set { this["Server"] = value; } }

        [UserScopedSetting, DefaultSettingValue("5432")]
        public string Port { get { return (string)this["Port"]; } set { this["Port"] = value; } }

        [UserScopedSetting, DefaultSettingValue("postgres")]
        public string User { get { return (string)this["User"]; } set { this["User"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Password { get { return (string)this["Password"]; } set { this["Password"] = value; } }

        [UserScopedSetting, DefaultSettingValue("beltelin")]
        public string Database { get { return (string)this["Database"]; } set { this["Database"] = value; } }
    }
}
