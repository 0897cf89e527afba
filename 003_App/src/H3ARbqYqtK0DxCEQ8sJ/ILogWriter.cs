namespace H3ARbqYqtK0DxCEQ8sJ
{
    /// <summary>
    /// Where LogProvider hands each formatted entry.
    /// </summary>
    internal interface ILogWriter
    {
        void WriteEntry(string rhs);
    }
}
