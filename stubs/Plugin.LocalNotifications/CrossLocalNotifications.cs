// Stand-in for Xam.Plugins.Notifier's CrossLocalNotifications.
namespace Plugin.LocalNotifications
{
    public static class CrossLocalNotifications
    {
        public static LocalNotifications Current { get; } = new LocalNotifications();
    }
}
