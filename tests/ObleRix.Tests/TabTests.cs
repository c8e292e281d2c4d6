/*
 * Covers the tabs shown after sign-in, each a NavigationPage inside MainTabbedPage. SignedInTab
 * starts the app, registers and signs in a fresh user through AccountTests, and returns the page
 * of one tab. Form pickers fill from the server, so Picked waits for a form name before selecting
 * it. The tests then drive Show and Publish and check the entries stored in Server.Data, or the
 * share line Printed returns.
 */
using System.Linq;
using System.Threading.Tasks;
using ObleRix.Helpers;
using ObleRix.Pages.TapPages;
using ObleRix.ViewModel;
using Xamarin.Forms;
using Xunit;
using static ObleRix.Tests.Phone;

namespace ObleRix.Tests
{
    public class TabTests
    {
        /// <summary>A new member registers and signs in; returns the tab's page.</summary>
        static async Task<T> SignedInTab<T>(string user, int tab) where T : Page
        {
            // Start comes first so Register begins on the home page of a fresh app.
            Start("en");
            await AccountTests.Register(user);
            await AccountTests.SignIn(user, "secret");
            // The tests use tab 0 for obituaries, 1 for shared events and 3 for laments.
            return (T)((NavigationPage)((MainTabbedPage)Current).Children[tab]).CurrentPage;
        }

        static Button Button(Page page, string text) => Tree(page).OfType<Button>().Single(b => b.Text == text);

        static async Task Picked(Picker picker, string form)
        {
            await Until(() => picker.Items.Contains(form));
            picker.SelectedIndex = picker.Items.IndexOf(form);
        }

        [Fact]
        public void An_obituary_is_picked_filled_previewed_and_published() => Run(async () =>
        {
            var page = await SignedInTab<ObituaryPage>("nour", 0);
            // Collects the FormPicker of every tab so all their pickers can be awaited and checked
            // together.
            var tabs = ((MainTabbedPage)Current).Children.Select(t => Named<Picker>(((NavigationPage)t).CurrentPage, "FormPicker")).ToList();
            // Tabs 1 and 2 load their forms independently, so both are awaited before their titles
            // are compared.
            await Until(() => tabs[1].Items.Contains("Family gathering") && tabs[2].Items.Contains("Thanks for condolences"));
            Assert.Equal(new[] { "Select an obituary form", "Select a shared event form", "Select a thanks form" }, tabs.Take(3).Select(p => p.Title));

            await Picked(tabs[0], "Obituary notice");
            // Picking a form shows its image, read here from the file name of the image source.
            Assert.Equal("obituary.png", ((FileImageSource)Tree(page).OfType<Image>().Single().Source).File);
            var fields = Named<StackLayout>(page, "FieldsLayout");
            // The field entries are built only after the form's layout arrives; this notice has
            // three of them.
            await Until(() => fields.Children.Count == 3);
            var entries = fields.Children.Cast<Entry>().ToList();
            Assert.Equal("Name of the deceased", entries[0].Placeholder);
            entries[0].Text = "Ali Hassan";
            entries[1].Text = "12 December";
            entries[2].Text = "the family diwan";

            Button(page, "Show").SendClicked();
            var preview = Tree(page).OfType<Label>().Single();
            await Until(() => preview.IsVisible && Button(page, "Publish").IsVisible);
            // The preview fills the three entries into the notice text in field order.
            Assert.Equal("With great sorrow we announce the death of Ali Hassan on 12 December. Condolences are received at the family diwan.", preview.Text);

            Button(page, "Publish").SendClicked();
            // Publishing stores one entry per field, so three rows by this user mean the publish
            // finished; ordering by FormLayoutId restores field order.
            await Until(() => Server.Data.Entries.Count(e => e.CreatedBy == InfoData.userData.Id) == 3);
            Assert.Equal(new[] { "Ali Hassan", "12 December", "the family diwan" },
                Server.Data.Entries.Where(e => e.CreatedBy == InfoData.userData.Id).OrderBy(e => e.FormLayoutId).Select(e => e.ControlDate));
        });

        [Fact]
        public void Show_without_a_form_gets_the_alert() => Run(async () =>
        {
            var page = await SignedInTab<SharEventsPage>("adel", 1);

            // No form was picked on the shared events tab, so Show alerts and Publish stays
            // hidden.
            Assert.Equal("alert: : No temblet to show", await Printed(() => Button(page, "Show").SendClicked()));
            Assert.False(Button(page, "Publish").IsVisible);
        });

        [Fact]
        public void Each_lament_is_stored_once_and_shared_and_a_blank_one_gets_the_prompt() => Run(async () =>
        {
            var page = await SignedInTab<LamentPage>("salma", 3);
            // Publish needs the lament form data, so the test waits until the view model has
            // loaded it.
            await Until(() => ((ObituaryViewModel)page.BindingContext).FormDataListForLament != null);
            var editor = Named<Editor>(page, "LamentEditor");

            editor.Text = "Rest in peace";
            Assert.Equal("share: Share Text: Rest in peace", await Printed(() => Button(page, "Publish").SendClicked()));
            editor.Text = "We miss you";
            Assert.Equal("share: Share Text: We miss you", await Printed(() => Button(page, "Publish").SendClicked()));
            // Each publish stores one entry; the extra delay lets any duplicate arrive before the
            // exact comparison.
            await Until(() => Server.Data.Entries.Count(e => e.CreatedBy == InfoData.userData.Id) >= 2);
            await Task.Delay(200);
            Assert.Equal(new[] { "Rest in peace", "We miss you" },
                Server.Data.Entries.Where(e => e.CreatedBy == InfoData.userData.Id && e.FormId == 82).Select(e => e.ControlDate).OrderBy(t => t));

            // Text of only spaces counts as blank and gets the prompt rather than being shared.
            editor.Text = "   ";
            Assert.Equal("alert: : Plese enter the Lament To Share", await Printed(() => Button(page, "Publish").SendClicked()));

            // Tabs opened without network have no fields of the lament form: the text is still shared.
            Relaunch("en");
            // Network is cut after the relaunch but before the tabs open, so the lament form's
            // fields never load.
            Xamarin.Essentials.Connectivity.NetworkAccess = Xamarin.Essentials.NetworkAccess.None;
            Tap(Current, "Have an account");
            page = (LamentPage)((NavigationPage)((MainTabbedPage)Current).Children[3]).CurrentPage;
            Named<Editor>(page, "LamentEditor").Text = "Farewell";
            Button(page, "Publish").SendClicked();
            await Until(() => Output.Contains("share: Share Text: Farewell"));
        });
    }
}
