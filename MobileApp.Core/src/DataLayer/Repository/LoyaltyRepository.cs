/*
 * Splits stored loyalty coupons by expiry date relative to a given moment.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MobileApp.Core.DataLayer.Abstraction;
using MobileApp.Core.DataLayer.Repository.Abstraction;
using MobileApp.Core.Models;

namespace MobileApp.Core.DataLayer.Repository
{
    public  class LoyaltyRepository:BaseRepository<LoyaltyInfo>,ILoyaltyRepository,IBaseRepository<LoyaltyInfo>
    {
        public Task<int> DeleteExpiredCoupon(DateTime expiryDate)
        {

            // Uses <=, so a coupon expiring exactly at expiryDate is deleted; the task yields the
            // count of rows removed.
            return  this.ExecuteStatement("delete from LoyaltyInfo where ExpiryDate <= ?", expiryDate);
        }

        public Task<List<LoyaltyInfo>> GetValidLoyaltyAsync(DateTime validityDateTime)
        {
            // Strict >, the complement of the delete, so for one date a coupon is either valid
            // here or deleted there.
            return this.QueryWithSqlAsync("select *  from LoyaltyInfo where ExpiryDate > ?", validityDateTime);
        }
    }
}
