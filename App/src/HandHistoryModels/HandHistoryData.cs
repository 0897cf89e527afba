namespace HandHistoryModels
{
    using System;
    using HandHistories.Objects.Hand;

    /// <summary>
    /// An imported hand and the window handle of its table.
    /// </summary>
    internal class HandHistoryData
    {
        private readonly HandHistory handHistory;

        private readonly IntPtr windowHandle;

        public HandHistoryData(HandHistory handHistory, IntPtr windowHandle)
        {
            this.handHistory = handHistory;
            this.windowHandle = windowHandle;
        }

        public HandHistory GetHandHistory()
        {
            return handHistory;
        }

        public IntPtr GetWindowHandle()
        {
            return windowHandle;
        }
    }
}
