/*
 * Attaches an overlay controller to each external table window handle and keeps that window's
 * title in step with imported hand histories. Import cleans the table name, builds a title, then
 * creates an overlay for an unseen handle or sets the window text for a known one, and saves a
 * document keyed by table name. Overlays live in a static handle-to-overlay map that is locked on
 * each access, because import threads, instance methods and the static WinEvent callbacks all use
 * it. Overlay work runs on the WPF dispatcher, and per-process hooks stay until ReleaseAll unhooks
 * them and destroys every overlay.
 */
namespace WindowTitleSync
{
    using System;
    using System.Collections.Generic;

    using App.Updates;

    using HandHistoryModels;

    using HandHistoryText;

    using CommonServiceLocator;

    using HandHistoryImport;

    using TableStorage;

    using Options;

    using OverlayUi;

    using Prism.Events;

    using QuateLin.Common.Linq;
    using QuateLin.Common.Log;
    using QuateLin.Common.Resources;
    using QuateLin.Common.WinApi;

    using StringTable;

    using XmlDocumentModels;

    class TableWindowTracker : HandHistoryImporterBase
    {
        /// <summary>
        /// Win32 EVENT_OBJECT_LOCATIONCHANGE, passed as both ends of the hook's event range so only
        /// this event is delivered.
        /// </summary>
        private const uint EventObjectLocationChange = 0x800B;

        /// <summary>
        /// Win32 EVENT_OBJECT_DESTROY, hooked the same way, so that a closed table window drops its
        /// overlay.
        /// </summary>
        private const uint EventObjectDestroy = 0x8001;

        /// <summary>
        /// Lazy, so the service is resolved from the service locator on the first save rather than
        /// at construction.
        /// </summary>
        private readonly Lazy<TableService> tableService;
        protected readonly IEventAggregator eventAggregator;

        /// <summary>
        /// Static because the static hook callbacks must look up overlays by window handle. Locked
        /// on each use, because hands are imported on other threads while the hooks call on the UI
        /// thread.
        /// </summary>
        protected static readonly Dictionary<IntPtr, OverlayController> trackedWindows = new Dictionary<IntPtr, OverlayController>();

        bool isEnabled;

        /// <summary>
        /// Maps process id to hook handle, so one location hook covers every window of a process.
        /// </summary>
        private readonly Dictionary<uint, IntPtr> locationChangeHooks;

        private readonly Dictionary<uint, IntPtr> destroyHooks;

        /// <summary>
        /// Kept in static fields so the delegates stay reachable while unmanaged code holds them as
        /// callbacks; a collected delegate would leave the hook calling freed code.
        /// </summary>
        private static WinApi.WinEventDelegate locationChangeCallback = new WinApi.WinEventDelegate(OnWindowLocationChanged);

        private static WinApi.WinEventDelegate destroyCallback = new WinApi.WinEventDelegate(OnWindowDestroyed);

        private TableService GetTableService()
        {
            return tableService.Value;
        }

        public TableWindowTracker()
        {
            tableService = new Lazy<TableService>(
                    () => ServiceLocator.Current.GetInstance<TableService>());
            locationChangeHooks = new Dictionary<uint, IntPtr>();
            destroyHooks = new Dictionary<uint, IntPtr>();
            eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }

            set
            {
                isEnabled = value;
            }
        }

        /// <summary>
        /// Exceptions are logged and never rethrown. UpdateWindowTitle catches its own errors, so
        /// the document is still saved when overlay creation fails.
        /// </summary>
        public virtual void Import(HandHistoryData handHistoryData)
        {
            try
            {
                // The cleaned name is written back into the hand history, so both the title and
                // the document Key below use it.
                handHistoryData.GetHandHistory().TableName = SanitizeTableName(
                    handHistoryData.GetHandHistory().TableName);

                var title = BuildWindowTitle(handHistoryData);

                UpdateWindowTitle(handHistoryData.GetWindowHandle(), title);

                HandHistoryFormatter handHistoryFormatter = new HandHistoryFormatter();
                var formattedHand = handHistoryFormatter.FormatHand(handHistoryData.GetHandHistory());

                XmlDocumentSource xmlDocumentSource = new XmlDocumentSource();
                // The document is grouped by hand id, carries the formatted hand text as its Title
                // and is keyed by the cleaned table name.
                xmlDocumentSource.Group = handHistoryData.GetHandHistory().HandId.ToString();
                xmlDocumentSource.Title = formattedHand;
                xmlDocumentSource.Key = handHistoryData.GetHandHistory().TableName;

                GetTableService().SaveDocument(xmlDocumentSource);
            }
            catch (System.Exception ex)
            {
                LogProvider.Log.Error(this, $"Unable to upload winning handed: {handHistoryData.GetHandHistory().HandId} -- {handHistoryData.GetWindowHandle()}", ex);
            }
        }

        public virtual void RemoveWindows(IntPtr[] windowHandles)
        {
            // Each handle is handled alone; RemoveWindow catches its own errors, so one failure
            // does not stop the rest.
            windowHandles.ForEach(RemoveWindow);
        }

        public virtual void OnTitleChanged(string title, IntPtr windowHandle)
        {
        }

        /// <summary>
        /// Warnings are suppressed only when settings exist and DisableWarnings is set; null
        /// settings still publish. The key is resolved to a resource string first.
        /// </summary>
        public virtual void PublishWarning(string resourceKey, IntPtr windowHandle)
        {
            var settings = ServiceLocator.Current.GetInstance<IDatabaseService>().GetSettings();

            if (settings != null && settings.DisableWarnings)
            {
                return;
            }

            eventAggregator.GetEvent<RefreshRequestedEvent>().Publish(new RefreshPayload(CommonResourceManager.Instance.GetResourceString(resourceKey), windowHandle));
        }

        public virtual void ReleaseAll()
        {
            try
            {
                // Hooks are removed first so no callbacks arrive while the overlays are being
                // destroyed.
                UnhookAll();
                // Dispatcher.Invoke is synchronous, so every Destroy has finished before the map
                // is cleared on the next line.
                System.Windows.Application.Current.Dispatcher.Invoke(() => { lock (trackedWindows) { trackedWindows.Values.ForEach(_ => _.Destroy()); } });

                lock (trackedWindows) { trackedWindows.Clear(); }
            }
            catch (System.Exception ex)
            {
                LogProvider.Log.Error(this, "Unable to clean up card preview windows", ex);
            }
        }

        /// <summary>
        /// For an unseen handle, hooks are installed, an overlay is created on the UI thread and
        /// only then added to the map. Until that add, events for the handle find no entry and are
        /// ignored.
        /// </summary>
        protected virtual void UpdateWindowTitle(IntPtr windowHandle, string title)
        {
            if (!TryGetTrackedWindow(windowHandle, out var window))
            {
                try
                {
                    HookWindowEvents(windowHandle);
                    window = CreateTableWindow();

                    // need to run the code if not the main UI thread
                    System.Windows.Application.Current.Dispatcher.Invoke(() => window.Create(windowHandle, title));

                    lock (trackedWindows) { trackedWindows.Add(windowHandle, window); }

                    LogProvider.Log.Info(this, $"Resized window: {title} -{windowHandle}");
                }
                catch (System.Exception ex)
                {
                    LogProvider.Log.Error(this, $"Unable to resize window -- {windowHandle}", ex);
                }
            }
            else
            {
                // A known handle only gets its title updated, on the overlay's parent window
                // rather than the overlay itself.
                WinApi.SetWindowText(window.GetParentWindow(), title);
            }
        }

        /// <summary>
        /// Tournament example: name Sunday, blinds 50 and 100, ante 10, id 123 gives "Sunday (50 /
        /// 100 {10})123" plus CRLF. Cash example: table Oak, blinds 1 and 2 gives "Oak", a newline,
        /// then "(1/2) " and the game type name.
        /// </summary>
        protected virtual string BuildWindowTitle(HandHistoryData handHistoryData)
        {
            var stringBuilder = new System.Text.StringBuilder();

            if (handHistoryData.GetHandHistory().GameDescription.IsTournament)
            {
                stringBuilder.Append(handHistoryData.GetHandHistory().GameDescription.Tournament.TournamentName);
                stringBuilder.Append($@" ({handHistoryData.GetHandHistory().GameDescription.Limit.SmallBlind} / {handHistoryData.GetHandHistory().GameDescription.Limit.BigBlind}");

                if (handHistoryData.GetHandHistory().GameDescription.Limit.IsAnteTable)
                {
                    // In an interpolated string, doubled braces are literal, so the triple braces
                    // wrap the ante value in one pair of braces.
                    stringBuilder.Append($@" {{{handHistoryData.GetHandHistory().GameDescription.Limit.Ante}}}");
                }

                stringBuilder.Append(")" + handHistoryData.GetHandHistory().GameDescription.Tournament.TournamentId + "\r\n");
                return stringBuilder.ToString();
            }
            string gameTypeName = HandHistoryFormatter.GetGameTypeName(handHistoryData.GetHandHistory().GameDescription.GameType);

            return $"{handHistoryData.GetHandHistory().TableName}{Environment.NewLine}" +
                   $"({handHistoryData.GetHandHistory().GameDescription.Limit.SmallBlind}/{handHistoryData.GetHandHistory().GameDescription.Limit.BigBlind}) {gameTypeName}";
        }

        /// <summary>
        /// Each marker is removed by a plain case-sensitive substring replace, anywhere in the
        /// name. Trim runs only first. For example, "Oak (Six Max) Cashout" becomes "Oak Cashout"
        /// and then "Oak", while "Oak Clone" becomes "Oak " because "Clone" has no leading space. A
        /// null name throws, which Import catches.
        /// </summary>
        protected virtual string SanitizeTableName(string tableName)
        {
            return tableName.Trim().Replace(" 'Survivor'", string.Empty)
                .Replace(" (Six Max)", string.Empty)
                .Replace("Clone", string.Empty)
                .Replace(" (New York)", string.Empty)
                .Replace(" [Samples]", string.Empty)
                .Replace(" (Heads Up)", string.Empty)
                .Replace(" [unlim]", string.Empty)
                .Replace(" Cashout", string.Empty)
                .Replace(" [$1.00/$2.00]", string.Empty)
                .Replace(" Bomb Pot", string.Empty)
                .Replace("CP8", string.Empty)
                .Replace(" (Fast Play)", string.Empty)
                .Replace(" (Rush & Cash)", string.Empty)
                .Replace(" (Kill Short Stack)", string.Empty)
                .Replace("DOYLE:", string.Empty);
        }

        /// <summary>
        /// Virtual factory, so subclasses can supply a different overlay. The new overlay starts
        /// with the default title from the text resources.
        /// </summary>
        protected virtual OverlayController CreateTableWindow()
        {
            return new OverlayController(TextResources.GetDefaultTitle());
        }

        /// <summary>
        /// Zero object and child ids (OBJID_WINDOW and CHILDID_SELF) mean the event is for the
        /// window itself rather than a part of it. Because the hook covers the whole process,
        /// untracked handles are also skipped.
        /// </summary>
        private static void OnWindowLocationChanged(IntPtr hook, uint eventType, IntPtr windowHandle, int objectId, int childId, uint eventThread, uint eventTime)
        {
            if (objectId != 0 || childId != 0)
            {
                return;
            }
            if (TryGetTrackedWindow(windowHandle, out var window))
            {
                // Exceptions are caught inside the dispatched action so they are logged rather
                // than thrown back through the hook callback.
                System.Windows.Application.Current.Dispatcher.Invoke(
                    () =>
                        {
                            try
                            {
                                window.Reposition();
                            }
                            catch (System.Exception ex)
                            {
                                LogProvider.Log.Error(typeof(TableWindowTracker), "Unable to handle location change event", ex);
                            }
                        });
            }
        }

        private static void OnWindowDestroyed(IntPtr hook, uint eventType, IntPtr windowHandle, int objectId, int childId, uint eventThread, uint eventTime)
        {
            if (objectId != 0 || childId != 0)
            {
                return;
            }
            if (TryGetTrackedWindow(windowHandle, out var window))
            {
                System.Windows.Application.Current.Dispatcher.Invoke(
                    () =>
                        {
                            try
                            {
                                window.Destroy();
                            }
                            catch (System.Exception ex)
                            {
                                LogProvider.Log.Error(typeof(TableWindowTracker), "Unable to handle window destroy event", ex);
                            }
                        });

                // Removed only after the synchronous Invoke, so the overlay is already destroyed
                // when its entry disappears.
                lock (trackedWindows) { trackedWindows.Remove(windowHandle); }

                LogProvider.Log.Info(typeof(TableWindowTracker), $"Hiding Window {window.Title} {windowHandle}");
            }
        }

        private static bool TryGetTrackedWindow(IntPtr windowHandle, out OverlayController window)
        {
            lock (trackedWindows)
            {
                return trackedWindows.TryGetValue(windowHandle, out window);
            }
        }

        /// <summary>
        /// A process id of zero means the lookup failed, so no hooks are set; the caller still
        /// creates the overlay, and it is then never repositioned or auto-removed.
        /// </summary>
        private void HookWindowEvents(IntPtr windowHandle)
        {
            uint processId = 0;
            WinApi.GetWindowThreadProcessId(windowHandle, ref processId);
            if (processId == 0) { return; }

            if (!locationChangeHooks.ContainsKey(processId))
            {
                // Hooks are set on the dispatcher thread because out-of-context WinEvent callbacks
                // (flags 0) run on the thread that installed them, which must pump messages.
                System.Windows.Application.Current.Dispatcher.Invoke(
                    () =>
                        {
                            // Thread id 0 with this process id receives the event from every
                            // thread of that process.
                            IntPtr locationHook = WinApi.SetWinEventHook(
                                EventObjectLocationChange,
                                EventObjectLocationChange,
                                IntPtr.Zero,
                                locationChangeCallback,
                                processId,
                                0,
                                0);

                            locationChangeHooks.Add(processId, locationHook);
                        });
            }

            if (!destroyHooks.ContainsKey(processId))
            {
                System.Windows.Application.Current.Dispatcher.Invoke(
                    () =>
                        {
                            IntPtr destroyHook = WinApi.SetWinEventHook(
                             EventObjectDestroy,
                             EventObjectDestroy,
                             IntPtr.Zero,
                             destroyCallback,
                             processId,
                             0,
                             0);

                            destroyHooks.Add(processId, destroyHook);
                        });
            }
        }

        /// <summary>
        /// Clearing the maps lets windows tracked later install fresh hooks for their processes.
        /// </summary>
        private void UnhookAll()
        {
            locationChangeHooks.Values.ForEach(_ => WinApi.UnhookWinEvent(_));
            destroyHooks.Values.ForEach(_ => WinApi.UnhookWinEvent(_));
            locationChangeHooks.Clear();
            destroyHooks.Clear();
        }

        /// <summary>
        /// Destroys the overlay on the UI thread and untracks the handle; the process hooks stay in
        /// place for its other windows.
        /// </summary>
        private void RemoveWindow(IntPtr windowHandle)
        {
            try
            {
                if (TryGetTrackedWindow(windowHandle, out var window))
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(() => window.Destroy());

                    lock (trackedWindows) { trackedWindows.Remove(windowHandle); }

                    LogProvider.Log.Info(this, $"Closed window {window.Title} {windowHandle}");
                }
            }
            catch (System.Exception ex)
            {
                LogProvider.Log.Error(this, $"Unable to close window -- {windowHandle}", ex);
            }
        }
    }
}
