namespace Logging
{
    /// <summary>
    /// Where LogProvider hands each formatted entry.
    /// </summary>
    internal interface ILogWriter
    {
        void WriteEntry(string entry);
    }
}
