/*
 * Home menu page whose button handlers each push a newly created page onto the navigation stack
 * with animation. The login handler sends the user straight to the main tabbed page when user data
 * is already held, and to the login page otherwise. The language handler shows a language picker
 * in the current language, saves the choice to Settings.Language and reloads the app.
 */
using ObleRix.Helpers;
using ObleRix.Pages.TapPages;
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Settings;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using static ObleRix.Helpers.Settings;

namespace ObleRix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        public HomePage()
        {
            InitializeComponent();

            
        }
        private async void ToLoginPageHandler(object sender, EventArgs e)
        {
            // A non-null InfoData.userData counts as signed in, so the login page is skipped.
            if(InfoData.userData!= null)
            {
                await Navigation.PushAsync(new MainTabbedPage() , true);
            }
            else
            {
                await Navigation.PushAsync(new LoginPage(), true);
            }
        }
        private async void ToLocationPage(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new LocationPage(), true);
        }
        private async void ToFQAPageHandler(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new FAQPage(), true);
        }
        private async void ToNewAccountPageHandler(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new NewAccountPage(), true);
        }
        private async void ToServicesPageHandler(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ServicesPage(), true);
        }
        private async void ToAdeiaPageHandler(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new AdeiaPage(), true);
        }
        private async void ToAboutUsPageHandler(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new AboutUsPage(), true);
        }
        private async void ToSunanPageHandler(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new SunanPage(), true);
        }
        private async void ToContactUsPageHandler(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ContactUsPage(), true);
        }
        private async void ToLanguagePageHandler(object sender, EventArgs e)
        {
            // If the sheet is cancelled or dismissed, ch matches neither branch below, so the
            // language stays as it is and the app is not reloaded.
            string ch="";
            // Any stored value other than "ar" gets the English sheet.
            if (Settings.Language == "ar")
            {
                ch = await DisplayActionSheet("اختار اللغة", "اغلاق", null, "العربية", "الانجليزية");
            }
            else
            {
                ch = await DisplayActionSheet("Select Language", "Cancel", null,"Arabic", "English");
            }
            // Each language is matched by both its Arabic and English label, because the sheet may
            // have been shown in either language.
            if (ch == "Arabic" || ch == "العربية")
            {
                // The setting is written before Reload so that the reloaded app reads the new
                // language; the cast requires Application.Current to be App.
                Settings.Language = "ar";
                ((App)Xamarin.Forms.Application.Current).Reload();
            }
            else if (ch == "English" || ch == "الانجليزية")
            {
                Settings.Language = "en";
                ((App)Xamarin.Forms.Application.Current).Reload();
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
