/*
 * Describes one embedded native library: its platform, the file name it gets in the temp
 * directory, the manifest resource it comes from and its expected MD5 hash, all fixed at
 * construction. It also holds a mutable IsExtracted flag that NativeLibraryExtractor sets and
 * clears.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace NativeLibraryModels
{
    using Platforms;

    internal class NativeLibraryInfo
    {
        private readonly string hash;

        private readonly string fileName;

        private readonly string resourceName;

        private readonly Platform platform;

        private bool isExtracted;

        /// <summary>
        /// When no resource name is given, the file name also serves as the resource name.
        /// </summary>
        public NativeLibraryInfo(Platform platform, string fileName, string hash)
            : this(platform, fileName, fileName, hash)
        {
        }

        public NativeLibraryInfo(Platform platform, string fileName, string resourceName, string hash)
        {
            this.platform = platform;
            this.fileName = fileName;
            this.hash = hash;
            this.resourceName = resourceName;
        }

        /// <summary>
        /// Adds a fixed prefix to ResourceName; the extractor passes the result to
        /// GetManifestResourceStream, so it must exactly match the name of the embedded resource.
        /// </summary>
        public string FullResourceName
        {
            get
            {
                return "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$l9BmHvHCBJuM3FQtm//TkQ==#" + this.ResourceName;
            }
        }

        public string Hash
        {
            get
            {
                return this.hash;
            }
        }

        public string FileName
        {
            get
            {
                return this.fileName;
            }
        }

        public string ResourceName
        {
            get
            {
                return this.resourceName;
            }
        }

        public Platform Platform
        {
            get
            {
                return this.platform;
            }
        }

        /// <summary>
        /// Has no locking of its own; NativeLibraryExtractor reads and writes it only while holding
        /// its static lock.
        /// </summary>
        public bool IsExtracted
        {
            get
            {
                return this.isExtracted;
            }
            set
            {
                this.isExtracted = value;
            }
        }
    }
}
