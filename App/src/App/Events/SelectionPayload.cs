namespace App.Events
{
    /// <summary>
    /// What SelectionChangedEvent carries.
    /// </summary>
    internal class SelectionPayload
    {
    }
}
