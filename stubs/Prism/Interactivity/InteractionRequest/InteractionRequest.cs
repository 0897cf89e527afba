// Stand-in for Prism's interaction request (Prism is not served here): Raise hands the notification to the
// view that listens to Raised.
namespace Prism.Interactivity.InteractionRequest
{
    using System;

    public interface INotification
    {
        object Content { get; }
    }

    public class InteractionRequestedEventArgs : EventArgs
    {
        public InteractionRequestedEventArgs(INotification context)
        {
            Context = context;
        }

        public INotification Context { get; }
    }

    public class InteractionRequest<T> where T : INotification
    {
        public event EventHandler<InteractionRequestedEventArgs> Raised;

        public void Raise(T context)
        {
            Raised?.Invoke(this, new InteractionRequestedEventArgs(context));
        }
    }
}
