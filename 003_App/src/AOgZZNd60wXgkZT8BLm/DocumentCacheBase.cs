namespace AOgZZNd60wXgkZT8BLm
{
    using XmlDocumentModels;

    internal interface DocumentCacheBase
    {
        void SaveDocument(XmlDocumentSource source);
    }
}
