// Replacement for Xam.Plugins.Settings (not served by NuGet): string settings kept in one JSON file
// in the user's local application data folder, so that they outlive a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);

        /// <summary>
        /// Returns nothing and takes no file name here, unlike Xam.Plugins.Settings, whose
        /// AddOrUpdateValue takes an optional file name and returns a bool.
        /// </summary>
        void AddOrUpdateValue(string key, string value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();
    }

    class FileSettings : ISettings
    {
        readonly object gate = new object();
        readonly string path;
        readonly Dictionary<string, string> values;

        public FileSettings()
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                Assembly.GetEntryAssembly()?.GetName().Name ?? "app");
            Directory.CreateDirectory(folder);
            path = Path.Combine(folder, "settings.json");
            values = File.Exists(path)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
        }

        public string GetValueOrDefault(string key, string defaultValue)
        {
            lock (gate)
                return values.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public void AddOrUpdateValue(string key, string value)
        {
            lock (gate)
            {
                values[key] = value;
                File.WriteAllText(path, JsonConvert.SerializeObject(values));
            }
        }
    }
}
