using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Launcher;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AppTests
{
    /// <summary>
    /// One run of the app's world: the web API stand-in on a free loopback port with the tests'
    /// data, the address setting pointed at it, a data folder of its own, and the main loop.
    /// </summary>
    public sealed class TestApp : IAsyncLifetime
    {
        public static LoyaltyData Api { get; private set; }
        public static string DataFolder { get; private set; }
        WebApplication server;

        public async Task InitializeAsync()
        {
            DataFolder = Directory.CreateTempSubdirectory("melletix-tests-").FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
            listener.Stop();
            Environment.SetEnvironmentVariable("LOYALTY_API_URL", url);
            var dataFile = Path.Combine(DataFolder, "api-data.json");
            File.WriteAllText(dataFile, TestData.Json());
            server = LoyaltyApi.Build(new[] { "--urls", url, "--data", dataFile });
            await server.StartAsync();
            Api = server.Services.GetRequiredService<LoyaltyData>();
            new Thread(Looper.Loop) { IsBackground = true }.Start();
        }

        public async Task DisposeAsync()
        {
            await server.StopAsync();
            Looper.MainLooper.Quit();
        }

        /// <summary>
        /// Starts the app as the launcher does, with the device online and answering yes.
        /// </summary>
        public static async Task<Page> Launch(bool firstLaunch = false, string pushToken = null)
        {
            var marker = Path.Combine(DataFolder, "versiontracking.launched");
            if (firstLaunch)
                File.Delete(marker);
            else
                File.WriteAllText(marker, "launched before");
            StandInDevice.NetworkAccess = NetworkAccess.Internet;
            StandInDevice.LocationPermission = PermissionStatus.Granted;
            StandInScreen.AlertAnswer = true;
            await AndroidStart.Launch(pushToken ?? "token-" + Guid.NewGuid().ToString("N"));
            return await OnMain(() => CurrentPage);
        }

        /// <summary>
        /// Launches to the home page and waits until it has filled from the web API.
        /// </summary>
        public static async Task<Page> LaunchHome()
        {
            var page = await Launch();
            var home = (_melleTix.MobileApp.ViewModels.HomePageViewModel)page.BindingContext;
            await Eventually(() => home.RewardsList?.Count > 0 && home.WeeklyDealsList != null && home.SeasonalDealsList != null && !string.IsNullOrEmpty(home.Seasonalsavings));
            await Eventually(async () => (await MobileApp.Core.BusinessFacade.Instance.CustomerManager.GetStoresAsync()).Count == 4);
            // The page fills twice, from the start-up callback and from its own load: wait until the lists stay put.
            object lists = null;
            while (!Equals(lists, lists = await OnMain(() => (home.WeeklyDealsList, home.SeasonalDealsList, home.RewardsList))))
                await Task.Delay(500);
            return page;
        }

        public static Page CurrentPage => ((NavigationPage)Xamarin.Forms.Application.Current.MainPage).CurrentPage;

        public static int StackDepth => ((NavigationPage)Xamarin.Forms.Application.Current.MainPage).Navigation.NavigationStack.Count;

        public static Task<T> OnMain<T>(Func<T> action) => Device.InvokeOnMainThreadAsync(action);

        public static Task OnMain(Action action) => Device.InvokeOnMainThreadAsync(action);

        /// <summary>
        /// Makes a list's item view from its item template, as the renderer does, and taps it.
        /// </summary>
        public static Task TapItem(ItemsView list, object item) => OnMain(() =>
        {
            var view = (View)list.ItemTemplate.CreateContent();
            view.BindingContext = item;
            var tap = (TapGestureRecognizer)view.GestureRecognizers[0];
            tap.Command.Execute(tap.CommandParameter);
        });

        /// <summary>
        /// Types into the current page's text field that shows the placeholder.
        /// </summary>
        public static Task Type(string placeholder, string text) => OnMain(() =>
        {
            IEnumerable<Element> Tree(Element element) => new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Tree));
            Tree(CurrentPage).OfType<InputView>().Single(field => field.Placeholder == placeholder).Text = text;
        });

        public static async Task Back()
        {
            var page = await OnMain(() => CurrentPage);
            await Tap(((_melleTix.MobileApp.ViewModels.BaseViewModel)page.BindingContext).BackCommand);
            await Eventually(() => CurrentPage != page);
        }

        /// <summary>
        /// Runs a command on the main thread, as a tap does.
        /// </summary>
        public static Task Tap(System.Windows.Input.ICommand command, object parameter = null) => OnMain(() => command.Execute(parameter));

        /// <summary>
        /// Waits, checking on the main thread, until the condition holds.
        /// </summary>
        public static Task Eventually(Func<bool> condition) => Eventually(() => OnMain(condition));

        public static async Task Eventually(Func<Task<bool>> condition)
        {
            for (var waited = 0; waited < 300 && !await condition(); waited++)
                await Task.Delay(50);
            Assert.True(await condition(), "the condition did not come true in time");
        }

        public static async Task<TViewModel> WaitForPage<TViewModel>() where TViewModel : class
        {
            await Eventually(() => CurrentPage.BindingContext is TViewModel);
            return await OnMain(() => (TViewModel)CurrentPage.BindingContext);
        }

        /// <summary>
        /// Taps a tab of the tab bar and waits until its page is the only one left.
        /// </summary>
        public static async Task<TViewModel> TapTab<TViewModel>(System.Windows.Input.ICommand tab) where TViewModel : class
        {
            await Tap(tab);
            await Eventually(() => CurrentPage.BindingContext is TViewModel && StackDepth == 1);
            return await OnMain(() => (TViewModel)CurrentPage.BindingContext);
        }

        public static string[] AlertsSince(int count) => StandInScreen.Alerts.Skip(count).ToArray();

        public static string[] OpenedSince(int count) => StandInDevice.Opened.Skip(count).ToArray();

        public static string[] ErrorsSince(int count) => Microsoft.AppCenter.Crashes.Crashes.Errors.Skip(count).ToArray();
    }

    [CollectionDefinition("app")]
    public sealed class AppCollection : ICollectionFixture<TestApp>
    {
    }
}
