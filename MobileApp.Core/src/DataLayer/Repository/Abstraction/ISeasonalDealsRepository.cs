/*
 * Adds to the seasonal deals repository contract a query for deals still valid at a given date and
 * time.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MobileApp.Core.DataLayer.Abstraction;
using MobileApp.Core.Models;

namespace MobileApp.Core.DataLayer.Repository.Abstraction
{
    public interface ISeasonalDealsRepository : IBaseRepository<SeasonalDeals>
    {
        Task<List<SeasonalDeals>> GetValidSeasonalDealsAsync(DateTime validityDateTime);
    }
}
