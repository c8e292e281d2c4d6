using ObleRix.Resources;
using ObleRix.ViewModel;

namespace ObleRix.Pages.TapPages
{
    /// <summary>
    /// The obituary page over the thanks forms.
    /// </summary>
    public class ShakerPage : ObituaryPage
    {
        public ShakerPage() : base(nameof(ObituaryViewModel.DataShakerList), nameof(AppResources.SelectShakerEventForm))
        {
        }
    }
}
