using Prism.Events;

namespace EldaTra.Events
{
    /// <summary>
    /// A message from the server connection; once subscribed, any alert opens the notifications page.
    /// </summary>
    public class AlertEvent : PubSubEvent<string>
    {
    }
}
