/*
 * Adds text search over locally stored contact stores to the base ContactStore repository
 * contract.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MobileApp.Core.DataLayer.Abstraction;
using MobileApp.Core.Models;

namespace MobileApp.Core.DataLayer.Repository.Abstraction
{
    public interface IContactStoreRepository:IBaseRepository<ContactStore>
    {
        Task<List<ContactStore>> SearchStoreByName(string searchText);
    }
}
