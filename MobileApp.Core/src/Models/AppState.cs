/*
 * Enumerations for loyalty item types and statuses, notification status, and the app's sequence of
 * states.
 */
namespace MobileApp.Core.Models
{
    using System.ComponentModel.DataAnnotations;

    public enum LoyaltyType
    {
        Coupon,
        ActivationCoupon,
        Reward,
        General
    }

    public enum LoyaltyStatus
    {
        NoActivation,
        InActive,
        Active,
        /// <summary>
        /// Redeemed takes Active's value 2, so the two compare equal and cannot be told apart.
        /// </summary>
        Redeemed = Active
    }
    public enum NotificationStatus
    {
        Deleted,
        Active
    }



    public enum AppState
    {
        Initializing,
        Got99APToken,
        SendAppInfo,
        RecievedPushToken,
        SendPushTokenComplete,   
    }
}
