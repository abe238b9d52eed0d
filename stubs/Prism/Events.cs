// Stand-in for Prism.Events (Prism.Core): the event aggregator with publisher, UI and background thread delivery.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Prism.Events
{
    public enum ThreadOption { PublisherThread, UIThread, BackgroundThread }

    /// <summary>Identifies a subscription.</summary>
    public sealed class SubscriptionToken
    {
    }

    /// <summary>Base of all events of the aggregator.</summary>
    public abstract class EventBase
    {
        /// <summary>The context of the thread that created the aggregator (the UI thread), if any.</summary>
        public SynchronizationContext SynchronizationContext { get; set; }
    }

    /// <summary>An event with a payload of type <typeparamref name="TPayload"/>.</summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        private readonly List<Tuple<SubscriptionToken, Action<TPayload>, ThreadOption>> subscriptions =
            new List<Tuple<SubscriptionToken, Action<TPayload>, ThreadOption>>();

        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, ThreadOption.PublisherThread);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            return Subscribe(action, threadOption, false);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            var token = new SubscriptionToken();
            // Holds the action strongly whatever keepSubscriberReferenceAlive says. Prism, when it
            // is false, keeps only a weak reference, so a collected subscriber stops receiving.
            lock (subscriptions) subscriptions.Add(Tuple.Create(token, action, threadOption));
            return token;
        }

        public void Unsubscribe(Action<TPayload> action)
        {
            lock (subscriptions) subscriptions.RemoveAll(s => s.Item2 == action);
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (subscriptions) subscriptions.RemoveAll(s => s.Item1 == token);
        }

        public bool Contains(Action<TPayload> action)
        {
            lock (subscriptions) return subscriptions.Any(s => s.Item2 == action);
        }

        /// <summary>Delivers the payload to every subscriber on the thread it asked for.</summary>
        public virtual void Publish(TPayload payload)
        {
            List<Tuple<SubscriptionToken, Action<TPayload>, ThreadOption>> current;
            lock (subscriptions) current = subscriptions.ToList();
            foreach (var s in current)
            {
                var action = s.Item2;
                switch (s.Item3)
                {
                    case ThreadOption.BackgroundThread:
                        ThreadPool.QueueUserWorkItem(_ => action(payload));
                        break;
                    case ThreadOption.UIThread:
                        // Calls the action at once when already on that context or when there is
                        // none. Prism always posts UIThread deliveries, and its Subscribe throws
                        // InvalidOperationException for UIThread when the aggregator was not built
                        // on a UI thread.
                        if (SynchronizationContext != null && SynchronizationContext != SynchronizationContext.Current)
                        {
                            SynchronizationContext.Post(_ => action(payload), null);
                        }
                        else
                        {
                            action(payload);
                        }
                        break;
                    default:
                        action(payload);
                        break;
                }
            }
        }
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>Hands out one instance per event type.</summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext context = SynchronizationContext.Current;

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (events)
            {
                EventBase existing;
                if (!events.TryGetValue(typeof(TEventType), out existing))
                {
                    existing = new TEventType { SynchronizationContext = context };
                    events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }
}
