/*
 * Code-behind for a contact page whose button handlers pass fixed recipients or phone numbers to
 * helpers that open the device's email composer or phone dialer through Xamarin.Essentials.
 */
using Plugin.Multilingual;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace ObleRix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUsPage : ContentPage
    {
        public ContactUsPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds a one-entry recipient list and starts SendEmail without awaiting it, so the
        /// handler returns before the composer opens.
        /// </summary>
        private void SendEmailPageHandler(object sender, EventArgs e)
        {
            List<string> recipients = new List<string>();
            recipients.Add("support.example");
            SendEmail(recipients);
        }
        private void CallPhanePageHandler(object sender, EventArgs e)
        {
            PlacePhoneCall("+15555550101");
        }
        private void CallEPhanePageHandler(object sender, EventArgs e)
        {
            PlacePhoneCall("+15555550102");
        }
        /// <summary>
        /// Hands the number to the platform dialer; any exception is caught and dropped, so a
        /// failed call shows nothing to the user.
        /// </summary>
        public void PlacePhoneCall(string number)
        {
            try
            {

                PhoneDialer.Open(number);
            }
            catch (Exception)
            {

            }
        }
        public async Task SendEmail(List<string> recipients)
        {

            try
            {
                // Only To is set, leaving subject and body empty for the user to fill in the
                // composer.
                var message = new EmailMessage
                {
                    To = recipients,
                };

                await Email.ComposeAsync(message);
            }
            catch (Exception)
            {

            }
        }

    }
}
