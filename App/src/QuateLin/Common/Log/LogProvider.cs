namespace QuateLin.Common.Log
{
    using System;
    using System.Globalization;
    using Logging;

    /// <summary>
    /// Hands each entry to the installed writer. Nothing is written before a writer is installed,
    /// and an entry logged from inside the writer while it writes is dropped, not recursed.
    /// </summary>
    internal sealed class LogProvider
    {
        [ThreadStatic]
        private static bool isWriting;

        public static LogProvider Log { get; } = new LogProvider();

        public static ILogWriter Writer { get; set; }

        public void Info(object sender, string message)
        {
            Write("INFO", sender, message, null);
        }

        public void Warn(object sender, string message)
        {
            Write("WARN", sender, message, null);
        }

        public void Error(object sender, string message, Exception exception = null)
        {
            Write("ERROR", sender, message, exception);
        }

        private static void Write(string level, object sender, string message, Exception exception)
        {
            var writer = Writer;
            if (writer == null || isWriting)
            {
                return;
            }

            var source = sender as Type ?? sender?.GetType();
            isWriting = true;
            try
            {
                writer.WriteEntry(string.Format(CultureInfo.InvariantCulture, "{0} [{1}] {2}{3}", level, source?.Name, message,
                    exception == null ? string.Empty : Environment.NewLine + exception));
            }
            finally
            {
                isWriting = false;
            }
        }
    }
}
