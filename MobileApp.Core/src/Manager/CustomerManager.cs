/*
 * Serves store lookups from the local contact store repository and forwards contact-us messages to
 * the network provider. BusinessFacade builds it with the same repository and provider instances
 * it gives StoreManager.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MobileApp.Core.Datalayer.Abstraction;
using MobileApp.Core.DataLayer.Abstraction;
using MobileApp.Core.DataLayer.Repository.Abstraction;
using MobileApp.Core.Manager.Abstraction;
using MobileApp.Core.Models;

namespace MobileApp.Core.Manager
{
    public class CustomerManager : ICustomerManager
    {
        private INetworkDataProvider networkDataProvider;
        private IContactStoreRepository contactStoreRepository;
        public CustomerManager(INetworkDataProvider networkDataProvider, IContactStoreRepository contactStoreRepository)
        {
            this.networkDataProvider = networkDataProvider;
            this.contactStoreRepository = contactStoreRepository;
        }

        public Task<List<ContactStore>> GetStoresAsync()
        {
            return contactStoreRepository.GetAllAsync();
        }

        /// <summary>
        /// The matching rules for searchText are those of the repository's SearchStoreByName.
        /// </summary>
        public Task<List<ContactStore>> SearchStore(string searchText)
        {
            return contactStoreRepository.SearchStoreByName(searchText);
        }

        /// <summary>
        /// Returns the network provider's task directly, so its failures reach the caller.
        /// </summary>
        public Task SaveComment(ContactUsRequest contactUsRequest)
        {
            return networkDataProvider.SaveCustomerMessageAsync(contactUsRequest);
        }
    }
}
