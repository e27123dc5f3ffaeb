/*
 * Maintains stored notifications, tying coupon notifications to LoyaltyInfo rows so they share
 * their coupon's validity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MobileApp.Core.DataLayer.Abstraction;
using MobileApp.Core.Models;

namespace MobileApp.Core.DataLayer.Repository
{
    public class NotificationRepository : BaseRepository<NotificationItem>, INotificationRepository, IBaseRepository<NotificationItem>
    {

        public Task<int> DeleteNotification(DateTime expiryTime)
        {
            // Removes notifications expired before expiryTime and those whose coupon expired
            // before it; the value is bound twice, once per placeholder.
            var str = "delete from NotificationItem where CalcExpiryDate<? or CouponRewardId in( Select CouponId  from LoyaltyInfo where ExpiryDate<? )";
            return connection.ExecuteAsync(str, expiryTime, expiryTime);
        }

        public Task<List<NotificationItem>> GetNotifications(DateTime date)
        {

            // Keeps general notifications (CouponRewardId 0) plus those whose coupon is valid
            // after date; UNION drops duplicates, and coupon notifications with no LoyaltyInfo row
            // are left out.
            string query = "select * from NotificationItem where CouponRewardId = 0 " +
                           " union " +
                           "Select * from NotificationItem where CouponRewardId in (Select CouponId  from LoyaltyInfo where ExpiryDate>?) ";
            return connection.QueryAsync<NotificationItem>(query, date);
        }

        public Task<int> NotificationForDate(DateTime date)
        {
            // Compares with date.Date, so a call at 14:30 counts only rows whose CreatedDate is
            // that day's midnight.
            return connection.ExecuteScalarAsync<int>("select count(*) from NotificationItem where CreatedDate=?", date.Date);
        }
    }
}
