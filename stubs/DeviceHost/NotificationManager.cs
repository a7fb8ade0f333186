// Part of the phone stand-in: the phone's notification manager; the app calls none of it.
using EldaTra.Services;

namespace DeviceHost
{
    public class NotificationManager : INotificationManager
    {
    }
}
