/*
 * Drives the obituary screen. On construction it starts loading three lookup lists and the lament
 * form fields, and later it loads the fields for a chosen form, requests a rendered preview and
 * submits the filled form. Every request uses a fresh ServicessClient, so a null result can mean
 * offline, a non-OK status or a failure. Results replace the bound properties through SetProperty,
 * and every method sets the single IsLoading flag around its request.
 */
using ObleRix.Helpers;
using ObleRix.Models;
using ObleRix.Services;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObleRix.ViewModel
{
    public class ObituaryViewModel : BaseViewModel
    {
        #region Properties 
        DataForView _ObituaryTextForm;
        public DataForView ObituaryTextForm
        {
            get { return _ObituaryTextForm; }
            set { SetProperty(ref _ObituaryTextForm, value); }
        }
        string _ImgeForm;
        public string ImgeForm
        {
            get { return _ImgeForm; }
            set { SetProperty(ref _ImgeForm, value); }
        }
        ObservableCollection<DataNaay> _DataNaayList;
        public ObservableCollection<DataNaay> DataNaayList
        {
            get { return _DataNaayList; }
            set { SetProperty(ref _DataNaayList, value); }
        }
        ObservableCollection<DataMusharca> _DataMusharcaList;
        public ObservableCollection<DataMusharca> DataMusharcaList
        {
            get { return _DataMusharcaList; }
            set { SetProperty(ref _DataMusharcaList, value); }
        }
        ObservableCollection<DataShaker> _DataShakerList;
        public ObservableCollection<DataShaker> DataShakerList
        {
            get { return _DataShakerList; }
            set { SetProperty(ref _DataShakerList, value); }
        }
        ObservableCollection<FormData> _FormDataList;
        public ObservableCollection<FormData> FormDataList
        {
            get { return _FormDataList; }
            set { SetProperty(ref _FormDataList, value); }
        }
        ObservableCollection<FormData> _FormDataListForLament;
        public ObservableCollection<FormData> FormDataListForLament
        {
            get { return _FormDataListForLament; }
            set { SetProperty(ref _FormDataListForLament, value); }
        }
        bool _IsLoading;
        public bool IsLoading
        {
            get { return _IsLoading; }
            set { SetProperty(ref _IsLoading, value); }
        }
        bool _IsVisible;
        public bool IsVisible
        {
            get { return _IsVisible; }
            set { SetProperty(ref _IsVisible, value); }
        }
        bool _SaveIsVisible;
        public bool SaveIsVisible
        {
            get { return _SaveIsVisible; }
            set { SetProperty(ref _SaveIsVisible, value); }
        }
        bool _EntryIsVisible;
        public bool EntryIsVisible
        {
            get { return _EntryIsVisible; }
            set { SetProperty(ref _EntryIsVisible, value); }
        }
        #endregion
        /// <summary>
        /// Read once when the view model is created, so InfoData.userData must already be set. A
        /// later change of user does not reach the query strings built below.
        /// </summary>
        public int UserID = InfoData.userData.Id;
        public ObituaryViewModel()
        {
            DataNaayList = new ObservableCollection<DataNaay>();
            DataMusharcaList = new ObservableCollection<DataMusharca>();
            DataShakerList = new ObservableCollection<DataShaker>();
            FormDataList = new ObservableCollection<FormData>();
            // These calls are not awaited, so the loaders run concurrently and the constructor
            // returns before any data arrives, leaving the empty collections above in place
            // meanwhile. FormDataListForLament gets no empty collection and stays null until its
            // request returns a list.
            DataNaayLoadData();
            DataMusharcaLoadData();
            DataShakerLoadData();
            FormDataForLamentLoadData();
        }
        /// <summary>
        /// The three lookup loaders send the same request and each keeps a different list from the
        /// response, so one construction fetches that endpoint three times.
        /// </summary>
        public async void DataShakerLoadData()
        {
            // IsLoading is shared, so whichever concurrent loader finishes first sets it false
            // while the others may still be waiting.
            IsLoading = true;
            ServicessClient Client = new ServicessClient();
            FormsModel forms = await Client.GetAsync<FormsModel>(AppContent.Get_GetLookUpImageSlider);
            if (forms != null)
            {
                DataShakerList = new ObservableCollection<DataShaker>(forms.dataShaker);
            }
            IsLoading = false;
        }
        public async void DataMusharcaLoadData()
        {
            IsLoading = true;
            ServicessClient Client = new ServicessClient();
            FormsModel forms = await Client.GetAsync<FormsModel>(AppContent.Get_GetLookUpImageSlider);
            if (forms != null)
            {
                DataMusharcaList = new ObservableCollection<DataMusharca>(forms.dataMusharca);
            }
            IsLoading = false;
        }
        public async void DataNaayLoadData()
        {
            IsLoading = true;
            ServicessClient Client = new ServicessClient();
            FormsModel forms = await Client.GetAsync<FormsModel>(AppContent.Get_GetLookUpImageSlider);
            if (forms != null)
            {
                DataNaayList = new ObservableCollection<DataNaay>(forms.dataNaay);
            }
            IsLoading = false;
        }
        /// <summary>
        /// Returns the fetched list and also stores it, so a caller can await the fields directly.
        /// On a null result the previous FormDataList is kept and null is returned.
        /// </summary>
        public async Task<ObservableCollection<FormData>> FormDataLoadData(int formId)
        {
            IsLoading = true;
            ServicessClient Client = new ServicessClient();
            ObservableCollection<FormData> fields = await Client.GetAsync<ObservableCollection<FormData>>
                (AppContent.Get_FormData+"formId="+ formId+"&userId="+UserID);
            if (fields != null)
            {
                FormDataList = fields;
            }
            IsLoading = false;
            return fields;
        }
        public async Task<ObservableCollection<FormData>> FormDataForLamentLoadData()
        {
            IsLoading = true;
            ServicessClient Client = new ServicessClient();
            // Sends the same request as FormDataLoadData but with a fixed form id, and keeps the
            // result in FormDataListForLament.
            ObservableCollection<FormData> fields = await Client.GetAsync<ObservableCollection<FormData>>
                (AppContent.Get_FormData + "formId=" + 82 + "&userId=" + UserID);
            if (fields != null)
            {
                FormDataListForLament = fields;
            }
            IsLoading = false;
            return fields;
        }
        public async void PreViewInfoLoadData(ObservableCollection<FormDataModelForCreat> model)
        {
            IsLoading = true;
            ServicessClient Client = new ServicessClient();
            // The anonymous wrapper sends the collection under a "model" key, as {"model":[...]}.
            PreViewData preview = await Client.PostAsync<PreViewData>(AppContent.Post_PreViewData, new { model });
            if (preview != null)
            {
                // EntryIsVisible is switched on only here, after a preview arrives. A failed
                // preview leaves the previous template and visibility as they were.
                ObituaryTextForm = preview.PreViewTemplate;
                EntryIsVisible = true;
                model=null;
            }
            else
            {
                // When offline, the client has already shown its connection alert, so the user
                // then sees this alert as well.
                await Application.Current.MainPage.DisplayAlert("", "No temblet to show", "Ok");
            }
            IsLoading = false;
        }
        public async void CreatLoadData(ObservableCollection<FormDataModelForCreat> model)
        {
            IsLoading = true;
            ServicessClient Client = new ServicessClient();
            CreatDataReselt  result = await Client.PostAsync<CreatDataReselt>(AppContent.Post_CreateData, new { model });
            // Only a null result is reported. A returned result is not inspected, and nothing
            // tells the view that the save succeeded.
            if (result == null)
            {
                await Application.Current.MainPage.DisplayAlert("Erorr", "Saved Erorr ", "Ok");
            }
            IsLoading = false;
        }
    }
}
