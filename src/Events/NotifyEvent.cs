using Prism.Events;

namespace EldaTra.Events
{
    /// <summary>
    /// A passcode pushed by the server.
    /// </summary>
    public class NotifyEvent : PubSubEvent<string>
    {
    }
}
