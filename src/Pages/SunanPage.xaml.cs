/*
 * A Xamarin.Forms page compiled from XAML, with no logic beyond loading its layout.
 */
using Xamarin.Forms;
using System.Net.Http;
using Xamarin.Forms.Xaml;
using Plugin.Settings;
namespace ObleRix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SunanPage : ContentPage
    {
        public SunanPage()
        {
            // Builds the controls declared in the page's XAML; without this call the page stays
            // empty.
            InitializeComponent();
        }

    }
}
