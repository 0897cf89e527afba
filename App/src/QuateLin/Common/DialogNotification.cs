namespace QuateLin.Common
{
    using Prism.Interactivity.InteractionRequest;

    /// <summary>
    /// Carries a CheckContext to the view that shows it.
    /// </summary>
    internal class DialogNotification : INotification
    {
        public DialogNotification(CheckContext context)
        {
            Content = context;
        }

        public object Content { get; }
    }
}
