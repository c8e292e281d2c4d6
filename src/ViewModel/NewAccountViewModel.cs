/*
 * Backs a registration form. It loads the country list on construction, loads cities for a chosen
 * country on request, and posts a new subscriber. Each call sets IsLoading, uses a fresh
 * ServicessClient, and replaces the bound collection only when a reply arrives, so bindings see
 * one property change per load.
 */
using ObleRix.Models;
using ObleRix.Services;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace ObleRix.ViewModel
{
    class NewAccountViewModel : BaseViewModel
    {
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


        private Subscriber _UserModel;
        public Subscriber UserModel
        {
            get => _UserModel;
            set
            {
                SetProperty(ref _UserModel, value);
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

        public NewAccountViewModel()
        {
            CountriesLoadData();
        }
        /// <summary>
        /// Replaces the whole city list for the given country, so cities from an earlier country go
        /// away once the reply arrives. A null reply keeps them.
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
        public async void AddNewUserLoadData(Subscriber subscriber)
        {
            IsLoading = true;
            ServicessClient servicess = new ServicessClient();
            // The subscriber is wrapped in an anonymous object, so the posted body carries it
            // under a property named model rather than at the top level.
            var result = await servicess.PostAsync<ResevedData>(AppContent.Post_NewUser,new { model = subscriber });
           
            // IsLoading is cleared before any alert, so the busy indicator is gone while the user
            // reads the message.
            IsLoading = false;
            // No reply (no network or a failed call) leaves the form as it is.
            if (result == null)
                return;
            if (result.Result)
            {
                await Application.Current.MainPage.DisplayAlert("", "you have registered successfully ", "Ok");

            }
            else
            {
                // When the server refuses the request, its own Message is shown exactly as it came
                // back.
                await Application.Current.MainPage.DisplayAlert("", result.Message, "Ok");

            }
          

        }

    }




}
