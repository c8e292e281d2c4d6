/*
 * Xamarin.Forms page code-behind; the constructor loads the XAML layout and adds no other
 * behavior.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Settings;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net.NetworkInformation;
using ObleRix.Pages;

namespace ObleRix.Pages

{
    public partial class AdeiaPage : ContentPage
    {
        public AdeiaPage()
        {
            // Creates the controls declared in XAML, so code touching them must run after this
            // call.
            InitializeComponent();
        }
    }
}
