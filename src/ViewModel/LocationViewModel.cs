/*
 * Holds the option lists and search results for a location search screen, and fills them from web
 * calls. The constructor creates empty collections and a fixed list of four types, then starts the
 * country and service-type loads without awaiting them. Every loader follows one pattern: set
 * IsLoading, call GetAsync on a new ServicessClient with a query appended to an AppContent
 * address, replace the whole bound collection when the reply is not null, then clear IsLoading.
 * Assigning a new collection goes through SetProperty, so bindings see the new list. The country,
 * city and area cascade depends on the caller passing the chosen parent id.
 */
using ObleRix.Helpers;
using ObleRix.Models;
using ObleRix.Services;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace ObleRix.ViewModel
{
    public class LocationViewModel : BaseViewModel
    {
        private ObservableCollection<TypeRE> _TypeREList;
        public ObservableCollection<TypeRE> TypeREList
        {
            get => _TypeREList;
            set
            {
                SetProperty(ref _TypeREList, value);
            }
        }
        private ObservableCollection<TypeService> _TypeServiceList;
        public ObservableCollection<TypeService> TypeServiceList
        {
            get => _TypeServiceList;
            set
            {
                SetProperty(ref _TypeServiceList, value);
            }
        }

        private ObservableCollection<CitieData> _CitieDataList;
        public ObservableCollection<CitieData> CitieDataList
        {
            get => _CitieDataList;
            set
            {
                SetProperty(ref _CitieDataList, value);
            }
        }
        private ObservableCollection<CountriesData> _CountriesDataList;
        public ObservableCollection<CountriesData> CountriesDataList
        {
            get => _CountriesDataList;
            set
            {
                SetProperty(ref _CountriesDataList, value);
            }
        }
        private ObservableCollection<AreaData> _AreaDataList;
        public ObservableCollection<AreaData> AreaDataList
        {
            get => _AreaDataList;
            set
            {
                SetProperty(ref _AreaDataList, value);
            }
        }
        private ObservableCollection<Location> _LocationList;
        public ObservableCollection<Location> LocationList
        {
            get => _LocationList;
            set
            {
                SetProperty(ref _LocationList, value);
            }
        }
        /// <summary>
        /// Holds Address items rather than Location items, because it is filled directly from the
        /// nearby search reply.
        /// </summary>
        private ObservableCollection<Address> _LocationNearbeList;
        public ObservableCollection<Address> LocationNearbeList
        {
            get => _LocationNearbeList;
            set
            {
                SetProperty(ref _LocationNearbeList, value);
            }
        }
        private bool _IsLoading;
        public bool IsLoading
        {
            get => _IsLoading;
            set
            {
                SetProperty(ref _IsLoading, value);
            }
        }
        private bool _IsFocused;
        public bool IsFocused
        {
            get => _IsFocused;
            set
            {
                SetProperty(ref _IsFocused, value);
            }
        }
        /// <summary>
        /// This flag and the other ...IsVisbel flags are only stored and raised here, and nothing
        /// in this class sets them, so the view decides when each picker shows.
        /// </summary>
        private bool _TypeIsVisbel;
        public bool TypeIsVisbel
        {
            get => _TypeIsVisbel;
            set
            {
                SetProperty(ref _TypeIsVisbel, value);
            }
        }
        private bool _CountriesIsVisbel;
        public bool CountriesIsVisbel
        {
            get => _CountriesIsVisbel;
            set
            {
                SetProperty(ref _CountriesIsVisbel, value);
            }
        }
        private bool _CitieIsVisbel;
        public bool CitieIsVisbel
        {
            get => _CitieIsVisbel;
            set
            {
                SetProperty(ref _CitieIsVisbel, value);
            }
        }
        private bool _AreaIsVisbel;
        public bool AreaIsVisbel
        {
            get => _AreaIsVisbel;
            set
            {
                SetProperty(ref _AreaIsVisbel, value);
            }
        }
        private bool _TypeServiceIsVisbel;
        public bool TypeServiceIsVisbel
        {
            get => _TypeServiceIsVisbel;
            set
            {
                SetProperty(ref _TypeServiceIsVisbel, value);
            }
        }
        public LocationViewModel()
        {
            CitieDataList = new ObservableCollection<CitieData>();
            CountriesDataList = new ObservableCollection<CountriesData>();
            AreaDataList = new ObservableCollection<AreaData>();
            // Two entries share Value 2 and differ only by Religion (true or false), while the
            // other two carry a null Religion, which is why the searches take a religion argument
            // next to the type id.
            TypeREList = new ObservableCollection<TypeRE>
            {
                new TypeRE{ Name = "مقابر", Religion=null , Value = 3},
                new TypeRE{ Name = "ديوان", Religion = null , Value = 4},
                new TypeRE{ Name = "مساجد", Religion = true , Value = 2},
                new TypeRE{ Name = "كنائس", Religion = false , Value = 2}
            };
            LocationList = new ObservableCollection<Location>();
            LocationNearbeList = new ObservableCollection<Address>();
            TypeServiceList = new ObservableCollection<TypeService>();
            // Both loaders are async void, so the constructor returns before either reply arrives,
            // and the lists stay empty until then.
            CountriesLoadData();
            TypeServiceLoadDataAsync();
        }

        public async void TypeServiceLoadDataAsync()
        {

            IsLoading = true;
            ServicessClient servicess = new ServicessClient();
            // The query is joined by plain concatenation, so the AppContent address has to end
            // with the query separator already, and connectedBy is always sent as 68.
            var list = await servicess.GetAsync<TypeServices>(AppContent.Get_TypeService + "connectedBy=" + 68);
            // A null reply leaves the previous list in place, so a failed call keeps the old data
            // rather than clearing it.
            if (list != null)
            {
                TypeServiceList = new ObservableCollection<TypeService>(list.data);

            }
            IsLoading = false;
        }
        /// <summary>
        /// Call this after a city is chosen. The id is appended as is, so cityId 12 gives a query
        /// ending in cityId=12.
        /// </summary>
        public async void AreaLoadData(int cityId)
        {
            IsLoading = true;
            ServicessClient servicess = new ServicessClient();
            var list = await servicess.GetAsync<Areas>(AppContent.Get_FillArea + "cityId=" + cityId);
            if (list != null)
            {

                AreaDataList = new ObservableCollection<AreaData>(list.data);

            }
            IsLoading = false;
        }
        /// <summary>
        /// Call this after a country is chosen. It replaces the city list, while the area list
        /// keeps whatever it held before.
        /// </summary>
        public async void CitiesLoadData(int countryId)
        {
            IsLoading = true;
            ServicessClient servicess = new ServicessClient();
            var list = await servicess.GetAsync<Cities>(AppContent.Get_FillCities + "countryId=" + countryId);
            if (list != null)
            {

                CitieDataList = new ObservableCollection<CitieData>(list.data);

            }
            IsLoading = false;
        }
        public async void CountriesLoadData()
        {
            IsLoading = true;
            ServicessClient servicess = new ServicessClient();
            var list = await servicess.GetAsync<Countries>(AppContent.Get_FillCountries);
            if (list != null)
            {

                CountriesDataList = new ObservableCollection<CountriesData>(list.data);


            }
            IsLoading = false;
        }

        /// <summary>
        /// All four ids go into one query string. Religion is written with ToString().ToLower(), so
        /// true gives religion=true and false gives religion=false, while null gives an empty value
        /// because Nullable&lt;bool&gt;.ToString() returns an empty string when there is no value.
        /// </summary>
        public async void SearchForLocation( int typeId , int countryId ,int cityId , int areaId , bool? religion)
        {
            IsLoading = true;
            ServicessClient servicess = new ServicessClient();
            var list = await servicess.GetAsync<AllLocations>(AppContent.Get_GetAllLocation + 
                "typeId=" + typeId+ "&countryId="+countryId+ "&cityId="+ cityId+ "&areaId="+ areaId+"&religion="+ religion.ToString().ToLower());
            if (list != null)
            {
                LocationList = new ObservableCollection<Location>(list.data);
               

            }
            IsLoading = false;
        }
        public async void SearchForLocationByNearBy(int typeId, bool? religion)
        {
            IsLoading = true;
            ServicessClient servicess = new ServicessClient();
            // Unlike the other loaders, the reply is deserialized straight into the collection and
            // assigned as it is, with no data wrapper to unpack.
            var list = await servicess.GetAsync<ObservableCollection<Address>>(AppContent.Get_GetAllLocationByNearBy +
                "typeId=" + typeId + "&religion=" + religion.ToString().ToLower());
            if (list != null)
            {
                LocationNearbeList = list;


            }
            IsLoading = false;
        }






    }

}
