// Stand-in for Prism's PubSubEvent without a payload.
using System;

namespace Prism.Events
{
    public class PubSubEvent : EventBase
    {
        public void Subscribe(Action action) => InternalSubscribe(action);

        public void Publish() => InternalPublish();
    }
}
