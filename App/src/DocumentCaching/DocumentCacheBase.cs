namespace DocumentCaching
{
    using XmlDocumentModels;

    internal interface DocumentCacheBase
    {
        void SaveDocument(XmlDocumentSource source);
    }
}
