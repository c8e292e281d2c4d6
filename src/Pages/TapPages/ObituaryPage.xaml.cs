using ObleRix.Helpers;
using ObleRix.Models;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleRix.Pages.TapPages
{
    /// <summary>
    /// Pick an obituary form, fill its fields, show the preview, publish it. SharEventsPage and
    /// ShakerPage are the same page over another list of forms.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ObituaryPage : ContentPage
    {
        public ObservableCollection<FormDataModelForCreat> FormDataList { get; set; } = new ObservableCollection<FormDataModelForCreat>();
        public ObituaryPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The picker shows the view model's list named formsList, under the text of titleKey.
        /// </summary>
        protected ObituaryPage(string formsList, string titleKey) : this()
        {
            FormPicker.SetBinding(Picker.ItemsSourceProperty, formsList);
            FormPicker.Title = (string)new TranslateExtension { Text = titleKey }.ProvideValue(null);
        }

        private async void FormSelectedHandler(object sender, EventArgs e)
        {
            if (FormPicker.SelectedItem is DataNaay form)
            {
                ObituaryVM.ImgeForm = form.Image;
                await ObituaryVM.FormDataLoadData(form.Id);
            }
        }

        private void ShowHandler(object sender, EventArgs e)
        {
            // One entry per field of the chosen form, carrying the text typed into it.
            FormDataList = new ObservableCollection<FormDataModelForCreat>();
            foreach (FormData field in ObituaryVM.FormDataList)
            {
                FormDataList.Add(new FormDataModelForCreat()
                {
                    BranchId = field.BranchId,
                    OfficeId = field.OfficeId,
                    GroupId = field.GroupId,
                    ControlDate = field.ControlDate,
                    ControlId = field.ControlTypeId,
                    CreatedBy = InfoData.userData.Id,
                    CreationDate = DateTime.Now,
                    EditedBy = InfoData.userData.Id,
                    EditingDate = DateTime.Now,
                    FormId = field.FormId,
                    FormLayoutId = field.Id
                });
            }
            ObituaryVM.PreViewInfoLoadData(FormDataList);
        }

        private void PublishHandler(object sender, EventArgs e)
        {
            ObituaryVM.CreatLoadData(FormDataList);
        }
    }
}
