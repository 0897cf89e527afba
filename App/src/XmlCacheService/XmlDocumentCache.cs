/*
 * Merges incoming XML documents into files on disk, one file per source key in a fixed directory,
 * and keeps the merged documents in memory. SaveDocument builds the file path and gets the
 * existing document from memory or disk through LoadDocument. If there is none, it writes the
 * incoming document as is. Otherwise it copies the text of five fixed nodes into the existing
 * document and appends the incoming group node when that group is absent. An instance lock
 * serializes saves; ClearCache drops only the in-memory copies, so later saves read the files
 * again.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace XmlCacheService
{
    using DocumentCaching;
    using QuateLin.Common.Log;
    using System;
    using System.Collections.Concurrent;
    using System.IO;
    using System.Xml;
    using XmlDocumentModels;

    internal class XmlDocumentCache : DocumentCacheBase
    {
        /// <summary>
        /// Guards SaveDocument so that two saves cannot load, merge and rewrite the same file at
        /// the same time.
        /// </summary>
        private readonly object syncRoot;

        /// <summary>
        /// Keyed by full file path; entries are added only after a merge in SaveDocument, never
        /// when a file is first created.
        /// </summary>
        private ConcurrentDictionary<string, XmlDocument> documents;

        public XmlDocumentCache()
        {
            this.syncRoot = new object();
            this.documents = new ConcurrentDictionary<string, XmlDocument>();
        }

        public void SaveDocument(XmlDocumentSource source)
        {
            if (source == null)
            {
                return;
            }
            lock (this.syncRoot)
            {
                // The file name comes from source.Key through a fixed format, so two sources with
                // the same key share one file and are merged into it.
                string filepath = Path.Combine("#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$elz5$Ag==#", string.Format("#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$S1IOngNmX+sSGFUd6ASYprw==#", source.Key, "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$j2UP5wTFkinNMnNU11wzQg==#"));
                try
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo("#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$elz5$Ag==#");
                    if (!directoryInfo.Exists)
                    {
                        directoryInfo.Create();
                    }
                    XmlDocument document = this.LoadDocument(filepath);
                    // With no cached copy and no file, the incoming XML is written unchanged and
                    // not added to the dictionary, so the next save for this key reads it back
                    // from disk.
                    if (document == null)
                    {
                        File.WriteAllText(filepath, source.Document.InnerXml);
                        LogProvider.Log.Info(this, "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$X0fkaYGTdZYT2K740YTO7w==#" + source.Group + "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$CYgSIXMXcneUKX8ANwv6p7EMpB/vw0SbvQ==#" + filepath + "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$XQWo5fxUsZqlwSLqRBwGeA==#");
                        return;
                    }
                    XmlDocument incoming = source.Document;
                    // Sets the flag on the caller's own document object.
                    incoming.PreserveWhitespace = true;
                    XmlNode groupNode = incoming.SelectSingleNode("#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$KpUXZ/9a7aI64kn8CcYyGg==#");
                    XmlDocumentCache.CopyNodeText(incoming, document, "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$+lL9YFUzOq3YqYV39Fva6Z2F3wxF4Occ#");
                    XmlDocumentCache.CopyNodeText(incoming, document, "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$ilt7K4Jh4rdt8aVBQyPSTA==#");
                    XmlDocumentCache.CopyNodeText(incoming, document, "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$s1QpjTech9hwX19Nf2UWbQ==#");
                    XmlDocumentCache.CopyNodeText(incoming, document, "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$C6D3N7ZRx6SgNANdmILkWg==#");
                    XmlDocumentCache.CopyNodeText(incoming, document, "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$30wQaOhIv6nh3b2FMLvyUQ==#");
                    // The group node is imported only when the file has no entry for this group
                    // yet; an existing group is left as it is, and only the five node texts above
                    // are refreshed.
                    if (!XmlDocumentCache.ContainsGroup(document, source.Group))
                    {
                        XmlNode newChild = document.ImportNode(groupNode, true);
                        document.DocumentElement.AppendChild(newChild);
                    }
                    // Cached before the write, so the in-memory copy keeps the merge even if
                    // File.WriteAllText throws and the error is logged below.
                    this.documents.AddOrUpdate(filepath, document, (key, existing) => document);
                    File.WriteAllText(filepath, document.InnerXml);
                    LogProvider.Log.Info(this, "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$X0fkaYGTdZYT2K740YTO7w==#" + source.Group + "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$3opWUuk2tpXGrdQ3LdJaBBIX5lALJCoXkf+acLktIG3ANur9SAWeTTHFXeM3zke7zQf4OLPOWbAvSaG/OL2nRg==#" + filepath + "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$XQWo5fxUsZqlwSLqRBwGeA==#");
                }
                catch (Exception exception)
                {
                    // Every failure, including I/O and XPath errors, is logged here and not
                    // rethrown, so the caller is not told whether the save succeeded.
                    LogProvider.Log.Error(this, "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$7wKnQ1QmcM3anaU7CpRk2RLtTqllGFfuCISoKi8IJKI=#" + filepath + "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$T6LdQu7hzC7VQCJj8iBey1DuAmNoMuqPsr2EyaRSb/t5tKixZql3CGtIQPLKDfKG#", exception);
                }
            }
        }

        /// <summary>
        /// Not under syncRoot; it empties only the dictionary and leaves the files in place, and
        /// LoadDocument reads them again on the next save.
        /// </summary>
        public void ClearCache()
        {
            this.documents.Clear();
        }

        /// <summary>
        /// Looks in memory first and then on disk; a document read from disk is returned without
        /// being cached, and null means neither place has it.
        /// </summary>
        private XmlDocument LoadDocument(string path)
        {
            XmlDocument cached;
            if (this.documents.TryGetValue(path, out cached))
            {
                return cached;
            }
            if (File.Exists(path))
            {
                XmlDocument xmlDocument = new XmlDocument
                {
                    PreserveWhitespace = true
                };
                xmlDocument.Load(path);
                return xmlDocument;
            }
            return null;
        }

        /// <summary>
        /// Uses only the first node the XPath selects in each document and does nothing if either
        /// node is missing or if the texts already match by ordinal comparison. Setting InnerText
        /// replaces the target's children with a single text node.
        /// </summary>
        private static void CopyNodeText(XmlDocument sourceDocument, XmlDocument targetDocument, string xpath)
        {
            XmlNode sourceNode = sourceDocument.SelectSingleNode(xpath);
            XmlNode targetNode = targetDocument.SelectSingleNode(xpath);
            if (sourceNode != null && targetNode != null && !sourceNode.InnerText.Equals(targetNode.InnerText, StringComparison.Ordinal))
            {
                targetNode.InnerText = sourceNode.InnerText;
            }
        }

        /// <summary>
        /// Inserts the group name into a fixed XPath format and reports whether any node in the
        /// document matches it.
        /// </summary>
        private static bool ContainsGroup(XmlDocument document, string group)
        {
            string xpath = string.Format("#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$FCWrRiVjGeKysiB381HhCQ==#", group);
            return document.SelectSingleNode(xpath) != null;
        }
    }
}
