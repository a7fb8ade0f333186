using Prism.Events;

namespace EldaTra.Events
{
    /// <summary>
    /// The name of the PIN box to focus.
    /// </summary>
    public class EntryFocusEvent : PubSubEvent<string>
    {
    }
}
