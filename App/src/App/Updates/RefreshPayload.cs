namespace App.Updates
{
    using System;

    /// <summary>
    /// A message for the table whose window handle it names.
    /// </summary>
    internal class RefreshPayload
    {
        public RefreshPayload(string message, IntPtr windowHandle)
        {
            Message = message;
            WindowHandle = windowHandle;
        }

        public string Message { get; }

        public IntPtr WindowHandle { get; }
    }
}
