/*
 * Code-behind for a Xamarin.Forms tabbed page whose content is built from XAML compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleRix.Pages.TapPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainTabbedPage : TabbedPage
    {
        public MainTabbedPage()
        {
            // Loads the XAML content; it must run before any element named in the XAML is used.
            InitializeComponent();
        }

    }
}
