/*
 * Prism event-aggregator event that publishers and subscribers share to exchange a RefreshPayload.
 */
namespace App.Updates
{
    internal class RefreshRequestedEvent : global::Prism.Events.PubSubEvent<RefreshPayload>
    {
    }
}
