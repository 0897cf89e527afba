/*
 * Mutable carrier for one document passed to XmlDocumentCache.SaveDocument. Key selects the cache
 * file, Document supplies the XML, and Group decides whether the document's group node is added to
 * an existing file.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace XmlDocumentModels
{
    using System.Xml;

    internal class XmlDocumentSource
    {
        private string key;

        private XmlDocument document;

        private string title;

        private string group;

        /// <summary>
        /// Formatted into the cache file name, so sources with equal keys write to the same file.
        /// </summary>
        public string Key
        {
            get
            {
                return this.key;
            }
            set
            {
                this.key = value;
            }
        }

        /// <summary>
        /// When merging into an existing file, SaveDocument sets PreserveWhitespace on the object
        /// stored here, so a save changes it.
        /// </summary>
        public XmlDocument Document
        {
            get
            {
                return this.document;
            }
            set
            {
                this.document = value;
            }
        }

        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }

        /// <summary>
        /// Compared against the cached file through an XPath lookup; only when no match is found is
        /// the group node appended.
        /// </summary>
        public string Group
        {
            get
            {
                return this.group;
            }
            set
            {
                this.group = value;
            }
        }

        public XmlDocumentSource()
        {
        }
    }
}
