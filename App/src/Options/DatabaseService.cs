namespace Options
{
    using System.IO;
    using System.Xml.Serialization;
    using Settings;

    /// <summary>
    /// Keeps the settings in one XML file. Before anything is saved, the defaults are returned.
    /// </summary>
    internal class DatabaseService : IDatabaseService
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(SettingsModel));

        private readonly string filePath;

        public DatabaseService(string filePath)
        {
            this.filePath = filePath;
        }

        public SettingsModel GetSettings()
        {
            if (!File.Exists(filePath))
            {
                return new SettingsModel();
            }

            using (var stream = File.OpenRead(filePath))
            {
                return (SettingsModel)Serializer.Deserialize(stream);
            }
        }

        public void SaveSettings(SettingsModel settings)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
            using (var stream = File.Create(filePath))
            {
                Serializer.Serialize(stream, settings);
            }
        }
    }
}
