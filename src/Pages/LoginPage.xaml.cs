/*
 * Code-behind for the login page: Enter moves focus from email to password to the login button,
 * and a checkbox is kept in step with a remember-me flag stored as text in Settings. While that
 * flag is off, the saved email and password are blanked.
 */
using ObleRix.Helpers;
using ObleRix.ViewModel;
using Xamarin.Forms;

namespace ObleRix.Pages
{
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();

            EmailEntry.Completed += (s, e) => PasswordEntry.Focus();

            PasswordEntry.Completed += (s, e) => Loginbtt.Focus();

            // bool.Parse throws unless the stored text reads True or False, as bool.ToString
            // writes it.
            checkbox.IsChecked = bool.Parse(Settings.LastUsedCheck);

            if (!checkbox.IsChecked)
            {
                Loginvm.Email = string.Empty;
                Loginvm.Password = string.Empty;
                Settings.LastUsedEmail = string.Empty;
                Settings.LastUsedPassword = string.Empty;
            }
        }

        private void ForgetPassword(object sender, System.EventArgs e)
        {
        }

        private void RememberMeCheckBox(object sender, CheckedChangedEventArgs e)
        {
            // The view model gets the new value of the box.
            Loginvm.CheckRemember = e.Value;

            Settings.LastUsedCheck = e.Value.ToString();

            // bool.ToString gives "False" for an unchecked box, so this matches exactly then.
            if (Settings.LastUsedCheck == "False")
            {
                Settings.LastUsedEmail = string.Empty;
                Settings.LastUsedPassword = string.Empty;
            }
        }
    }
}
