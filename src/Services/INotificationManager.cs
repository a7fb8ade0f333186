namespace EldaTra.Services
{
    /// <summary>
    /// Given by the platform: the phone's notification manager.
    /// </summary>
    public interface INotificationManager
    {
    }
}
