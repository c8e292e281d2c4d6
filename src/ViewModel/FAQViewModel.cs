/*
 * Fetches FAQ entries from a remote service into a bindable collection, with a loading flag set
 * around the request. Construction starts the fetch at once.
 */
using ObleRix.Models.FAQModel;
using ObleRix.Services;
using System;
using System.Collections.ObjectModel;

namespace ObleRix.ViewModel
{
    public class FAQViewModel : BaseViewModel
    {
        private ObservableCollection<FAQData> _FAQList;
        public ObservableCollection<FAQData> FAQList
        {
            get => _FAQList;
            set
            {
                SetProperty(ref _FAQList, value);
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
     

        public FAQViewModel()
        {
            // Starts with an empty collection so bindings have a non-null list while the request
            // is pending.
            FAQList = new ObservableCollection<FAQData>();
            FAQLoadData();

        }

        public async void FAQLoadData()
        {

            IsLoading = true;
            ServicessClient servicess = new ServicessClient();
            var list = await servicess.GetAsync<FAQS>(AppContent.Get_TypeService + "connectedBy=" + 76);
            // A null result keeps the current list, and only the loading flag is reset.
            if (list != null)
            {
                // Swaps in a new collection rather than adding items, so bindings pick up the list
                // through the property setter.
                FAQList = new ObservableCollection<FAQData>(list.data);

            }
            IsLoading = false;
        }



    }
}
