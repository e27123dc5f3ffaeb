/*
 * Reads cached seasonal deals from the local database with one raw SQL query on top of the base
 * repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MobileApp.Core.DataLayer.Abstraction;
using MobileApp.Core.DataLayer.Repository.Abstraction;
using MobileApp.Core.Models;

namespace MobileApp.Core.DataLayer.Repository
{
    public class SeasonalDealsRepository : BaseRepository<SeasonalDeals>, ISeasonalDealsRepository, IBaseRepository<SeasonalDeals>
    {
        /// <summary>
        /// The DateTime is wrapped in a DateTimeOffset before binding to the ? placeholder; its
        /// Kind decides the offset, zero for Utc and local otherwise.
        /// </summary>
        public Task<List<SeasonalDeals>> GetValidSeasonalDealsAsync(DateTime validityDateTime)
        {
            // Only deals expiring strictly after the given time count as valid.
            return this.QueryWithSqlAsync("select *  from SeasonalDeals where ExpiryDate > ?", new DateTimeOffset(validityDateTime));
        }
    }
}
