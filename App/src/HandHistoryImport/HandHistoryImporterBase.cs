namespace HandHistoryImport
{
    using System;
    using HandHistoryModels;

    /// <summary>
    /// Takes imported hands to their tables' overlays.
    /// </summary>
    internal interface HandHistoryImporterBase
    {
        void Import(HandHistoryData handHistoryData);

        void PublishWarning(string resourceKey, IntPtr windowHandle);

        void RemoveWindows(IntPtr[] windowHandles);

        void ReleaseAll();
    }
}
