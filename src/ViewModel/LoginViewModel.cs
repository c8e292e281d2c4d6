/*
 * Drives a login form. The fields copy every change into Settings, and the constructor reads them
 * back to refill the form and logs in at once when remember-me was saved as true. OnCommandSubmit
 * disables the form and posts the credentials. On success it stores the returned user and swaps
 * the app's root page; otherwise it re-enables the form and shows an alert.
 */
using ObleRix.Helpers;
using ObleRix.Models;
using ObleRix.Pages;
using ObleRix.Pages.TapPages;
using ObleRix.Services;
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ObleRix.ViewModel
{
    class LoginViewModel : BaseViewModel
    {
        private bool _CheckRemember;
        public bool CheckRemember { get => _CheckRemember; set { SetProperty(ref _CheckRemember, value); Settings.LastUsedCheck = value.ToString(); } }
        private string _Email;
        public string Email { get => _Email; set { SetProperty(ref _Email, value); Settings.LastUsedEmail = value; } }
        private string _Password;
        /// <summary>
        /// CanLogin is updated before ChangeCanExecute so the command re-reads the fresh value.
        /// This setter needs LoginCommand to exist already.
        /// </summary>
        public string Password { get => _Password; set { CanLogin = !string.IsNullOrEmpty(value); SetProperty(ref _Password, value); Settings.LastUsedPassword = value; ((Command)LoginCommand).ChangeCanExecute(); } }
        private bool _IsEnable = true;
        public bool IsEnable { get => _IsEnable; set { SetProperty(ref _IsEnable, value); } }
        private bool _IsLoading;
        public bool IsLoading { get => _IsLoading; set { SetProperty(ref _IsLoading, value); } }
        public bool CanLogin;
        public ICommand LoginCommand { protected set; get; }

        public LoginViewModel()
        {
            // The command is created before Email and Password are assigned below, because the
            // Password setter casts LoginCommand and calls it.
            LoginCommand = new Command(msg => OnCommandSubmit(msg), msg => CanLogin);

            Email = Settings.LastUsedEmail;
            Password = Settings.LastUsedPassword;
            // CheckRemember writes LastUsedCheck as bool.ToString(), giving True or False, which
            // bool.Parse reads back. The empty-string checks stop an automatic login when no
            // credentials were saved.
            if (Email != string.Empty && Password != string.Empty && bool.Parse(Settings.LastUsedCheck))
            {
                OnCommandSubmit(Email + Password);
            }


        }

        async void OnCommandSubmit(object obj)
        {
            IsEnable = false;
            if (_Email.Equals(Email) && _Password.Equals(Password))
            {

                IsLoading = true;
                ServicessClient servicess = new ServicessClient();
                var user = await servicess.PostAsync<UserModel>(AppContent.Post_Login, new UserModel { Username = Email, Password = Password });
                IsLoading = false;
                // An Id of 0 counts as a failed login even when a user object comes back.
                if (user != null && user.Id != 0)
                {
                    InfoData.userData = user;

                    // Assigning MainPage makes the tabbed page the new root, so the login page is
                    // not on the navigation stack behind it.
                    Application.Current.MainPage = new NavigationPage(new MainTabbedPage()) { BarBackgroundColor = Color.FromHex("#652D90"), BarTextColor = Color.White };

                    IsEnable = true;
                }
                else
                {
                    IsEnable = true;
                    await Application.Current.MainPage.DisplayAlert("", "your email or password not corect", "Ok");
                }


            }


        }



    }
}
