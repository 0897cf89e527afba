/*
 * Prism event-aggregator event that publishers and subscribers share to exchange a
 * SelectionPayload.
 */
namespace App.Events
{
    internal class SelectionChangedEvent : global::Prism.Events.PubSubEvent<SelectionPayload>
    {
    }
}
