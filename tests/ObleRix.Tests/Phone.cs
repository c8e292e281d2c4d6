using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ObleRix;
using ObleRix.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObleRix.Tests
{
    /// <summary>
    /// Runs the app as a user does on the FormsPlatform stand-in, against ApiServer on a loopback port.
    /// </summary>
    static class Phone
    {
        public static readonly ApiServer.Server Server = ApiServer.Server.Start("http://127.0.0.1:0");
        static TextWriter output = TextWriter.Null;

        /// <summary>Each test runs on a main thread of its own, as on the phone.</summary>
        public static void Run(Func<Task> test) => FormsPlatform.Forms.Run(test);

        /// <summary>A fresh start of the app on a phone in that language, signed out.</summary>
        public static App Start(string language)
        {
            var writer = new StringWriter();
            output = writer;
            Console.SetOut(TextWriter.Synchronized(writer));
            Settings.ServerAddress = Server.Url;
            Settings.Language = string.Empty;
            Settings.LastUsedEmail = Settings.LastUsedPassword = string.Empty;
            Settings.LastUsedCheck = "False";
            InfoData.userData = null;
            Connectivity.NetworkAccess = NetworkAccess.Internet;
            return Relaunch(language);
        }

        /// <summary>The app opened again in the same process: what it keeps in memory stays.</summary>
        public static App Relaunch(string language)
        {
            FormsPlatform.Forms.Init(language);
            var app = new App();
            FormsPlatform.Forms.LoadApplication(app);
            return app;
        }

        /// <summary>What the stand-ins printed since the start: alerts, dialer, map, share.</summary>
        public static string Output => output.ToString();

        /// <summary>Does what the user does, then waits for the next line a stand-in prints, and returns it.</summary>
        public static async Task<string> Printed(Action action)
        {
            var before = Output.Length;
            action();
            await Until(() => Output.Length > before);
            return Output.Substring(before).Trim();
        }

        public static Page Current => ((NavigationPage)Application.Current.MainPage).CurrentPage;

        public static IEnumerable<Element> Tree(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Tree));

        public static IEnumerable<string> Captions(Element page) => Tree(page).OfType<Label>().Select(l => l.Text);

        /// <summary>Taps the tile or frame that shows the caption.</summary>
        public static void Tap(Page page, string caption)
        {
            var tile = Tree(page).OfType<View>().Last(v => v.GestureRecognizers.Count > 0 && Captions(v).Contains(caption));
            tile.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(tile);
        }

        public static T Named<T>(Element page, string name) where T : Element => page.FindByName<T>(name);

        /// <summary>Waits, with the main thread free, until the condition holds.</summary>
        public static async Task Until(Func<bool> condition)
        {
            for (var waited = 0; !condition(); waited += 20)
            {
                Assert.True(waited < 10000, "timed out");
                await Task.Delay(20);
            }
        }
    }
}
