/*
 * Drives a search form where the user picks a service type, country, city and optional area from
 * text entries with filtered suggestion lists, then runs a full or nearby search through
 * LocationVM. Each text-changed handler shows its list and narrows it by name, and each selection
 * handler copies the name into the entry, hides the list and stores the id in a field. The id
 * fields use 0 for "nothing chosen", and picking or clearing a country or city reloads the next
 * level's data and resets the ids below it. Picking a search result parses its GPS text and opens
 * that point in the device's maps app.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ObleRix.Helpers;
using ObleRix.ViewModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CollectionView = Xamarin.Forms.CollectionView;

namespace ObleRix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServicesPage : ContentPage
    {
        #region Parameters
        /// <summary>
        /// Ids of the current picks; 0 means none, and the search handlers check this before
        /// calling LocationVM.
        /// </summary>
        int typeId;
        int countryId;
        int cityId;
        int areaId;
        /// <summary>
        /// Passed as it stands to both search calls; nothing in this class assigns it.
        /// </summary>
        bool? religion;
        /// <summary>
        /// Text and coordinates of the last picked result, overwritten on each pick that has a GPS
        /// value.
        /// </summary>
        string location;
        string LocationName;
        double latitude;
        double longitude;
        #endregion Parameters   
        public ServicesPage()
        {
            InitializeComponent();
            // Pressing return in each entry moves focus on in the order type, country, city, area,
            // then the search button.
            TypeServiceEntry.Completed += (s, e) => { ConuntryEntry.Focus(); };
            ConuntryEntry.Completed += (s, e) => { CityEntry.Focus(); };
            CityEntry.Completed += (s, e) => { AreaEntry.Focus(); };
            AreaEntry.Completed += (s, e) => { SearchBtn.Focus(); };
        }
        #region Country Hendle
        void ConuntryEntryHadler(object sender, TextChangedEventArgs e)
        {
            // Any text that is not empty, even spaces, shows the suggestions; only empty text
            // counts as cleared.
            if (ConuntryEntry.Text != string.Empty)
            {
                LocationVM.CountriesIsVisbel = true;
            }
            else
            {
                LocationVM.CountriesIsVisbel = false;
                ConuntryList.SelectedItem = null;
                // Clearing the country reloads cities for id 0, so the city suggestions no longer
                // belong to the old country, and no country or city stays chosen.
                LocationVM.CitiesLoadData(0);
                countryId = 0;
                cityId = 0;
            }
            // Whitespace-only text restores the full list; otherwise the filter is a
            // case-sensitive Contains, so "Jor" matches "Jordan" but "jor" does not.
            ConuntryList.BeginRefresh();
            if (string.IsNullOrWhiteSpace(e.NewTextValue))
                ConuntryList.ItemsSource = LocationVM.CountriesDataList;
            else
                ConuntryList.ItemsSource = LocationVM.CountriesDataList.Where(i => i.Name.Contains(e.NewTextValue));
            ConuntryList.EndRefresh();
        }
        void CountrieSelectedHandler(object sender, SelectedItemChangedEventArgs e)
        {
            // A null or other-typed selection, as when SelectedItem is reset, is ignored, so
            // resetting a list never wipes the stored id.
            var item = e.SelectedItem as Models.CountriesData;
            if (item is not null)
            {
                ConuntryEntry.Text = item.Name;
                // Setting the entry text just above raises the text handler, which shows the list
                // again, so it must be hidden after the text is set.
                LocationVM.CountriesIsVisbel = false;
                // Picking a country loads its cities before the city entry is used, and the id is
                // kept for the search; a city of the previous country is dropped.
                LocationVM.CitiesLoadData(item.Id);
                countryId = item.Id;
                cityId = 0;
            }
        } 
        #endregion Country Hendle
        #region city Hendle
        void CitieSelectedHandler(object sender, SelectedItemChangedEventArgs e)
        {

            // Same pattern as the country pick: the name fills the entry, and the list is hidden
            // after the text handler has shown it.
            var item = e.SelectedItem as Models.CitieData;
            if (item is not null)
            {
                CityEntry.Text = item.Name;
                LocationVM.CitieIsVisbel = false;
                // Loads the chosen city's areas so the area suggestions match it.
                LocationVM.AreaLoadData(item.Id);
                cityId = item.Id;
            }
        }
        void cityEntryHadler(object sender, TextChangedEventArgs e)
        {
            if (CityEntry.Text != string.Empty)
            {
                LocationVM.CitieIsVisbel = true;
            }
            else
            {
                // Clearing the city reloads areas for id 0, so suggestions from the old city are
                // gone.
                LocationVM.AreaLoadData(0);
                LocationVM.CitieIsVisbel = false;
                CitiesList.SelectedItem = null;
                cityId = 0;
            }
            CitiesList.BeginRefresh();
            if (string.IsNullOrWhiteSpace(e.NewTextValue))
                CitiesList.ItemsSource = LocationVM.CitieDataList;
            else
                CitiesList.ItemsSource = LocationVM.CitieDataList.Where(i => i.Name.Contains(e.NewTextValue));
            CitiesList.EndRefresh();
        } 
        #endregion city Hendle
        #region Area Hendle
        void AreaSelectedHandler(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as Models.AreaData;
            if (item is not null)
            {
                // Setting the text re-shows the area list via its handler, which the next line
                // hides again.
                AreaEntry.Text = item.Name;
                LocationVM.AreaIsVisbel = false;
                areaId = item.Id;
            }
        }
        void AreaEntryHadler(object sender, TextChangedEventArgs e)
        {
            if (AreaEntry.Text != string.Empty)
            {
                LocationVM.AreaIsVisbel = true;
                AreasList.TranslationY = -100;
                AreasList.TranslationX = 200;
            }
            else
            {
                LocationVM.AreaIsVisbel = false;
                AreasList.SelectedItem = null;
                areaId = 0;
            }
            AreasList.BeginRefresh();
            if (string.IsNullOrWhiteSpace(e.NewTextValue))
                AreasList.ItemsSource = LocationVM.AreaDataList;
            else
                AreasList.ItemsSource = LocationVM.AreaDataList.Where(i => i.Name.Contains(e.NewTextValue));
            AreasList.EndRefresh();
        } 
        #endregion Area Hendle
        #region Services Types Hendle
        void TypeServiceSelectedHandler(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as Models.TypeService;
            if (item is not null)
            {
                // Setting the text re-shows the type list via its handler, which the next line
                // hides again.
                TypeServiceEntry.Text = item.Name;
                LocationVM.TypeServiceIsVisbel = false;
                typeId = item.Id;
            }
        }
        void TypeServiceEntryHadler(object sender, TextChangedEventArgs e)
        {
            if (TypeServiceEntry.Text != string.Empty)
            {
                LocationVM.TypeServiceIsVisbel = true;
            }
            else
            {
                LocationVM.TypeServiceIsVisbel = false;
                TypeServicesList.SelectedItem = null;
                typeId = 0;
            }
            TypeServicesList.BeginRefresh();
            if (string.IsNullOrWhiteSpace(e.NewTextValue))
                TypeServicesList.ItemsSource = LocationVM.TypeServiceList;
            else
                TypeServicesList.ItemsSource = LocationVM.TypeServiceList.Where(i => i.Name.Contains(e.NewTextValue));
            TypeServicesList.EndRefresh();
        } 
        #endregion Services Types Hendle
        #region Buttons Guestures
        void SearchHandler(object sender, System.EventArgs e)
        {
            // Type, country and city must all be picked, while areaId may be 0 and is passed on as
            // is; for example type 3, country 1, city 0 shows the alert and searches nothing.
            if (typeId is not 0 && countryId is not 0 && cityId is not 0)
            {
                LocationVM.SearchForLocation(typeId, countryId, cityId, areaId, religion);
            }
            else
                DisplayAlert("Sorry", "Plese Fall all field", "OK");
        }
        public async Task NavigateToBuilding(double latitude, double longitude, string LocName)
        {
            var location = new Location(latitude, longitude);
            var options = new MapLaunchOptions { Name = LocName };          
            // Any exception from Map.OpenAsync is caught and dropped, so when maps cannot open the
            // page shows nothing.
            try
            {
                await Map.OpenAsync(location, options);
            }
            catch (System.Exception)
            {
            }
        }
        public void SElctedLocationHandeler(object sender, SelectionChangedEventArgs e)
        {
            var item = e.CurrentSelection.FirstOrDefault() as Models.Address;
            // Both result lists share this handler, so the item may come from either.
            if (item is not null)
            {
                location = item.GPS;
                LocationName = item.Address1;

                // When GPS is null or empty, nothing is parsed and no map opens.
                if (!string.IsNullOrEmpty(location))
                {
                    // GPS is read as "latitude,longitude" split on a comma, in the invariant
                    // culture. For example, "31.5,35.2" gives latitude 31.5 and longitude 35.2.
                    string[] latlng = location.Split(',');
                    // The whole value before the first comma is the latitude and the part after it
                    // the longitude.
                    latitude = double.Parse(latlng[0], System.Globalization.CultureInfo.InvariantCulture);
                    longitude= double.Parse(latlng[1], System.Globalization.CultureInfo.InvariantCulture);

                    // The returned task is not awaited, so the handler returns before the maps app
                    // opens.
                    NavigateToBuilding(latitude, longitude, LocationName);
                }
            }
        }

        void SearchNearbeHandler(object sender, EventArgs e)
        {
            // The nearby search needs only the service type; the chosen country, city and area ids
            // are not sent.
            if (typeId!=0 )
            {
                LocationVM.SearchForLocationByNearBy(typeId, religion);
            }
            else
                DisplayAlert("Sorry", "Plese Fall all field", "OK");
        }
        #endregion Buttons Guestures
    }
}
