namespace QuateLin.Common.Resources
{
    /// <summary>
    /// Keys of the texts in CommonResources.resx.
    /// </summary>
    internal static class RS
    {
        public const string DBSelectionInstallDB = nameof(DBSelectionInstallDB);
        public const string DBSelectionRDTInstall = nameof(DBSelectionRDTInstall);
        public const string DBSelectionRDTInstallNotification = nameof(DBSelectionRDTInstallNotification);
        public const string DBSelectionRDTRegister = nameof(DBSelectionRDTRegister);
        public const string DBSelectionRDTRegisterNotification = nameof(DBSelectionRDTRegisterNotification);
        public const string DBSelectionRDSRegister = nameof(DBSelectionRDSRegister);
        public const string DBSelectionRDSRegisterNotification = nameof(DBSelectionRDSRegisterNotification);
    }
}
