/*
 * Exercises the search-type pages (location, nearby services, FAQ and contact) against the fake
 * server's data. Choose mimics a user using an autocomplete: it waits for the server-filled list,
 * types the first two letters so the suggestions show, then selects the item. The tests then read
 * results from the pages' CollectionViews, or compare the line Printed returns when a result opens
 * the map, dialer or mail composer. Rows added to Server.Data before Start appear in the results.
 */
using System.Linq;
using System.Threading.Tasks;
using ObleRix.Models;
using ObleRix.Models.FAQModel;
using ObleRix.Pages;
using Connectivity = Xamarin.Essentials.Connectivity;
using NetworkAccess = Xamarin.Essentials.NetworkAccess;
using Xamarin.Forms;
using Xunit;
using static ObleRix.Tests.Phone;

namespace ObleRix.Tests
{
    public class SearchTests
    {
        /// <summary>Once the list holds it, types the start of the name and picks it from the suggestions.</summary>
        static async Task Choose(Page page, string entry, string list, string name)
        {
            var suggestions = Named<ListView>(page, list);
            // The suggestion list is filled asynchronously, so selecting before the item arrives
            // would find nothing.
            await Until(() => suggestions.ItemsSource.Cast<object>().Any(i => Name(i) == name));
            // Only a prefix is typed, e.g. "Amman" gives "Am", and the next line checks that
            // typing made the suggestions visible.
            Named<Entry>(page, entry).Text = name.Substring(0, 2);
            Assert.True(suggestions.IsVisible);
            suggestions.SelectedItem = suggestions.ItemsSource.Cast<object>().First(i => Name(i) == name);
        }

        /// <summary>
        /// Reflection lets one helper read Name from the different item types the lists hold; a
        /// type without a Name property would make GetProperty return null and this throw.
        /// </summary>
        static string Name(object item) => (string)item.GetType().GetProperty("Name").GetValue(item);

        [Fact]
        public void Location_search_in_arabic_lists_the_mosques_of_the_city_and_opens_the_map() => Run(async () =>
        {
            // The seeded place matches the chosen type, country and city, so it appears after the
            // two server mosques, and it has no coordinates.
            Server.Data.Places.Add(new ApiServer.Place { Id = 99, Name = "New Mosque", TypeId = 2, CountryId = 1, CityId = 10, Religion = true });
            Start("ar");
            Tap(Current, "الموقع");
            var page = (LocationPage)Current;

            await Choose(page, "TypeEntry", "TypeList", "مساجد");
            await Choose(page, "ConuntryEntry", "ConuntryList", "Jordan");
            await Choose(page, "CityEntry", "CitiesList", "Amman");
            Named<Button>(page, "SearchBtn").SendClicked();
            var results = Named<CollectionView>(page, "CollectionViewLoc");
            await Until(() => results.ItemsSource.Cast<Location>().Any());
            // The comparison is order-sensitive, so it also checks that the seeded place comes
            // last.
            Assert.Equal(new[] { "Abdoun Mosque", "King Abdullah Mosque", "New Mosque" }, results.ItemsSource.Cast<Location>().Select(l => l.Name));

            // A map line carries latitude,longitude followed by the place name.
            Assert.Equal("map: 31.9454,35.8836 Abdoun Mosque",
                await Printed(() => results.SelectedItem = results.ItemsSource.Cast<Location>().First()));
            // The last result is the seeded place without coordinates; after a short wait its name
            // must not have been printed, meaning no map was opened for it.
            results.SelectedItem = results.ItemsSource.Cast<Location>().Last();
            await Task.Delay(200);
            Assert.DoesNotContain("New Mosque", Output);
        });

        [Fact]
        public void Location_search_without_a_city_gets_the_alert() => Run(async () =>
        {
            Start("en");
            Tap(Current, "Location");
            var page = (LocationPage)Current;
            await Choose(page, "TypeEntry", "TypeList", "مقابر");
            await Choose(page, "ConuntryEntry", "ConuntryList", "Palestine");

            // This alert has "Sorry" as its title, and the message is compared exactly as the app
            // prints it.
            Assert.Equal("alert: Sorry: Plese Fall all field", await Printed(() => Named<Button>(page, "SearchBtn").SendClicked()));
        });

        [Fact]
        public void Services_nearby_search_opens_the_map_at_an_address_and_not_for_one_without_gps() => Run(async () =>
        {
            // A seeded address without coordinates, used to check that such a result never opens
            // the map.
            Server.Data.Addresses.Add(new ApiServer.NearbyAddress { Id = 9, TypeId = 503, Address1 = "No GPS yet" });
            Start("en");
            Tap(Current, "Our services");
            var page = (ServicesPage)Current;
            var nearby = Named<CollectionView>(page, "CollectionViewLocNearbe");

            await Choose(page, "TypeServiceEntry", "TypeServicesList", "Funeral home");
            Tree(page).OfType<Button>().Single(b => b.Text == "Search nearby").SendClicked();
            // The search is asynchronous, so the test waits for the exact result count before
            // selecting.
            await Until(() => nearby.ItemsSource.Cast<Address>().Count() == 2);
            Assert.Equal("map: 32.535,35.856 University Street, Irbid",
                await Printed(() => nearby.SelectedItem = nearby.ItemsSource.Cast<Address>().Last()));

            // The entry is cleared first so the prefix typed by Choose starts a fresh suggestion
            // search.
            Named<Entry>(page, "TypeServiceEntry").Text = "";
            await Choose(page, "TypeServiceEntry", "TypeServicesList", "Catering");
            Tree(page).OfType<Button>().Single(b => b.Text == "Search nearby").SendClicked();
            await Until(() => nearby.ItemsSource.Cast<Address>().Count() == 1);
            // After the single result is selected, the seeded address without coordinates must
            // never reach the output.
            nearby.SelectedItem = nearby.ItemsSource.Cast<Address>().Single();
            await Task.Delay(200);
            Assert.DoesNotContain("No GPS yet", Output);
        });

        [Fact]
        public void Faq_lists_the_questions_and_answers() => Run(async () =>
        {
            Start("en");
            Tap(Current, "FAQ");
            var list = Named<CollectionView>(Current, "CollectionViewLoc");

            await Until(() => list.ItemsSource.Cast<FAQData>().Any());

            // Only the last question and its answer are checked; Name holds the question and Val
            // the answer.
            Assert.Equal("Who sees a lament?", list.ItemsSource.Cast<FAQData>().Last().Name);
            Assert.Equal("Everyone you share it with.", list.ItemsSource.Cast<FAQData>().Last().Val);
        });

        [Fact]
        public void Contact_us_numbers_open_the_dialer_and_the_mail_link_the_composer() => Run(async () =>
        {
            Start("en");
            Tap(Current, "Contact us");
            var page = Current;

            // Tap finds the number by its caption, and Printed returns the dialer line it
            // triggers.
            Assert.Equal("dialer: +15555550102", await Printed(() => Tap(page, "+15555550102")));
            Assert.Equal("email: support.example", await Printed(() => Tap(page, "Send an email")));
        });

        [Fact]
        public void Without_network_a_server_call_asks_to_check_the_connection() => Run(async () =>
        {
            Start("en");
            Connectivity.NetworkAccess = NetworkAccess.None;

            Assert.Equal("alert: : check your connection", await Printed(() => Tap(Current, "FAQ")));
            // With no network the FAQ call is not made, so the list stays empty rather than null.
            Assert.Empty(Named<CollectionView>(Current, "CollectionViewLoc").ItemsSource.Cast<FAQData>());

            // The connectivity event outlives the page; the page's view model is still let go.
            var viewModel = new System.WeakReference(Current.BindingContext);
            await Current.Navigation.PopAsync();
            // Garbage collection is forced on every poll until the view model is gone, showing the
            // page's handler does not pin it after the pop.
            await Until(() => { System.GC.Collect(); System.GC.WaitForPendingFinalizers(); return !viewModel.IsAlive; });
        });
    }
}
