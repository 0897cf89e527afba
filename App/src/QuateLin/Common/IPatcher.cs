namespace QuateLin.Common
{
    /// <summary>
    /// The registrations that PT4 needs.
    /// </summary>
    internal interface IPatcher
    {
        bool IsRDTRecordListManagerRegistered();

        void ReregisterRDTRecordListManager();

        bool IsRDTDataRecordingRegistered();

        void RegisterRDTDataRecording();
    }
}
