// Stand-in for the registrations made in the PT4 and HM2 programs; compiled into App.
// It keeps what is registered in memory.
namespace Trackers
{
    using QuateLin.Common;

    internal class TrackerRegistrations : IPatcher, IUpdater
    {
        private bool recordListManagerRegistered;
        private bool dataRecordingRegistered;
        private bool rdsRegistered;

        public bool IsRDTRecordListManagerRegistered()
        {
            return recordListManagerRegistered;
        }

        public void ReregisterRDTRecordListManager()
        {
            recordListManagerRegistered = true;
        }

        public bool IsRDTDataRecordingRegistered()
        {
            return dataRecordingRegistered;
        }

        public void RegisterRDTDataRecording()
        {
            dataRecordingRegistered = true;
        }

        public bool IsRDSRegistered()
        {
            return rdsRegistered;
        }

        public void RegisterRDS()
        {
            rdsRegistered = true;
        }
    }
}
