namespace Options
{
    using Settings;

    internal interface IDatabaseService
    {
        SettingsModel GetSettings();

        void SaveSettings(SettingsModel settings);
    }
}
