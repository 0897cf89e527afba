namespace TableStorage
{
    using System.IO;
    using DocumentCaching;
    using XmlDocumentModels;

    /// <summary>
    /// Stores each hand's text (Title) in one text file per table (Key), under one folder.
    /// </summary>
    internal class TableService : DocumentCacheBase
    {
        private readonly object syncRoot = new object();

        private readonly string folder;

        public TableService(string folder)
        {
            this.folder = folder;
        }

        public void SaveDocument(XmlDocumentSource source)
        {
            lock (syncRoot)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, source.Key + ".txt"), source.Title + System.Environment.NewLine);
            }
        }
    }
}
