// Stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android and the maps
// init), which cannot run here. It does the platform's part for the real Xamarin.Forms core and
// draws nothing: Forms.Init puts in place the platform services (main thread, timers, assemblies
// for DependencyService) and the system resources; LoadApplication starts the app and shows its
// main page; a page that becomes current or is popped gets Appearing or Disappearing; an alert is
// printed and answered with StandInScreen.AlertAnswer.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        static bool initialized;

        public static void SetFlags(params string[] flags)
        {
            Device.SetFlags(flags);
        }

        public static void Init(Context activity, Bundle bundle)
        {
            Device.PlatformServices = new Platform.Android.StandInPlatformServices();
            // This stub always sets the Phone idiom, whereas Xamarin.Forms on Android picks the
            // idiom from the device, so a tablet gets Tablet there.
            Device.SetIdiom(TargetIdiom.Phone);
            if (initialized)
                return;
            initialized = true;
            DependencyService.Register<ISystemResourcesProvider, Platform.Android.StandInSystemResources>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Forms), Page.AlertSignalName, (page, arguments) => Platform.Android.StandInScreen.Answer(arguments));
        }
    }

    /// <summary>
    /// Names the platform renderer of an element type; RegisterAll in Init collects them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}

namespace Xamarin
{
    public static class FormsMaps
    {
        /// <summary>
        /// Empty in this stub. The real FormsMaps.Init sets up Google Maps for the map control.
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The stand-in device's screen: what alerts it showed, and what its user answers.
    /// </summary>
    public static class StandInScreen
    {
        static readonly List<string> alerts = new List<string>();

        /// <summary>
        /// Whether the user taps the accept button of an alert that offers one.
        /// </summary>
        public static bool AlertAnswer { get; set; } = true;

        /// <summary>
        /// Every alert shown, as "title: message", oldest first.
        /// </summary>
        public static string[] Alerts
        {
            get { lock (alerts) return alerts.ToArray(); }
        }

        internal static void Answer(AlertArguments arguments)
        {
            var answer = arguments.Accept != null && AlertAnswer;
            lock (alerts) alerts.Add(arguments.Title + ": " + arguments.Message);
            Console.WriteLine($"[screen] alert {arguments.Title}: {arguments.Message} -> {(answer ? arguments.Accept : arguments.Cancel)}");
            Looper.MainLooper.Post(() => arguments.SetResult(answer));
        }
    }

    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        protected void LoadApplication(Application application)
        {
            Application.Current = application;
            application.SendStart();
            var mainPage = application.MainPage;
            mainPage.IsPlatformEnabled = true;
            if (mainPage is NavigationPage navigation)
            {
                navigation.Pushed += (sender, e) =>
                {
                    navigation.Navigation.NavigationStack[navigation.Navigation.NavigationStack.Count - 2].SendDisappearing();
                    Show(e.Page);
                };
                navigation.Popped += (sender, e) =>
                {
                    e.Page.SendDisappearing();
                    Show(navigation.CurrentPage);
                };
                navigation.PoppedToRoot += (sender, e) =>
                {
                    foreach (var page in ((PoppedToRootEventArgs)e).PoppedPages)
                        page.SendDisappearing();
                    Show(navigation.CurrentPage);
                };
            }
            Show(mainPage);
        }

        static void Show(Page page)
        {
            Console.WriteLine("[screen] " + ((page as NavigationPage)?.CurrentPage ?? page).GetType().Name);
            page.SendAppearing();
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    /// <summary>
    /// Renders nothing, so it has no native control.
    /// </summary>
    public class EditorRenderer
    {
        public EditorRenderer(Context context)
        {
        }

        protected global::Android.Widget.EditText Control { get; }

        protected virtual void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
        }
    }

    public class StandInSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    public class StandInPlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();
        static readonly HashSet<Timer> timers = new HashSet<Timer>();

        public bool IsInvokeRequired => !Looper.MainLooper.IsCurrentThread;

        /// <summary>
        /// Fixed to Light in this stub; on Android it follows the device's night mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => Looper.MainLooper.Post(action);

        public Ticker CreateTicker() => new LooperTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                    return 12;
                case NamedSize.Medium:
                    return 16;
                case NamedSize.Large:
                    return 20;
                default:
                    return 14;
            }
        }

        /// <summary>
        /// Every name gives Color.Default in this stub, while on Android the named platform colours
        /// resolve to actual colours.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => new StandInStorage(IsolatedStorageFile.GetUserStoreForApplication());

        public void OpenUriAction(Uri uri) => Xamarin.Essentials.Launcher.OpenAsync(uri);

        /// <summary>
        /// Runs the callback on the main thread after each interval while it returns true.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Looper.MainLooper.Post(() =>
            {
                if (callback())
                {
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                    return;
                }
                lock (timers) timers.Remove(timer);
                timer.Dispose();
            }));
            lock (timers) timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => Looper.MainLooper.Quit();

        /// <summary>
        /// This stub always returns a zero size, so views that rely on native measuring are laid
        /// out at 0 by 0. On Android the native view is measured.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));

        /// <summary>
        /// The app's isolated storage, where Forms caches downloaded images.
        /// </summary>
        sealed class StandInStorage : IIsolatedStorageFile
        {
            readonly IsolatedStorageFile store;

            public StandInStorage(IsolatedStorageFile store) => this.store = store;

            public Task CreateDirectoryAsync(string path)
            {
                store.CreateDirectory(path);
                return Task.CompletedTask;
            }

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(store.DirectoryExists(path));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(store.FileExists(path));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(store.GetLastWriteTime(path));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(store.OpenFile(path, mode, access));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(store.OpenFile(path, mode, access, share));
        }

        sealed class LooperTicker : Ticker
        {
            Timer timer;

            protected override void EnableTimer() => timer = new Timer(_ => Looper.MainLooper.Post(() => SendSignals()), null, 16, 16);

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }
    }
}
