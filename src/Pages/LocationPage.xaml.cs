/*
 * Drives a search form where the user fills in type, country, city and area through entries that
 * each filter a suggestion list taken from LocationVM. Picking a suggestion copies its name into
 * the entry, hides the list and stores its id in a page field. Choosing a country loads that
 * country's cities, and choosing a city loads its areas, so the fields are meant to be filled in
 * that order. The search button passes the stored ids to LocationVM, and picking a result opens
 * the platform map app at its coordinates.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ObleRix.Models;
using ObleRix.ViewModel;

using Xamarin.Forms;

namespace ObleRix.Pages
{
    public partial class LocationPage : ContentPage
    {
        /// <summary>
        /// Here 0 means nothing chosen. Each entry's TextChanged handler resets its id to 0 when
        /// the entry is emptied, and each selection handler sets it again.
        /// </summary>
        int typeId = 0;
        int countryId = 0;
        int cityId = 0;
        int areaId = 0;
        /// <summary>
        /// Copied from the chosen type's Religion and passed to the search. It is null until a type
        /// has been picked.
        /// </summary>
        bool? religion;
        /// <summary>
        /// These four fields hold the last picked location result; SElctedLocationHandeler fills
        /// them before opening the map.
        /// </summary>
        string location;
        string LocationName;
        double latitude;
        double longitude;
        public LocationPage()
        {
            InitializeComponent();
            // Pressing return moves focus Type, then Country, then City, then Area, then the
            // search button, which follows the order in which the lists depend on each other.
            TypeEntry.Completed += (s, e) =>
            {
                ConuntryEntry.Focus();

            };
            ConuntryEntry.Completed += (s, e) =>
            {
                CityEntry.Focus();

            };
            CityEntry.Completed += (s, e) =>
            {
                AreaEntry.Focus();

            };
            AreaEntry.Completed += (s, e) =>
            {
                SearchBtn.Focus();

            };

        }
        /// <summary>
        /// Clearing the country also deselects it and calls CitiesLoadData(0), so the city
        /// suggestions no longer belong to the old country; countryId and cityId go back to 0.
        /// </summary>
        private void ConuntryEntryHadler(object sender, TextChangedEventArgs e)
        {
            // Any non-empty text shows the list, so whitespace-only text such as "  " shows the
            // whole unfiltered list.
            if (ConuntryEntry.Text != string.Empty)
            {
                LocationVM.CountriesIsVisbel = true;
            }
            else
            {
                LocationVM.CountriesIsVisbel = false;
                ConuntryList.SelectedItem = null;
                LocationVM.CitiesLoadData(0);
                countryId = 0;
                cityId = 0;
            }

            // Contains is case-sensitive, so "Jo" matches "Jordan" but "jo" does not.
            // Whitespace-only or null text restores the full list.
            ConuntryList.BeginRefresh();
            if (string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                ConuntryList.ItemsSource = LocationVM.CountriesDataList;
            }
            else
            {
                ConuntryList.ItemsSource = LocationVM.CountriesDataList.Where(i => i.Name.Contains(e.NewTextValue));
            }

            ConuntryList.EndRefresh();
        }
        private void CountrieSelectedHandler(object sender, SelectedItemChangedEventArgs e)
        {
            // The as-cast gives null when the selection is cleared, for example by the entry
            // handler setting SelectedItem to null, and the null check then skips the update.
            CountriesData selectedItem = e.SelectedItem as CountriesData;

            if (selectedItem != null)
            {
                // Setting Text raises the country TextChanged handler, which makes the list
                // visible and filters it to this name. The next line hides it again, so these two
                // steps must stay in this order.
                ConuntryEntry.Text = selectedItem.Name;
                LocationVM.CountriesIsVisbel = false;
                // Cities are reloaded for the chosen country before the user can pick a city; a
                // city of the previous country is dropped.
                LocationVM.CitiesLoadData(selectedItem.Id);
                countryId = selectedItem.Id;
                cityId = 0;
            }
        }
        private void CitieSelectedHandler(object sender, SelectedItemChangedEventArgs e)
        {
            CitieData selectedItem = e.SelectedItem as CitieData;

            if (selectedItem != null)
            {
                // As with the country, the text is set before the list is hidden, because setting
                // it shows the list again.
                CityEntry.Text = selectedItem.Name;
                LocationVM.CitieIsVisbel = false;
                // This loads the areas for the chosen city. countryId is left as it was.
                LocationVM.AreaLoadData(selectedItem.Id);
                cityId = selectedItem.Id;
            }
        }
        /// <summary>
        /// Clearing the city calls AreaLoadData(0), deselects the city and sets cityId back to 0.
        /// </summary>
        private void cityEntryHadler(object sender, TextChangedEventArgs e)
        {
            if (CityEntry.Text != string.Empty)
            {
                LocationVM.CitieIsVisbel = true;
            }
            else
            {
                LocationVM.AreaLoadData(0);
                LocationVM.CitieIsVisbel = false;
                CitiesList.SelectedItem = null;
                cityId = 0;
            }
            CitiesList.BeginRefresh();
            if (string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                CitiesList.ItemsSource = LocationVM.CitieDataList;
            }
            else
            {
                CitiesList.ItemsSource = LocationVM.CitieDataList.Where(i => i.Name.Contains(e.NewTextValue));
            }

            CitiesList.EndRefresh();
        }
        private void AreaSelectedHandler(object sender, SelectedItemChangedEventArgs e)
        {
            AreaData selectedItem = e.SelectedItem as AreaData;

            if (selectedItem != null)
            {
                // The text is set before hiding the list, so the AreaEntry handler's show is
                // undone.
                AreaEntry.Text = selectedItem.Name;
                LocationVM.AreaIsVisbel = false;
                areaId = selectedItem.Id;
            }
        }
        private void AreaEntryHadler(object sender, TextChangedEventArgs e)
        {
            if (AreaEntry.Text != string.Empty)
            {
                LocationVM.AreaIsVisbel = true;
                // These are absolute offsets, not increments, so typing repeatedly moves the list
                // once to 100 up and 200 right, not further.
                AreasList.TranslationY = -100;
                AreasList.TranslationX = 200;
            }
            else
            {
                LocationVM.AreaIsVisbel = false;
                AreasList.SelectedItem = null;
                // Clearing the area only resets areaId; the type, country and city choices are
                // kept.
                areaId = 0;
            }

            AreasList.BeginRefresh();
            if (string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                AreasList.ItemsSource = LocationVM.AreaDataList;
            }
            else
            {
                AreasList.ItemsSource = LocationVM.AreaDataList.Where(i => i.Name.Contains(e.NewTextValue));
            }

            AreasList.EndRefresh();
        }
        private void TypeEntryHadler(object sender, TextChangedEventArgs e)
        {
            if (TypeEntry.Text != string.Empty)
            {
                LocationVM.TypeIsVisbel = true;
            }
            else
            {
                LocationVM.TypeIsVisbel = false;
                TypeList.SelectedItem = null;
                typeId = 0;
            }

            TypeList.BeginRefresh();
            if (string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                TypeList.ItemsSource = LocationVM.TypeREList;
            }
            else
            {
                TypeList.ItemsSource = LocationVM.TypeREList.Where(i => i.Name.Contains(e.NewTextValue));
            }

            TypeList.EndRefresh();
        }
        private void TypeSelectedHandler(object sender, SelectedItemChangedEventArgs e)
        {
            TypeRE selectedItem = e.SelectedItem as TypeRE;

            if (selectedItem != null)
            {
                // The text is set first so that the TextChanged handler's show is undone by the
                // next line.
                TypeEntry.Text = selectedItem.Name;
                LocationVM.TypeIsVisbel = false;
                // The type id comes from Value, not Id.
                typeId = selectedItem.Value;
                religion = selectedItem.Religion;
            }
        }
        private void SearchHandlerBtn(object sender, System.EventArgs e)
        {
            // Area is optional. For example, type 3, country 1 and city 7 with no area searches
            // with areaId 0.
            if (typeId != 0 && countryId != 0 && cityId != 0)
            {
                LocationVM.SearchForLocation(typeId, countryId, cityId, areaId, religion);
            }
            else
            {
                // The handler returns without waiting for the alert to be dismissed.
                DisplayAlert("Sorry", "Plese Fall all field", "OK");
            }
        }
        public async Task NavigateToBuilding(double latitude, double longitude, string LocName)
        {
            var position = new Xamarin.Essentials.Location(latitude, longitude);
            // The map app shows Name as the label for the point.
            var options = new Xamarin.Essentials.MapLaunchOptions { Name = LocName };

            try
            {
                // Any exception from launching the map is caught and dropped, so a failed launch
                // leaves the page as it was.
                await Xamarin.Essentials.Map.OpenAsync(position, options);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gps is split at the first comma into latitude and longitude, e.g. "31.5,34.4" gives 31.5
        /// and 34.4. It is parsed with the invariant culture, whatever the app's language.
        /// </summary>
        public void SElctedLocationHandeler(object sender, SelectionChangedEventArgs e)
        {
            // Only the first selected item is used. A selection that is not a Location, or an
            // empty one, does nothing.
            var item = e.CurrentSelection.FirstOrDefault() as Location;
            if (item != null)
            {
                location = item.Gps;
                LocationName = item.Name;
                // An item without Gps opens no map.
                if (!string.IsNullOrEmpty(location))
                {

                    // The string is split at every comma, and only the first two parts are read.
                    var strlist = location.Split(',');

                    latitude = double.Parse(strlist[0], System.Globalization.CultureInfo.InvariantCulture);
                    longitude = double.Parse(strlist[1], System.Globalization.CultureInfo.InvariantCulture);
                    // The map launch is started without awaiting it, so the handler returns while
                    // the map opens.
                    NavigateToBuilding(latitude, longitude, LocationName);
                }

            }

        }


    }

}
