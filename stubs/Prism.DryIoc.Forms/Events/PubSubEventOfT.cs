// Stand-in for Prism's PubSubEvent<TPayload>.
using System;

namespace Prism.Events
{
    public class PubSubEvent<TPayload> : EventBase
    {
        /// <summary>
        /// Unlike Prism's, this returns no subscription token and takes no thread, reference or
        /// filter options.
        /// </summary>
        public void Subscribe(Action<TPayload> action) => InternalSubscribe(action);

        public void Unsubscribe(Action<TPayload> action) => InternalUnsubscribe(action);

        public void Publish(TPayload payload) => InternalPublish(payload);
    }
}
