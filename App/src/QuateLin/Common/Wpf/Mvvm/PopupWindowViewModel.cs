namespace QuateLin.Common.Wpf.Mvvm
{
    using System;

    /// <summary>
    /// A view model shown in a popup window, which listens to Initialized and Closed.
    /// </summary>
    public abstract class PopupWindowViewModel
    {
        public event EventHandler Initialized;

        public event EventHandler Closed;

        public abstract void Configure(object viewModelInfo);

        protected virtual void OnInitialized()
        {
            Initialized?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnClosed()
        {
            Closed?.Invoke(this, EventArgs.Empty);
        }
    }
}
