namespace Settings
{
    using Entities;

    public class SettingsModel
    {
        public DatabaseType Database { get; set; }

        /// <summary>
        /// Hand histories show PlayerName when true and PlayerNick when false.
        /// </summary>
        public bool UsePlayerId { get; set; }

        public bool DisableWarnings { get; set; }
    }
}
