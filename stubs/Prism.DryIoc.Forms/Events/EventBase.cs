// Stand-in for Prism's EventBase: subscribers are called on the publishing thread, and a
// subscription holds its subscriber weakly, so it ends when the subscriber
// unsubscribes or is collected.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Prism.Events
{
    public abstract class EventBase
    {
        readonly List<(WeakReference Target, MethodInfo Method)> _subscriptions = new List<(WeakReference, MethodInfo)>();

        protected void InternalSubscribe(Delegate action)
        {
            lock (_subscriptions)
            {
                _subscriptions.Add((new WeakReference(action.Target), action.Method));
            }
        }

        protected void InternalUnsubscribe(Delegate action)
        {
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.Target.Target == action.Target && s.Method == action.Method);
            }
        }

        protected void InternalPublish(params object[] arguments)
        {
            List<(WeakReference Target, MethodInfo Method)> subscriptions;
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => !s.Method.IsStatic && !s.Target.IsAlive);
                subscriptions = new List<(WeakReference, MethodInfo)>(_subscriptions);
            }
            foreach (var (target, method) in subscriptions)
            {
                var subscriber = target.Target;
                if (subscriber != null || method.IsStatic)
                {
                    // A subscriber's exception arrives here wrapped in TargetInvocationException,
                    // unlike Prism, which calls the delegate itself.
                    method.Invoke(subscriber, arguments);
                }
            }
        }
    }
}
