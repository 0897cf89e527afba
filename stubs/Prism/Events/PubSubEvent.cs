// Stand-in for Prism's PubSubEvent: Publish hands the payload to every subscriber in the order they subscribed.
namespace Prism.Events
{
    using System;
    using System.Collections.Generic;

    public class PubSubEvent<TPayload>
    {
        private readonly List<Action<TPayload>> subscribers = new List<Action<TPayload>>();

        public void Subscribe(Action<TPayload> action)
        {
            lock (subscribers)
            {
                subscribers.Add(action);
            }
        }

        public void Publish(TPayload payload)
        {
            Action<TPayload>[] current;
            lock (subscribers)
            {
                current = subscribers.ToArray();
            }

            foreach (var subscriber in current)
            {
                subscriber(payload);
            }
        }
    }
}
