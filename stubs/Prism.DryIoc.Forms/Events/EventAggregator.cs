// Stand-in for Prism's EventAggregator: one instance of each event type.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    public class EventAggregator : IEventAggregator
    {
        readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var existing))
                {
                    // Unlike Prism's aggregator, which hands each new event its captured
                    // synchronization context, this stub gives it none.
                    _events[typeof(TEventType)] = existing = new TEventType();
                }
                return (TEventType)existing;
            }
        }
    }
}
