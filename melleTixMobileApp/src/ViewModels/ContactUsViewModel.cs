/*
 * Backs a contact form: it checks name, subject, email and message, sends them with an optional
 * chosen store through the customer manager, and clears the form on success. Choosing a store
 * works as a type-ahead search. Typing into Location fetches matching stores into Stores, and
 * picking one writes its address back into Location, while selectionCompleted keeps that write
 * from starting another search. The constructor also starts two background loads, the store list
 * and the contact numbers, and builds commands that open social pages or dial the support phone.
 * Failures on these paths are logged through AnalyticsHelper rather than rethrown.
 */
using _melleTix.MobileApp.Helpers;
using _melleTix.MobileApp.Views;
using MobileApp.Core;
using MobileApp.Core.Models;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace _melleTix.MobileApp.ViewModels
{
    public class ContactUsViewModel : BaseViewModel
    {
        PlatformHelper helper;
        bool locationResultVisible;
        string name;
        string subject;
        string location;
        ContactStore selectedStore;
        string fromAddress;
        string message;
        List<ContactStore> stores;
        /// <summary>
        /// Set once a store has been picked, so that writing its address into Location does not
        /// start a new search. It goes back to false only when Location drops under three
        /// characters, as when the form is cleared after sending.
        /// </summary>
        bool selectionCompleted = false;
        string contactUsPhone;
        string corporateOfficeNO;
        List<string> department;
        public ContactUsViewModel()
        {
            Title = "Contact Us";
            TitleBarVisible = true;

            helper = new PlatformHelper();
            SendMessage = new Command(sendmessageaction);

            Message = string.Empty;
            ShowSelectedLocStore = new Command(ShowSelectedLocStoreAction);
            // Not awaited, so construction finishes while the numbers load, and ContactUsPhone
            // stays null until the lookup completes.
            FillContactNumberAsync();

            // Each social command opens a fixed page through Launcher and logs a failure under its
            // own label.
            YouTube = new Command(() =>
            {
                try
                {
                    Launcher.OpenAsync(new Uri("https://www.youtube.com/user/examplestore"));
                }
                catch (Exception e)
                {
                    AnalyticsHelper.LogException("Youtube Navigation", e);
                }
            });

            Facebook = new Command(() =>
            {
                try
                {
                    Launcher.OpenAsync(new Uri("https://www.facebook.com/examplestore/"));
                }
                catch (Exception e)
                {
                    AnalyticsHelper.LogException("Facebook Navigation", e);
                }
            });

            Instagram = new Command(() =>
            {
                try
                {
                    Launcher.OpenAsync(new Uri("https://www.instagram.com/accounts/login/?next=/examplestore/"));
                }
                catch (Exception e)
                {
                    AnalyticsHelper.LogException("Instagram Navigation", e);
                }
            });

            Pinrest = new Command(() =>
            {
                try
                {
                    Launcher.OpenAsync(new Uri("https://www.pinterest.com/examplestore/"));
                }
                catch (Exception e)
                {
                    AnalyticsHelper.LogException("Pinrest Navigation", e);
                }
            });

            Twitter = new Command(() =>
            {
                try
                {
                    Launcher.OpenAsync(new Uri("https://twitter.com/examplestore"));
                }
                catch (Exception e)
                {
                    AnalyticsHelper.LogException("Twitter Navigation", e);
                }
            });

            // The continuation runs whether the lookup succeeds or faults. Awaiting the finished
            // task inside the try rethrows any fault so it is logged, and the work is moved to the
            // main thread so Stores is set there.
            BusinessFacade.Instance.CustomerManager.GetStoresAsync().ContinueWith((result) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        var storeResult = await result;
                        // A null or empty result leaves Stores as it was rather than replacing it
                        // with nothing.
                        if (storeResult != null && storeResult.Any())
                        {
                            Stores = storeResult.OrderBy(item => item.City).ToList();
                        }
                    }
                    catch (Exception e)
                    {
                        AnalyticsHelper.LogException("Contact Us stores", e);
                    }
                });

            });

            // Dials whatever number FillContactNumberAsync has loaded into ContactUsPhone.
            PhoneDialer = new Command(() =>
            {
                try
                {
                    helper.ShowPhoneDialer(ContactUsPhone);
                }
                catch (Exception e)
                {
                    AnalyticsHelper.LogException("Phone dialer customer care", e);
                }
            });
        }

        private async void ShowSelectedLocStoreAction(object obj)
        {
            try
            {
                SelectedStore = obj as ContactStore;
                // Awaited after SelectedStore is set, because UpdateSelectedStoreLoc reads the
                // address from that field.
                await UpdateSelectedStoreLoc();
            }
            catch (Exception e)
            {
                AnalyticsHelper.LogException("Store Location search", e);
            }
        }

        /// <summary>
        /// True only while the last search returned stores and no selection has been completed
        /// since.
        /// </summary>
        public bool LocationResultVisible
        {
            get { return locationResultVisible; }
            set
            {
                SetProperty(ref locationResultVisible, value);
            }
        }

        public string Name
        {
            get { return name; }
            set { SetProperty(ref name, value); }
        }

        public string Subject
        {
            get { return subject; }
            set { SetProperty(ref subject, value); }
        }

        public string Location
        {
            get { return location; }
            set
            {
                SetProperty(ref location, value);
                // Under three characters the search state resets, so the next typed text may
                // search again and the result list is hidden. Clearing the field to an empty
                // string takes this branch.
                if (location.Length == 0 || location.Length < 3)
                {
                    selectionCompleted = false;
                    LocationResultVisible = false;
                }
                // A search needs at least four characters and no completed selection. At exactly
                // three characters neither branch runs, so the state stays as it was. For example,
                // typing 'Aus' does nothing and 'Aust' starts FillLocationResult.
                if (location.Length > 3 && !selectionCompleted)
                {
                    FillLocationResult();
                }
            }
        }

        public List<ContactStore> Stores
        {
            get { return stores; }
            set { SetProperty(ref stores, value); }
        }
        public ContactStore SelectedStore
        {
            get { return selectedStore; }
            set
            {
                SetProperty(ref selectedStore, value);
            }
        }

        public string FromAddress
        {
            get { return fromAddress; }
            set { SetProperty(ref fromAddress, value); }
        }

        public string Message
        {
            get { return message; }
            set { SetProperty(ref message, value); }
        }
        public string ContactUsPhone
        {
            get { return contactUsPhone; }
            set { SetProperty(ref contactUsPhone, value); }
        }
        public string CorporateOfficeNo
        {
            get { return corporateOfficeNO; }
            set { SetProperty(ref corporateOfficeNO, value); }
        }
        public List<string> Department
        {
            get { return department; }
            set { SetProperty(ref department, value); }
        }
        public Command SendMessage { private set; get; }
        public Command ShowSelectedLocStore { private set; get; }
        public Command YouTube { private set; get; }
        public Command Facebook { private set; get; }
        public Command Instagram { private set; get; }
        public Command Pinrest { private set; get; }
        public Command Twitter { private set; get; }
        public Command PhoneDialer { private set; get; }
        private async void sendmessageaction(object obj)
        {
            try
            {
                // Stops a second tap from starting another send while one is in progress. Each
                // exit below resets IsBusy.
                if (!IsBusy)
                {
                    IsBusy = true;
                    if (helper.CheckNetworkConnectivity())
                    {
                        // Checks run in the order Name, Subject, FromAddress, email format,
                        // Message, and the first failure shows an alert and stops.
                        if (string.IsNullOrEmpty(Name))
                        {
                            await helper.ShowAlert("Invalid", Name + " Please enter a name to continue");
                            IsBusy = false;
                            return;
                        }
                        if (string.IsNullOrEmpty(Subject))
                        {
                            await helper.ShowAlert("Invalid", Subject + " Please enter a subject to continue");
                            IsBusy = false;
                            return;
                        }
                        if (string.IsNullOrEmpty(FromAddress))
                        {
                            await helper.ShowAlert("Invalid", FromAddress + " Please enter a email address to continue");
                            IsBusy = false;
                            return;
                        }

                        if (!string.IsNullOrEmpty(FromAddress))
                        {
                            try
                            {
                                System.Net.Mail.MailAddress m = new System.Net.Mail.MailAddress(FromAddress);
                                bool isValidEmailDot = m.Host.Contains(".");
                                if (!isValidEmailDot)
                                {
                                    throw new FormatException();
                                }
                            }
                            catch (FormatException)
                            {
                                await helper.ShowAlert("Invalid", " Please enter a valid email address to continue");
                                IsBusy = false;
                                return;
                            }
                        }

                        // Unlike the fields above, Message is also rejected when it holds only
                        // whitespace.
                        if (string.IsNullOrWhiteSpace(Message))
                        {
                            await helper.ShowAlert("Invalid", "Please enter a message to continue");
                            IsBusy = false;
                            return;
                        }
                        try
                        {
                            ContactUsRequest contactUsRequest = new ContactUsRequest();
                            contactUsRequest.Name = Name;
                            contactUsRequest.Subject = Subject;
                            contactUsRequest.FromAddress = fromAddress;
                            // With no store chosen, Location is null and StoreNo falls back to 0.
                            contactUsRequest.Location = SelectedStore?.City.ToString();
                            contactUsRequest.StoreNo = SelectedStore?.StoreId ?? 0;
                            contactUsRequest.Message = Message;

                            AnalyticsHelper.LogEvent("Contactus", contactUsRequest.Location);

                            await BusinessFacade.Instance.CustomerManager.SaveComment(contactUsRequest);
                            await helper.ShowAlert("Contact Us", "Thanks ! We will get back to you shortly");
                            // Fields are cleared only after a successful save. Setting Location to
                            // empty also resets the search state through its setter, and on
                            // failure the entries stay so the user can retry.
                            Name = string.Empty;
                            Subject = string.Empty;
                            Location = string.Empty;
                            SelectedStore = null;
                            FromAddress = string.Empty;
                            Message = string.Empty;
                        }
                        catch (Exception ex)
                        {
                            AnalyticsHelper.LogException("ConatctUsSendMessage", ex);
                            await helper.ShowAlert("Error Sending Message", "Unable to send the message, Try Again");
                        }
                    }
                    else
                    {
                        await helper.ShowAlert("No Internet Access", "Please check your internet connection");
                    }
                    // Reached after a send attempt or the offline alert, releasing the busy guard.
                    IsBusy = false;
                }
            }
            catch (Exception e)
            {
                // Catches anything the inner handlers do not, such as a failing alert during
                // validation, and still releases the busy guard.
                AnalyticsHelper.LogException("API call Exception", e);
                IsBusy = false;
            }


        }
        /// <summary>
        /// Stores is replaced by the search result, so the list no longer holds the full
        /// city-sorted list from start-up. A result for text that has changed since is dropped.
        /// </summary>
        private async void FillLocationResult()
        {
            try
            {
                // The text is captured before the await so the reply can be matched against the
                // field afterwards.
                var searchText = Location;
                var result = await BusinessFacade.Instance.CustomerManager.SearchStore(searchText);
                // A reply is also dropped once a store has been picked, so a slow search cannot
                // reopen the list over a completed choice.
                if (searchText != Location || selectionCompleted)
                    return;
                Stores = result;

                // A null result makes this comparison false, so the list is hidden just as for an
                // empty one.
                if (Stores?.Count > 0)
                {
                    LocationResultVisible = true;
                }
                else
                {
                    LocationResultVisible = false;
                }
            }
            catch (Exception e)
            {
                AnalyticsHelper.LogException("Store Location search", e);
            }
        }

        private async Task UpdateSelectedStoreLoc()
        {
            // Runs on the main thread. selectionCompleted is set before Location so the Location
            // setter sees it and skips a new search.
            await Device.InvokeOnMainThreadAsync(() =>
            {
                selectionCompleted = true;
                LocationResultVisible = false;
                Location = selectedStore.Address;
            });

        }

        /// <summary>
        /// async void, so a failed or empty lookup is logged here rather than reaching the caller.
        /// </summary>
        public async void FillContactNumberAsync()
        {
            try
            {
                var contactDetails = await BusinessFacade.Instance.GetContactNumbers();
                ContactUsPhone = contactDetails.CustRelationNo;
                CorporateOfficeNo = contactDetails.CorporateOfficeNo;
                // The lookup returns a single department value, wrapped here in a one-item list.
                Department = new List<string>() { contactDetails.Department };
            }
            catch (Exception e)
            {
                AnalyticsHelper.LogException("Contact Us numbers", e);
            }
        }
    }

}
