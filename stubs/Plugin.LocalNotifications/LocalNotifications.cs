// Stand-in for Xam.Plugins.Notifier's local notifications: the phone's notification tray, written
// as one line to standard output.
using System;

namespace Plugin.LocalNotifications
{
    public class LocalNotifications
    {
        public void Show(string title, string body) => Console.WriteLine($"[notification] {title} | {body}");
    }
}
