/*
 * Xamarin.Forms page whose constructor only builds the layout declared in its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ObleRix.ViewModel;
using Newtonsoft.Json;

namespace ObleRix.Pages
{
    public partial class FAQPage : ContentPage
    {
        public FAQPage()
        {
            // Without this call, none of the controls declared in the XAML exist.
            InitializeComponent();
        }
    }
}
