/*
 * Collects the fields for a new subscriber account and hands a filled Subscriber to NewAccountVM.
 * The constructor fills the gender and religion pickers with Arabic or English labels, chosen by
 * the language setting. Each picker's selection handler copies the chosen item's value into a
 * public field. Choosing a country also clears the city and passes the country ID to
 * NewAccountVM.CitiesLoadData. The save handler checks those fields, the text entries and the
 * terms checkbox together before building the Subscriber.
 */
using ObleRix.Models;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleRix.Pages
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewAccountPage : ContentPage
    {
        /// <summary>
        /// Zero means no country or city has been chosen yet, and the save check rejects zero.
        /// </summary>
        public int CountrieID;
        public int CityID;
        public string SelectedGender;
        /// <summary>
        /// Nullable so that "not chosen yet" (null) stays distinct from a chosen false value, which
        /// the save check relies on.
        /// </summary>
        public bool? SelectedReligion;
        /// <summary>
        /// These lists become the pickers' ItemsSource at the end of the constructor, and each one
        /// holds two entries.
        /// </summary>
        ObservableCollection<GenderData> pickerGender = new ObservableCollection<GenderData>();
        ObservableCollection<ReligionData> pickerREligion = new ObservableCollection<ReligionData>();
        GenderData gender = new GenderData();
        ReligionData religion = new ReligionData();
        GenderData gender2 = new GenderData();
        ReligionData religion2 = new ReligionData();

        public NewAccountPage()
        {
            InitializeComponent();
            // Only the labels depend on the language. The codes stay the same (male "1", female
            // "-1", religion true or false), so the saved values do not change with the language.
            if (Helpers.Settings.Language == "ar")
            {
                gender.Name = "ذكر";
                gender.Gender = "1";
                pickerGender.Add(gender);

                gender2.Name = "أنثى";
                gender2.Gender = "-1";
                pickerGender.Add(gender2);

                religion.Name = "الاسلام";
                religion.Religion = true;
                pickerREligion.Add(religion);

                religion2.Name = "المسيحية";
                religion2.Religion = false;
                pickerREligion.Add(religion2);
            }
            else
            {
                gender.Name = "Male";
                gender.Gender = "1";
                pickerGender.Add(gender);

                gender2.Name = "Female";
                gender2.Gender = "-1";
                pickerGender.Add(gender2);

                religion.Name = "Islam";
                religion.Religion = true;
                pickerREligion.Add(religion);

                religion2.Name = "Christianity";
                religion2.Religion = false;
                pickerREligion.Add(religion2);
            }

            ReligionPicker.ItemsSource = pickerREligion;
            GenderPicker.ItemsSource = pickerGender;

        }

        void SElectedCountreHandler(object sender, System.EventArgs e)
        {
            // When the selection is cleared, SelectedItem is null, and the null check below then
            // leaves the stored ID untouched.
            var selected = sender as Picker;

            var country = selected.SelectedItem as CountriesData;

            if (country != null)
            {
                // The country ID is stored before the cities load. CityID is cleared, so a city
                // of the previous country is never sent.
                CountrieID = country.Id;
                CityID = 0;
                NewAccountVM.CitiesLoadData(country.Id);
            }
        }
        void SelctedGenderHandler(object sender, System.EventArgs e)
        {
            var selected = sender as Picker;

            // Stores the code, not the label: picking the second entry sets SelectedGender to
            // "-1".
            var genderData = selected.SelectedItem as GenderData;

            if (genderData != null)
            {
                SelectedGender = genderData.Gender;
            }
        }
        void CitySelectedHandler(object sender, System.EventArgs e)
        {
            var selected = sender as Picker;

            var City = selected.SelectedItem as CitieData;

            if(City != null)
            {
                // Each pick replaces this value, and a country change resets it to zero.
                CityID = City.Id;
            }
        }
        void ReligionHandler(object sender, System.EventArgs e)
        {
            var selected = sender as Picker;

            var ReligionData = selected.SelectedItem as ReligionData;

            if(ReligionData != null)
            {
                // Picking the second entry stores false, which still passes the save check because
                // only null counts as unselected.
                SelectedReligion = ReligionData.Religion;
            }
        }
        void SaveUserHandleer(object sender, System.EventArgs e)
        {

            // Every condition must hold. A single empty entry, zero ID, null religion, empty
            // gender or unchecked terms box shows the alert instead, and nothing is sent.
            if (!string.IsNullOrEmpty(UserNameEntry.Text) &&
                !string.IsNullOrEmpty(EmailEntry.Text) &&
                !string.IsNullOrEmpty(NameEntry.Text) &&
                !string.IsNullOrEmpty(MobileEntry.Text) &&
                !string.IsNullOrEmpty(Password.Text) &&
                CountrieID != 0 &&
                CityID != 0 &&
                SelectedReligion != null &&
                !string.IsNullOrEmpty(SelectedGender) &&
                AcceptTermsChech.IsChecked == true )
            {

                Subscriber subscriber = new Subscriber();
                // This is always true here, because the condition above requires the box to be
                // checked.
                subscriber.AcceptTerms = AcceptTermsChech.IsChecked;
                subscriber.CityId = CityID;
                subscriber.CountryId = CountrieID;
                subscriber.CreationDate = System.DateTime.Now;
                subscriber.Email = EmailEntry.Text;
                subscriber.FullName = NameEntry.Text;
                subscriber.Gender = SelectedGender;
                subscriber.MobileNo = MobileEntry.Text;
                subscriber.Password = Password.Text;
                // The cast cannot throw, since the condition above ensured SelectedReligion has a
                // value.
                subscriber.Religion = (bool)SelectedReligion;
                subscriber.Username = UserNameEntry.Text;

                // The result is not checked and the form is not cleared, so pressing save again
                // sends another subscriber.
                NewAccountVM.AddNewUserLoadData(subscriber);
            }
            else
            {
                DisplayAlert("", "Please fill all fields and Check the accept terms", "Ok");
            }


        }


    }
}
