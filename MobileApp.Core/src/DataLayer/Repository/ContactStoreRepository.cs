/*
 * Searches stored contact stores by a text fragment across city, address and zip code.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MobileApp.Core.DataLayer.Abstraction;
using MobileApp.Core.DataLayer.Repository.Abstraction;
using MobileApp.Core.Models;

namespace MobileApp.Core.DataLayer.Repository
{
    public class ContactStoreRepository:BaseRepository<ContactStore>,IContactStoreRepository,IBaseRepository<ContactStore>
    {
        public Task<List<ContactStore>> SearchStoreByName(string searchText)
        {
            // Wrapping in % lets LIKE match the text anywhere, e.g. "ain" matches "Main St"; null
            // or empty text becomes %%, matching every non-null value.
            var pattern = "%" + searchText + "%";
            var query  = "select * from ContactStore where City like ? or Address like ?  or Zip like ?";
            return connection.QueryAsync<ContactStore>(query, pattern, pattern, pattern);
        }
    }
}
