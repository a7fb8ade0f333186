using Prism.Events;

namespace EldaTra.Events
{
    /// <summary>
    /// Closes the busy dialog.
    /// </summary>
    public class CloseDlgEvent : PubSubEvent
    {
    }
}
