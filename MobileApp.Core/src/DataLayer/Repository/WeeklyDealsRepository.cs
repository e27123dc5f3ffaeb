/*
 * Adds to the base repository a raw SQL query over the local WeeklyDeals table.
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
    public class WeeklyDealsRepository:BaseRepository<WeeklyDeals> , IWeeklyDealsRepository, IBaseRepository<WeeklyDeals>
    {
        /// <summary>
        /// The cutoff is bound as a DateTimeOffset; a Utc DateTime gets offset zero, while a Local
        /// or Unspecified one gets the device's local offset.
        /// </summary>
        public Task<List<WeeklyDeals>> GetValidWeeklyDealsAsync(DateTime validityDateTime)
        {
            // A deal expiring exactly at the given time is excluded.
            return this.QueryWithSqlAsync("select *  from WeeklyDeals where ExpiryDate > ?", new DateTimeOffset(validityDateTime));
        }

    }
}
