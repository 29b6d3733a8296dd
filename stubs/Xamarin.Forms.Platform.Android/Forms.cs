// Stand-in for the Android host: Xamarin.Forms' Android platform (Forms.Init, the activity's
// LoadApplication and back press) and the phone under it. Nothing is drawn: the pages live as
// Xamarin.Forms objects, animations run their frames without waiting, links opened are printed and
// recorded, and alerts are printed and answered from a queue that the caller fills, a user's taps;
// an alert with no answer queued stays open, as on a phone.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        static readonly object Subscriber = new object();
        static bool _initialized;

        /// <summary>
        /// The user's answers to the next alerts, OK/accept as true.
        /// </summary>
        public static ConcurrentQueue<bool> Answers { get; } = new ConcurrentQueue<bool>();
        public static List<AlertArguments> OpenAlerts { get; } = new List<AlertArguments>();
        public static List<Uri> OpenedUris { get; } = new List<Uri>();

        public static void Init()
        {
            // The phone's data and documents folders are there from the start.
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            if (_initialized)
                return;
            _initialized = true;
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, Deserializer>();
            MessagingCenter.Subscribe<Page, AlertArguments>(Subscriber, Page.AlertSignalName, (page, alert) =>
            {
                Console.WriteLine($"[Alert] {alert.Title}: {alert.Message} [{alert.Accept}] [{alert.Cancel}]");
                if (Answers.TryDequeue(out bool answer))
                {
                    Console.WriteLine("[Alert] " + (answer ? alert.Accept : alert.Cancel));
                    alert.SetResult(answer);
                }
                else
                    OpenAlerts.Add(alert);
            });
        }

        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public string RuntimePlatform => Device.Android;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public void BeginInvokeOnMainThread(Action action) => action();
            public Ticker CreateTicker() => new FrameTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => GetMD5Hash(input);
            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
                size == NamedSize.Micro ? 10 : size == NamedSize.Medium ? 17 : size == NamedSize.Large ? 22 : 14;
            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new System.Net.Http.HttpClient().GetStreamAsync(uri, cancellationToken);
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            // Nothing is drawn, so no view has a native size.
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
            public void QuitApplication() => Environment.Exit(0);

            public void OpenUriAction(Uri uri)
            {
                OpenedUris.Add(uri);
                Console.WriteLine("[OpenUri] " + uri);
            }

            public async void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                do await Task.Delay(interval);
                while (callback());
            }
        }

        /// <summary>
        /// Sends an animation's 16 ms frames one after the other as soon as each is computed.
        /// </summary>
        class FrameTicker : Ticker
        {
            bool _enabled;
            protected override void EnableTimer()
            {
                _enabled = true;
                while (_enabled)
                    SendSignals(16);
            }
            protected override void DisableTimer() => _enabled = false;
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>
        /// Keeps Application.Properties in a file of the app's data folder.
        /// </summary>
        class Deserializer : IDeserializer
        {
            static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(Dictionary<string, object>));
            static string Path => System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PropertyStore.forms");

            public Task<IDictionary<string, object>> DeserializePropertiesAsync()
            {
                if (!File.Exists(Path))
                    return Task.FromResult<IDictionary<string, object>>(null);
                using (FileStream stream = File.OpenRead(Path))
                    return Task.FromResult((IDictionary<string, object>)Serializer.ReadObject(stream));
            }

            public Task SerializePropertiesAsync(IDictionary<string, object> properties)
            {
                using (FileStream stream = File.Create(Path))
                    Serializer.WriteObject(stream, new Dictionary<string, object>(properties));
                return Task.CompletedTask;
            }
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity
    {
        /// <summary>
        /// Sends the app its start, as Android does once the activity is created.
        /// </summary>
        public void LoadApplication(Application application)
        {
            // The platform renders each page that the app shows, which lets the page show alerts.
            // Xamarin.Forms reports every element of an added subtree, so one at a time is enough.
            application.DescendantAdded += (sender, e) => Render(e.Element, false);
            // A new MainPage is not reported as a descendant, so it is rendered whole.
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Render(application.MainPage, true);
            };
            Render(application.MainPage, true);
            application.SendStart();
        }

        static void Render(Element element, bool subtree)
        {
            if (element is Page page)
                page.IsPlatformEnabled = true;
            if (subtree)
                foreach (Element child in ((IElementController)element).LogicalChildren)
                    Render(child, true);
        }

        /// <summary>
        /// The hardware back button.
        /// </summary>
        public void OnBackPressed() => Application.Current.MainPage.SendBackButtonPressed();
    }
}
