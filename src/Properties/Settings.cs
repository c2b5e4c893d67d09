using System.Configuration;

namespace Dalritor.Properties
{
    /// <summary>
    /// Per-user settings of the program, saved in the user's configuration file.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        public override void Save()
        {
            // Mono writes a setting that was never assigned as an empty value, which then loads
            // as "" instead of the default; assigning the culture writes it as it is.
            Culture = Culture;
            base.Save();
        }

        [UserScopedSetting, DefaultSettingValue("en")]
        public string Culture
        {
            get => (string)this["Culture"];
            set => this["Culture"] = value;
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string LastLoginUser
        {
            get => (string)this["LastLoginUser"];
            set => this["LastLoginUser"] = value;
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string LastLoginDatabase
        {
            get => (string)this["LastLoginDatabase"];
            set => this["LastLoginDatabase"] = value;
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string UpdateUrl
        {
            get => (string)this["UpdateUrl"];
            set => this["UpdateUrl"] = value;
        }
    }
}
