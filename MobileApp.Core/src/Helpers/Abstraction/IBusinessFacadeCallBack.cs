/*
 * A listener contract with two parameterless void methods that a caller invokes to signal events.
 */
namespace MobileApp.Core.Helpers.Abstraction
{
   public interface IBusinessFacadeCallBack
    {
        void InitiCompleted();
        void NewNotificationRecieved();
    }
}
