namespace _melleTix.MobileApp.Contracts
{
    /// <summary>
    /// Asks the platform whether a network connection is up.
    /// </summary>
    public interface IInternetConnectionService
    {
        bool IsInternetConnectionAvailable();
    }
}
