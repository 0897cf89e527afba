namespace App.Notifications
{
    /// <summary>
    /// What StatusChangedEvent carries.
    /// </summary>
    internal class StatusPayload
    {
    }
}
