/*
 * Adds date-based operations to notification storage: deleting expired notifications, counting
 * those created on a date, and listing still-valid ones.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MobileApp.Core.Models;

namespace MobileApp.Core.DataLayer.Abstraction
{
    public interface INotificationRepository: IBaseRepository<NotificationItem>
    {
        Task<int> DeleteNotification(DateTime expiryTime);
        Task<int> NotificationForDate(DateTime date);
        Task<List<NotificationItem>> GetNotifications(DateTime date);
    }
}
