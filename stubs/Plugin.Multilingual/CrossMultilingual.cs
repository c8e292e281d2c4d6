// Replacement for Plugin.Multilingual (not served by NuGet): reads the device's UI culture and sets
// the culture the app runs in.
using System.Globalization;

namespace Plugin.Multilingual
{
    public static class CrossMultilingual
    {
        public static Multilingual Current { get; } = new Multilingual();
    }

    public class Multilingual
    {
        /// <summary>The device's UI language.</summary>
        public CultureInfo DeviceCultureInfo => CultureInfo.CurrentUICulture;

        /// <summary>
        /// The culture the app runs in. Setting it sets the current culture and UI culture, and the
        /// default of every thread, so that it holds after the handler that set it returns.
        /// </summary>
        public CultureInfo CurrentCultureInfo
        {
            get => CultureInfo.CurrentUICulture;
            set
            {
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = value;
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = value;
            }
        }
    }
}
