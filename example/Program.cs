// The start: opens the app on a phone whose language is the first argument (ar or en), with the
// ApiServer replacement on the README's address, and prints the Home page's tile captions and the
// app's flow direction.
using System;
using System.Collections.Generic;
using System.Linq;
using ObleRix;
using Xamarin.Forms;

static IEnumerable<Element> Tree(Element element) =>
    new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Tree));

await using var server = ApiServer.Server.Start(ApiServer.Server.DefaultUrl);
ObleRix.Helpers.Settings.ServerAddress = server.Url;
// A phone on which no language was chosen on the Language tile yet: the app takes the device's.
ObleRix.Helpers.Settings.Language = string.Empty;

FormsPlatform.Forms.Init(args.Length > 0 ? args[0] : "ar");
var app = new App();
FormsPlatform.Forms.LoadApplication(app);

var home = ((NavigationPage)app.MainPage).CurrentPage;
foreach (var label in Tree(home).OfType<Label>())
    Console.WriteLine(label.Text);
Console.WriteLine("flow direction: " + Device.FlowDirection);
