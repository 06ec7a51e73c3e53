/*
 * In-process publish/subscribe. EventAggregator hands out one event object per event type. When
 * the object is created, it records a synchronization context and a thread id, taken from the
 * aggregator's construction or, failing that, from the first caller. Publish copies the subscriber
 * list under the lock and calls the handlers outside it. Each handler runs according to its
 * ThreadOption: posted to the recorded context, queued to the thread pool, or called inline on the
 * publisher's thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Jalbeno.Framework.Composite.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }

    public abstract class EventBase
    {
        /// <summary>
        /// Set once by EventAggregator.GetEvent when the event is created.
        /// </summary>
        internal SynchronizationContext SynchronizationContext { get; set; }

        internal int SynchronizationThreadId { get; set; }
    }

    /// <summary>
    /// An event that subscribers receive on the thread they ask for.
    /// </summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        /// <summary>
        /// Pairs of handler and thread option. The same handler added twice is called twice.
        /// </summary>
        private readonly List<Tuple<Action<TPayload>, ThreadOption>> m_subscriptions = new List<Tuple<Action<TPayload>, ThreadOption>>();

        public void Subscribe(Action<TPayload> action, ThreadOption threadOption = ThreadOption.PublisherThread)
        {
            lock (m_subscriptions)
            {
                m_subscriptions.Add(Tuple.Create(action, threadOption));
            }
        }

        public void Unsubscribe(Action<TPayload> action)
        {
            lock (m_subscriptions)
            {
                // Removes every entry whose delegate equals the given one.
                m_subscriptions.RemoveAll(s => s.Item1 == action);
            }
        }

        public void Publish(TPayload payload)
        {
            List<Tuple<Action<TPayload>, ThreadOption>> subscriptions;
            lock (m_subscriptions)
            {
                // The copy lets handlers subscribe or unsubscribe during Publish without changing
                // the loop, and keeps the lock from being held while handlers run.
                subscriptions = new List<Tuple<Action<TPayload>, ThreadOption>>(m_subscriptions);
            }
            foreach (var subscription in subscriptions)
            {
                var action = subscription.Item1;
                switch (subscription.Item2)
                {
                    // Posts only from a different thread. With no context, or when already on the
                    // recorded thread, the case falls through to the inline call below.
                    case ThreadOption.UIThread when SynchronizationContext != null && Thread.CurrentThread.ManagedThreadId != SynchronizationThreadId:
                        SynchronizationContext.Post(state => action(payload), null);
                        break;
                    case ThreadOption.BackgroundThread:
                        // The handler runs later on a pool thread, so Publish does not wait for
                        // it.
                        ThreadPool.QueueUserWorkItem(state => action(payload));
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

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> m_events = new Dictionary<Type, EventBase>();
        /// <summary>
        /// Captured when the aggregator is constructed. When it is null, GetEvent uses the context
        /// and thread of the caller that first asks for each event type.
        /// </summary>
        private readonly SynchronizationContext m_synchronizationContext = SynchronizationContext.Current;
        private readonly int m_threadId = Thread.CurrentThread.ManagedThreadId;

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (m_events)
            {
                // Created lazily, once per type, under the lock, so every caller gets the same
                // instance.
                if (!m_events.TryGetValue(typeof(TEventType), out var existing))
                {
                    existing = new TEventType
                    {
                        SynchronizationContext = m_synchronizationContext ?? SynchronizationContext.Current,
                        SynchronizationThreadId = m_synchronizationContext != null ? m_threadId : Thread.CurrentThread.ManagedThreadId
                    };
                    m_events.Add(typeof(TEventType), existing);
                }
                return (TEventType)existing;
            }
        }
    }
}
