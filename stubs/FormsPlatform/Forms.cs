// Stand-in for the phone's Xamarin.Forms platform: no Android or iOS renderer runs here. It gives
// Xamarin.Forms the platform services it asks for (an Android phone, a main thread, timers, named
// sizes), marks each page the app shows as rendered, and answers the app's dialogs: an alert is
// written to standard output and dismissed, an action sheet takes the next queued choice, else Cancel.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FormsPlatform
{
    public static class Forms
    {
        static readonly object subscriber = new object();
        static readonly Queue<string> choices = new Queue<string>();

        /// <summary>Starts the platform on a device whose language is the given tag ("ar", "en").</summary>
        public static void Init(string language)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(language);
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlowDirection(CultureInfo.DefaultThreadCurrentUICulture.TextInfo.IsRightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            choices.Clear();

            MessagingCenter.Unsubscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, (page, alert) =>
            {
                Console.WriteLine("alert: " + alert.Title + ": " + alert.Message);
                alert.SetResult(false);
            });
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName);
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName, (page, sheet) =>
                sheet.SetResult(choices.Count > 0 ? choices.Dequeue() : sheet.Cancel));
        }

        /// <summary>Shows the application: every page it holds now or later counts as rendered.</summary>
        public static void LoadApplication(Application application)
        {
            application.DescendantAdded += (sender, e) => Enable(e.Element);
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Enable(application.MainPage);
            };
            Enable(application.MainPage);
        }

        /// <summary>The choice the user makes in the next action sheet.</summary>
        public static void QueueChoice(string choice) => choices.Enqueue(choice);

        /// <summary>
        /// Runs the body on a main thread of its own, as a phone's UI thread: every await in the
        /// app comes back to it. Returns when the body's task is done.
        /// </summary>
        public static void Run(Func<Task> body)
        {
            var loop = new MainLoop();
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(loop);
            try
            {
                var task = body();
                task.ContinueWith(t => loop.Queue.CompleteAdding(), TaskScheduler.Default);
                foreach (var work in loop.Queue.GetConsumingEnumerable())
                    work();
                task.GetAwaiter().GetResult();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        static void Enable(Element element)
        {
            if (element is Page page)
                page.IsPlatformEnabled = true;
            if (element != null)
                foreach (var child in ((IElementController)element).LogicalChildren)
                    Enable(child);
        }

        class MainLoop : SynchronizationContext
        {
            public readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                try
                {
                    Queue.Add(() => d(state));
                }
                catch (InvalidOperationException)
                {
                    // The body is done: what comes later runs on the thread pool.
                    ThreadPool.QueueUserWorkItem(_ => d(state));
                }
            }
        }

        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;

            public string RuntimePlatform => Device.Android;

            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action)
            {
                if (SynchronizationContext.Current is SynchronizationContext main)
                    main.Post(_ => action(), null);
                else
                    action();
            }

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                var main = SynchronizationContext.Current;
                Timer timer = null;
                timer = new Timer(_ =>
                {
                    void Tick()
                    {
                        if (!callback())
                            timer.Dispose();
                    }
                    if (main != null)
                        main.Post(s => Tick(), null);
                    else
                        Tick();
                }, null, interval, interval);
            }

            public Ticker CreateTicker() => throw new NotSupportedException();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small:
                    case NamedSize.Caption: return 12;
                    case NamedSize.Medium:
                    case NamedSize.Body: return 16;
                    case NamedSize.Subtitle: return 18;
                    case NamedSize.Large: return 22;
                    case NamedSize.Title: return 24;
                    case NamedSize.Header: return 14;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);

            public string GetHash(string input) => throw new NotSupportedException();

            public string GetMD5Hash(string input) => throw new NotSupportedException();

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

            public void OpenUriAction(Uri uri) => throw new NotSupportedException();

            public void QuitApplication()
            {
            }
        }

        class PhoneInfo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);

            public override Size ScaledScreenSize => new Size(360, 640);

            public override double ScalingFactor => 3;
        }

        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}
