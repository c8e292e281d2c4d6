/*
 * Exposes each app setting as a string property over CrossSettings.Current, whose key is the
 * property's own name through nameof, so renaming a property leaves the value stored under the old
 * name unread.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace ObleRix.Helpers
{
    /// <summary>
    /// The app's stored settings, kept through CrossSettings so that they outlive a restart.
    /// </summary>
    public static class Settings
    {
        private static ISettings AppSettings => CrossSettings.Current;

        public static string Language
        {
            // An empty stored value reads the same as none ever stored, so Language cannot tell
            // the two apart.
            get => AppSettings.GetValueOrDefault(nameof(Language), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(Language), value);
        }

        public static string LastUsedEmail
        {
            get => AppSettings.GetValueOrDefault(nameof(LastUsedEmail), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(LastUsedEmail), value);
        }

        public static string LastUsedPassword
        {
            get => AppSettings.GetValueOrDefault(nameof(LastUsedPassword), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(LastUsedPassword), value);
        }

        public static string LastUsedCheck
        {
            // Stored as text: the default is the string "False", not a bool.
            get => AppSettings.GetValueOrDefault(nameof(LastUsedCheck), "False");
            set => AppSettings.AddOrUpdateValue(nameof(LastUsedCheck), value);
        }

        /// <summary>
        /// The REST server that ServicessClient calls.
        /// </summary>
        public static string ServerAddress
        {
            get => AppSettings.GetValueOrDefault(nameof(ServerAddress), "http://203.0.113.10");
            set => AppSettings.AddOrUpdateValue(nameof(ServerAddress), value);
        }
    }
}
