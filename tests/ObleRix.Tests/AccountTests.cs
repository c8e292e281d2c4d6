/*
 * Drives the account flows end to end through the app's pages against a fake server whose stored
 * rows the assertions read back from Server.Data. FillNewAccount opens the new-account form and
 * fills every field, Register submits it, returns the alert text and pops back, and SignIn fills
 * the login page and waits for an outcome. Pickers are filled from the server after the page
 * opens, so Pick waits with Until before it selects anything. Register and SignIn are internal so
 * TabTests can reuse them, and both start by tapping a tile on the Current page, so they must be
 * called while home is showing.
 */
using System.Linq;
using System.Threading.Tasks;
using ObleRix.Helpers;
using ObleRix.Models;
using ObleRix.Pages;
using ObleRix.Pages.TapPages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using static ObleRix.Tests.Phone;

namespace ObleRix.Tests
{
    public class AccountTests
    {
        /// <summary>Opens New account from Home and fills every field; the country is picked by name.</summary>
        static async Task<NewAccountPage> FillNewAccount(string username, string country = "Jordan")
        {
            Tap(Current, "New account");
            var page = (NewAccountPage)Current;
            Named<Entry>(page, "UserNameEntry").Text = username;
            Named<Entry>(page, "EmailEntry").Text = username + "@mail.example";
            Named<Entry>(page, "NameEntry").Text = "Full " + username;
            Named<Entry>(page, "MobileEntry").Text = "+15555550199";
            Named<Entry>(page, "Password").Text = "secret";
            // The country picker's name is spelled "ConuntryEntry" in the page, so the lookup must
            // use that spelling.
            await Pick(Named<Picker>(page, "ConuntryEntry"), country);
            // A null name takes the first city once the cities of the chosen country have arrived;
            // with Jordan that is stored as CityId 10, as the first test asserts.
            await Pick(Named<Picker>(page, "CityEntry"), null);
            // These indexes come back from the server as Gender "-1" and Religion true, per the
            // first test's tuple.
            Named<Picker>(page, "GenderPicker").SelectedIndex = 1;
            Named<Picker>(page, "ReligionPicker").SelectedIndex = 0;
            return page;
        }

        /// <summary>Picks the item of that name, or the first, once the server has filled the picker.</summary>
        static async Task Pick(Picker picker, string name)
        {
            // With a name, waiting for the items alone is not enough: IndexOf would return -1 and
            // leave nothing selected if that name had not loaded yet.
            await Until(() => picker.Items.Count > 0 && (name == null || picker.Items.Contains(name)));
            picker.SelectedIndex = name == null ? 0 : picker.Items.IndexOf(name);
        }

        internal static async Task SignIn(string email, string password, bool remember = false)
        {
            Tap(Current, "Have an account");
            var login = (LoginPage)Current;
            Named<CheckBox>(login, "checkbox").IsChecked = remember;
            Named<Entry>(login, "EmailEntry").Text = email;
            Named<Entry>(login, "PasswordEntry").Text = password;
            // The output length is taken before the click, so any new printed line (a failure
            // alert) ends the wait just as a successful sign-in that sets userData does.
            var before = Output.Length;
            Named<Button>(login, "Loginbtt").SendClicked();
            await Until(() => InfoData.userData != null || Output.Length > before);
        }

        internal static async Task<string> Register(string username)
        {
            var page = await FillNewAccount(username);
            // The form has exactly one Button, so Single finds the submit button; Printed yields
            // the alert line that the click produces.
            var alert = await Printed(() => Tree(page).OfType<Button>().Single().SendClicked());
            // Popping the form returns Current to home, so another Register or SignIn can tap its
            // tile next.
            await page.Navigation.PopAsync();
            return alert;
        }

        [Fact]
        public void Register_then_sign_in_opens_the_tabs_and_the_login_tile_then_opens_them_too() => Run(async () =>
        {
            Start("en");
            // Alerts print as "alert: title: message"; this one has an empty title.
            Assert.Equal("alert: : you have registered successfully", await Register("rania"));
            var stored = Server.Data.Subscribers.Single(s => s.Username == "rania");
            Assert.Equal((1, 10, "-1", true), (stored.CountryId, stored.CityId, stored.Gender, stored.Religion));

            await SignIn("rania@mail.example", "secret");
            Assert.Equal(stored.Id, InfoData.userData.Id);
            Assert.IsType<MainTabbedPage>(Current);

            // userData is left set across the relaunch, so the login tile goes straight to the
            // tabs instead of the login page.
            Relaunch("en");
            Tap(Current, "Have an account");
            Assert.IsType<MainTabbedPage>(Current);
        });

        [Fact]
        public void A_wrong_password_gets_the_alert() => Run(async () =>
        {
            Start("en");
            await Register("omar");

            // Using the username in place of the email and a wrong password both count as a failed
            // login here.
            await SignIn("omar", "wrong");

            Assert.Contains("alert: : your email or password not corect", Output);
            Assert.Null(InfoData.userData);
            Assert.IsType<LoginPage>(Current);
        });

        [Fact]
        public void New_account_refuses_a_missing_field_and_a_taken_name() => Run(async () =>
        {
            Start("en");
            var page = await FillNewAccount("sami");
            // Blanking one field after a full fill is enough to make the submit refuse.
            Named<Entry>(page, "MobileEntry").Text = "";
            Assert.Equal("alert: : Please fill all fields and Check the accept terms",
                await Printed(() => Tree(page).OfType<Button>().Single().SendClicked()));

            await page.Navigation.PopAsync();
            await Register("sami");
            // The second attempt with the same name is refused, and the next line confirms only
            // one row was stored.
            Assert.Equal("alert: : This username or email is already registered", await Register("sami"));
            Assert.Single(Server.Data.Subscribers, s => s.Username == "sami");

            page = await FillNewAccount("tariq");
            // Network is cut after the pickers loaded, so only the submit itself meets the missing
            // connection.
            Connectivity.NetworkAccess = NetworkAccess.None;
            Assert.Equal("alert: : check your connection", await Printed(() => Tree(page).OfType<Button>().Single().SendClicked()));
            // The delay gives any navigation time to happen; the form must still be Current
            // afterwards.
            await Task.Delay(200);
            Assert.Same(page, Current);
        });

        [Fact]
        public void Choosing_another_country_drops_the_city_of_the_first() => Run(async () =>
        {
            Start("en");
            var page = await FillNewAccount("lina");

            // Switching country reloads the cities; waiting for Ramallah makes sure the Palestine
            // list replaced the Jordan one, so the city picked earlier no longer counts and the
            // form is incomplete.
            await Pick(Named<Picker>(page, "ConuntryEntry"), "Palestine");
            await Until(() => Named<Picker>(page, "CityEntry").Items.Contains("Ramallah"));

            Assert.Equal("alert: : Please fill all fields and Check the accept terms",
                await Printed(() => Tree(page).OfType<Button>().Single().SendClicked()));
            Assert.DoesNotContain(Server.Data.Subscribers, s => s.Username == "lina");
        });

        [Fact]
        public void Remember_me_signs_in_by_itself_next_time_and_unchecked_forgets_the_pair() => Run(async () =>
        {
            Start("en");
            await Register("huda");
            await SignIn("huda", "secret", remember: true);
            Assert.NotNull(InfoData.userData);

            // Clearing userData makes the relaunch behave like a cold start, so only the
            // remembered email and password can sign in.
            InfoData.userData = null;
            Relaunch("en");
            Tap(Current, "Have an account");
            await Until(() => InfoData.userData != null);
            Assert.IsType<MainTabbedPage>(Current);

            Start("en");
            await SignIn("huda", "secret", remember: false);
            InfoData.userData = null;
            Relaunch("en");
            Tap(Current, "Have an account");
            // A fixed delay is used because the test expects nothing to happen, and Until cannot
            // wait for something that never comes.
            await Task.Delay(300);
            Assert.Null(InfoData.userData);
            // Signing in without remember clears the stored email to an empty string.
            Assert.Equal("", Settings.LastUsedEmail);
            Assert.IsType<LoginPage>(Current);
        });
    }
}
