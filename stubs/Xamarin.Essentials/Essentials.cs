// Stand-in for Xamarin.Essentials (the phone's device APIs). No phone is here: connectivity is a
// settable value, and the dialer, mail composer, map and share sheet each write one line to
// standard output with what the phone would do and the values it got.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Xamarin.Essentials also has Unknown, Local and ConstrainedInternet; this stub offers only
    /// None and Internet.
    /// </summary>
    public enum NetworkAccess
    {
        None,
        Internet
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access) => NetworkAccess = access;

        public NetworkAccess NetworkAccess { get; }
    }

    public static class Connectivity
    {
        static NetworkAccess networkAccess = NetworkAccess.Internet;

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        /// <summary>The device's network state; setting another value raises ConnectivityChanged.</summary>
        public static NetworkAccess NetworkAccess
        {
            get => networkAccess;
            // In Xamarin.Essentials this property is read-only and the platform raises the event;
            // here code sets it, and setting the current value raises nothing.
            set
            {
                if (networkAccess == value)
                    return;
                networkAccess = value;
                ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(value));
            }
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number) => Console.WriteLine("dialer: " + number);
    }

    public class EmailMessage
    {
        public List<string> To { get; set; }
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            Console.WriteLine("email: " + string.Join(", ", message.To));
            return Task.CompletedTask;
        }
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(Location location, MapLaunchOptions options)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "map: {0},{1} {2}", location.Latitude, location.Longitude, options.Name));
            return Task.CompletedTask;
        }
    }

    public class ShareTextRequest
    {
        public string Text { get; set; }

        public string Title { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine("share: " + request.Title + ": " + request.Text);
            return Task.CompletedTask;
        }
    }
}
