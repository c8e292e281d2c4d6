/*
 * Checks the home page's tiles, its language and its layout direction. Start launches the app with
 * a device language, Captions reads the tile texts, and the language tile takes its answer from a
 * choice queued on FormsPlatform.Forms before the tap.
 */
using System.Linq;
using System.Threading.Tasks;
using ObleRix.Helpers;
using ObleRix.Pages;
using Xamarin.Forms;
using Xunit;
using static ObleRix.Tests.Phone;

namespace ObleRix.Tests
{
    public class HomeTests
    {
        [Theory]
        [InlineData("ar", "الموقع", FlowDirection.RightToLeft)]
        [InlineData("en", "Location", FlowDirection.LeftToRight)]
        public void Start_opens_home_in_the_device_language(string language, string location, FlowDirection direction) => Run(async () =>
        {
            Start(language);

            Assert.IsType<HomePage>(Current);
            // Home shows ten tiles whatever the language.
            Assert.Equal(10, Captions(Current).Count());
            Assert.Contains(location, Captions(Current));
            Assert.Equal(direction, Device.FlowDirection);
            Assert.Equal(language, Settings.Language);
            // The body has nothing to await, so it returns a finished task to satisfy the async
            // lambda that Run takes.
            await Task.CompletedTask;
        });

        [Fact]
        public void Language_tile_reloads_home_in_the_chosen_language_and_cancel_keeps_it() => Run(async () =>
        {
            Start("en");

            // The choice is queued before the tap because the tap opens the chooser, which
            // consumes the queued answer.
            FormsPlatform.Forms.QueueChoice("Arabic");
            Tap(Current, "Language");
            Assert.Contains("اللغة", Captions(Current));
            Assert.Equal(FlowDirection.RightToLeft, Device.FlowDirection);

            var home = Current;
            // No choice is queued this time, which acts as a cancel: the same home instance stays
            // Current and the language stays Arabic.
            Tap(home, "اللغة");
            Assert.Same(home, Current);
            Assert.Equal("ar", Settings.Language);

            // While the app is in Arabic the English option is listed under its Arabic name.
            FormsPlatform.Forms.QueueChoice("الانجليزية");
            Tap(home, "اللغة");
            Assert.Contains("Language", Captions(Current));
            Assert.Equal(FlowDirection.LeftToRight, Device.FlowDirection);

            // The choice outlives a restart, even on a phone set to the other language.
            Relaunch("ar");
            Assert.Contains("Language", Captions(Current));
            Assert.Equal(FlowDirection.LeftToRight, Device.FlowDirection);
            await Task.CompletedTask;
        });

        [Fact]
        public void About_us_adeia_and_sunan_tiles_open_their_pages() => Run(async () =>
        {
            Start("en");
            var home = Current;

            // Each tap goes to the saved home reference, so every tile is still tapped on home
            // after a page has been pushed over it.
            Tap(home, "About us");
            Assert.IsType<AboutUsPage>(Current);
            Tap(home, "Death notice");
            Assert.IsType<AdeiaPage>(Current);
            Tap(home, "Sunan");
            Assert.IsType<SunanPage>(Current);
            await Task.CompletedTask;
        });
    }
}
