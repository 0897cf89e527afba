/*
 * Prism event-aggregator event that publishers and subscribers share to exchange a StatusPayload.
 */
namespace App.Notifications
{
    internal class StatusChangedEvent : global::Prism.Events.PubSubEvent<StatusPayload>
    {
    }
}
