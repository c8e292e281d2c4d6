/*
 * Picks the UI culture, resource culture and layout direction from a saved language setting, then
 * shows the home page inside a navigation stack. The constructor applies the setting at startup,
 * and Reload reapplies it after the setting changes. Reload also swaps the main page so pages are
 * rebuilt with the new resources.
 */
using Plugin.Multilingual;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace ObleRix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            
            // Until a language is chosen on the Language tile, keeps the first two characters of
            // the device language tag, so "ar-SA" becomes "ar". Arabic and English set the culture
            // and flow direction; other languages keep the default ones.
            if (string.IsNullOrEmpty(ObleRix.Helpers.Settings.Language))
                ObleRix.Helpers.Settings.Language = CrossMultilingual.Current.DeviceCultureInfo.IetfLanguageTag.Substring(0, 2);
            
            if (ObleRix.Helpers.Settings.Language == "ar" || ObleRix.Helpers.Settings.Language == "en")
            {
                CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo(ObleRix.Helpers.Settings.Language);

                Xamarin.Forms.Device.SetFlowDirection(ObleRix.Helpers.Settings.Language == "ar" ? FlowDirection.RightToLeft : FlowDirection.LeftToRight);

                // The resource culture is set before HomePage is built below, so the first page
                // reads its strings in the chosen language.
                ObleRix.Resources.AppResources.Culture = CrossMultilingual.Current.CurrentCultureInfo;

            }

            MainPage = new NavigationPage(new Pages.HomePage());

            
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }

        /// <summary>
        /// Any language other than "ar" gets left-to-right flow here. Unlike the constructor,
        /// Reload applies the culture even when it is neither "ar" nor "en".
        /// </summary>
        public void Reload()
        {
            if (ObleRix.Helpers.Settings.Language == "ar")
            {
                CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo(ObleRix.Helpers.Settings.Language);

                Device.SetFlowDirection(FlowDirection.RightToLeft);

                ObleRix.Resources.AppResources.Culture = CrossMultilingual.Current.CurrentCultureInfo;

            }
            else
            {
                
                CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo(ObleRix.Helpers.Settings.Language);

                Device.SetFlowDirection(FlowDirection.LeftToRight);

                ObleRix.Resources.AppResources.Culture = CrossMultilingual.Current.CurrentCultureInfo;

            }

            // A fresh NavigationPage replaces the old one and drops its navigation history, so
            // every page shown afterwards is built under the new culture and direction.
            Application.Current.MainPage = new NavigationPage(new Pages.HomePage());
        }
    }
}
