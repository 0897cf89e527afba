// Stand-in for Prism's event aggregator (Prism is not served here): one event instance per event type.
namespace Prism.Events
{
    using System;
    using System.Collections.Generic;

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, object> events = new Dictionary<Type, object>();

        public TEventType GetEvent<TEventType>() where TEventType : new()
        {
            lock (events)
            {
                if (!events.TryGetValue(typeof(TEventType), out var existing))
                {
                    existing = new TEventType();
                    events.Add(typeof(TEventType), existing);
                }

                return (TEventType)existing;
            }
        }
    }
}
