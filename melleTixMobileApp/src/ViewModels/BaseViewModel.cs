/*
 * Base view model that every page binds to. It keeps the title, busy flag and bar visibility as
 * properties that raise PropertyChanged through SetProperty. It works out which tab is selected
 * from its own runtime type. Its constructor builds the back command and five tab commands, and
 * each one calls the App's navigator when it runs. Each instance gets its own analytics helper.
 */
using _melleTix.MobileApp.Abstraction;
using MobileApp.Core.Helpers.Abstraction;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace _melleTix.MobileApp.ViewModels
{
    /// <summary>
    /// Shared state of every page's view model: title and bars of BasePage, the tab bar's
    /// selection and commands, navigation and analytics.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        string title;
        bool isBusy;
        /// <summary>
        /// By default the title bar and tab bar are shown and the back button is hidden; a subclass
        /// such as the about page turns the back button on in its constructor.
        /// </summary>
        bool titleBarVisible = true;
        bool backButtonVisible;
        bool tabBarVisible = true;

        public BaseViewModel()
        {
            // The lambdas read PageNavigator only when a command runs, so App.ViewModelNavigator
            // need not be set yet when the view model is built.
            BackCommand = new Command(async () => await PageNavigator.NavigateBack());
            // The target view model is named by a string, so the compiler does not catch a renamed
            // class here.
            HomeSelectedCommand = new Command(async () => await PageNavigator.NavigateTo("HomePageViewModel", true));
            FindAStoreCommand = new Command(async () => await PageNavigator.NavigateTo("FindAStoreViewModel", true));
            DigitalWalletCommand = new Command(async () => await PageNavigator.NavigateTo("DigitalWalletViewModel", true));
            ContactUsCommand = new Command(async () => await PageNavigator.NavigateTo("ContactUsViewModel", true));
            YourAccountCommand = new Command(async () => await PageNavigator.NavigateTo("YourAccountViewModel", true));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public INavigationService PageNavigator => App.ViewModelNavigator;

        /// <summary>
        /// A new helper is created with each view model instance.
        /// </summary>
        public IAnalyticsHelper AnalyticsHelper { get; } = new Helpers.AnalyticsHelper();

        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        public bool IsBusy
        {
            get => isBusy;
            set => SetProperty(ref isBusy, value);
        }

        public bool TitleBarVisible
        {
            get => titleBarVisible;
            set => SetProperty(ref titleBarVisible, value);
        }

        public bool BackButtonVisible
        {
            get => backButtonVisible;
            set => SetProperty(ref backButtonVisible, value);
        }

        public bool TabBarVisible
        {
            get => tabBarVisible;
            set => SetProperty(ref tabBarVisible, value);
        }

        /// <summary>
        /// These flags depend only on the runtime type, and "is" also matches subclasses. They
        /// never change for an instance, so they raise no PropertyChanged.
        /// </summary>
        public bool HomeSelected => this is HomePageViewModel;
        public bool FindAStoreSelected => this is FindAStoreViewModel;
        public bool DigitalWalletSelected => this is DigitalWalletViewModel;
        public bool ContactUsSelected => this is ContactUsViewModel;
        public bool YourAccountSelected => this is YourAccountViewModel;

        /// <summary>
        /// Each command is assigned once, in the constructor.
        /// </summary>
        public Command BackCommand { get; private set; }
        public Command HomeSelectedCommand { get; private set; }
        public Command FindAStoreCommand { get; private set; }
        public Command DigitalWalletCommand { get; private set; }
        public Command ContactUsCommand { get; private set; }
        public Command YourAccountCommand { get; private set; }

        /// <summary>
        /// Receives the parameter of NavigateTo before the page is pushed.
        /// </summary>
        internal virtual void Initialize<T>(T parameter)
        {
        }

        /// <summary>
        /// It compares values with the type's default equality and returns whether the value
        /// changed. For example, setting Title from "A" to "A" returns false and raises nothing,
        /// while "A" to "B" stores the value and raises PropertyChanged("Title"), with the name
        /// filled in by CallerMemberName.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;
            backingStore = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // If nothing is subscribed, the null-conditional call makes this a no-op.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
