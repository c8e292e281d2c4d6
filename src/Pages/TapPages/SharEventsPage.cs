using ObleRix.Resources;
using ObleRix.ViewModel;

namespace ObleRix.Pages.TapPages
{
    /// <summary>
    /// The obituary page over the shared event forms.
    /// </summary>
    public class SharEventsPage : ObituaryPage
    {
        public SharEventsPage() : base(nameof(ObituaryViewModel.DataMusharcaList), nameof(AppResources.SelectShareEventForm))
        {
        }
    }
}
