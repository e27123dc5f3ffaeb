/*
 * Extends loyalty coupon storage with two date-based operations: removing coupons expired by a
 * date and listing those still valid after it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MobileApp.Core.DataLayer.Abstraction;
using MobileApp.Core.Models;

namespace MobileApp.Core.DataLayer.Repository.Abstraction
{
    public interface ILoyaltyRepository:IBaseRepository<LoyaltyInfo>
    {
        Task<int> DeleteExpiredCoupon(DateTime expiryDate);
        Task<List<LoyaltyInfo>> GetValidLoyaltyAsync(DateTime validityDateTime);
    }
}
