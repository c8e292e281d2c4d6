using ObleRix.Helpers;
using ObleRix.Models;
using ObleRix.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleRix.Pages.TapPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LamentPage : ContentPage
    {
        public ObservableCollection<FormDataModelForCreat> FormDataList { get; set; } = new ObservableCollection<FormDataModelForCreat>();
        public LamentPage()
        {
            InitializeComponent();
        }

        private async void SaveDataHandler(object sender, EventArgs e)
        {
            // Null, empty or whitespace-only text brings the prompt.
            if (!string.IsNullOrWhiteSpace(LamentEditor.Text))
            {
                // Each Publish starts from an empty list, so an earlier lament is not sent again.
                FormDataList = new ObservableCollection<FormDataModelForCreat>();
                // One entry is built per field of the condolence form, and every entry carries the
                // same message text. With no fields, or none loaded, nothing is added, but the text
                // is still shared.
                for (int index = 0; index < ObituaryVM.FormDataListForLament?.Count; index++)
                {
                    FormDataModelForCreat formData = new FormDataModelForCreat()
                    {
                        BranchId = ObituaryVM.FormDataListForLament[index].BranchId,
                        OfficeId = ObituaryVM.FormDataListForLament[index].OfficeId,
                        GroupId = ObituaryVM.FormDataListForLament[index].GroupId,
                        ControlDate = LamentEditor.Text,
                        ControlId = ObituaryVM.FormDataListForLament[index].ControlTypeId,
                        CreatedBy = InfoData.userData.Id,
                        CreationDate = DateTime.Now,
                        EditedBy = InfoData.userData.Id,
                        EditingDate = DateTime.Now,
                        FormId = ObituaryVM.FormDataListForLament[index].FormId,
                        FormLayoutId = ObituaryVM.FormDataListForLament[index].Id
                    };
                    FormDataList.Add(formData);
                }

                // The entries are handed over before the share sheet opens, so they do not depend
                // on whether the user completes or cancels the share.
                ObituaryVM.CreatLoadData(FormDataList);

                await ShareText(LamentEditor.Text);
            }
            else
                await DisplayAlert("", "Plese enter the Lament To Share", "OK");

        }

        /// <summary>
        /// The title only labels the share sheet; the shared content is the text alone.
        /// </summary>
        public async Task ShareText(string text)
        {
            var request = new ShareTextRequest
            {
                Text = text,
                Title = "Share Text"
            };

            await Share.RequestAsync(request);
        }
    }
}
