namespace QuateLin.Common
{
    /// <summary>
    /// The registration that HM2 needs.
    /// </summary>
    internal interface IUpdater
    {
        bool IsRDSRegistered();

        void RegisterRDS();
    }
}
