/*
 * Holds the encrypted log writer's configuration as plain mutable properties with no validation or
 * defaults. The writer keeps a reference to this object, so a change made after Initialize takes
 * effect on later file opens and entries.
 */
namespace LogSettings
{
    internal class EncryptedLogSettings
    {
        /// <summary>
        /// Used to create the directory, build each file path and list the files to prune.
        /// </summary>
        private string logDirectory;
        private string fileNameFormat;
        /// <summary>
        /// Only files matching this pattern are counted or deleted when old logs are pruned.
        /// </summary>
        private string searchPattern;
        /// <summary>
        /// Formatted with the invariant culture and passed to FileNameFormat as argument 0.
        /// </summary>
        private string fileDateFormat;
        private string entryDateFormat;
        private string label;
        /// <summary>
        /// Entries between flushes, as traced in WriteEntry; 0 or less flushes after every entry.
        /// </summary>
        private int flushInterval;

        public string LogDirectory
        {
            get
            {
                return this.logDirectory;
            }

            set
            {
                this.logDirectory = value;
            }
        }

        public string FileNameFormat
        {
            get
            {
                return this.fileNameFormat;
            }

            set
            {
                this.fileNameFormat = value;
            }
        }

        public string SearchPattern
        {
            get
            {
                return this.searchPattern;
            }

            set
            {
                this.searchPattern = value;
            }
        }

        public string FileDateFormat
        {
            get
            {
                return this.fileDateFormat;
            }

            set
            {
                this.fileDateFormat = value;
            }
        }

        public string EntryDateFormat
        {
            get
            {
                return this.entryDateFormat;
            }

            set
            {
                this.entryDateFormat = value;
            }
        }

        public string Label
        {
            get
            {
                return this.label;
            }

            set
            {
                this.label = value;
            }
        }

        public int FlushInterval
        {
            get
            {
                return this.flushInterval;
            }

            set
            {
                this.flushInterval = value;
            }
        }
    }
}
