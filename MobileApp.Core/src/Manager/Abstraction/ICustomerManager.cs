/*
 * Asynchronous customer operations: submitting a ContactUsRequest, and fetching stores, either all
 * of them or those matching search text.
 */
namespace MobileApp.Core.Manager.Abstraction
{
    using MobileApp.Core.Models;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface ICustomerManager
    {
        Task SaveComment(ContactUsRequest contactUsRequest);
        Task<List<ContactStore>> GetStoresAsync();
        Task<List<ContactStore>> SearchStore(string searchText);
    }
}
