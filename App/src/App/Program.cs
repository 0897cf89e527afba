namespace App
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using CommonServiceLocator;
    using Decryption;
    using DocumentCaching;
    using Entities;
    using HandHistoryExport;
    using HandHistoryImport;
    using LogEncryption;
    using LogSettings;
    using NativeLibraryExtraction;
    using Options;
    using Platforms;
    using Prism.Events;
    using QuateLin.Common;
    using QuateLin.Common.Log;
    using QuateLin.ViewModels;
    using SecureDecryption;
    using TableStorage;
    using Trackers;
    using WindowTitleSync;
    using XmlCacheService;

    internal static class Program
    {
        [STAThread]
        public static void Main()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            var services = Compose(folder);
            var log = StartLog(Path.Combine(folder, "Logs"));

            var extractor = new NativeLibraryExtractor();
            foreach (Platform platform in Enum.GetValues(typeof(Platform)))
            {
                extractor.GetLibraryPath(platform);
            }

            var importers = services.GetAllInstances<HandHistoryImporterBase>().ToList();

            var application = new Application();
            application.Exit += (sender, e) =>
            {
                importers.ForEach(importer => importer.ReleaseAll());
                extractor.DeleteExtractedLibraries();
                log.Close();
            };
            application.Run(CreateDatabaseChoiceWindow());
        }

        /// <summary>
        /// Registers every service that the code resolves and makes the container ServiceLocator's
        /// provider. Data files go under the given folder.
        /// </summary>
        internal static ServiceContainer Compose(string folder)
        {
            var services = new ServiceContainer();
            var trackers = new TrackerRegistrations();

            services.Register<IEventAggregator>(() => new EventAggregator());
            services.Register<IDatabaseService>(() => new DatabaseService(Path.Combine(folder, "settings.xml")));
            services.Register<DocumentCacheBase>(() => new XmlDocumentCache());
            services.Register(() => new TableService(Path.Combine(folder, "Tables")));
            services.Register<IDecryptor>(() => new SecureDecryptor());
            foreach (DatabaseType type in Enum.GetValues(typeof(DatabaseType)))
            {
                services.Register<HookBase>(() => new TrackerHook(), type.ToString());
            }

            services.Register<IPatcher>(() => trackers);
            services.Register<IUpdater>(() => trackers);
            services.Register<HandHistoryImporterBase>(() => new TableWindowTracker(), nameof(TableWindowTracker));
            services.Register<HandHistoryImporterBase>(() => new HandHistoryExporter(), nameof(HandHistoryExporter));

            ServiceLocator.SetLocatorProvider(() => services);
            return services;
        }

        /// <summary>
        /// Opens the encrypted log in the given folder, keeping its five newest files, and installs
        /// it as LogProvider's writer.
        /// </summary>
        internal static EncryptedLogWriter StartLog(string folder)
        {
            var log = new EncryptedLogWriter();
            log.Initialize(new EncryptedLogSettings
            {
                LogDirectory = folder,
                FileNameFormat = "log-{0}.txt",
                SearchPattern = "log-*.txt",
                FileDateFormat = "yyyy-MM-dd",
                EntryDateFormat = "yyyy-MM-dd HH:mm:ss.fff",
                FlushInterval = 10
            });
            log.DeleteOldFiles();
            LogProvider.Writer = log;
            return log;
        }

        /// <summary>
        /// One button per database type; each question the view model raises is asked in a message
        /// box, and the window closes when the view model closes.
        /// </summary>
        private static Window CreateDatabaseChoiceWindow()
        {
            var viewModel = new DBSelectionViewModel();
            viewModel.Configure(null);

            var panel = new StackPanel { Margin = new Thickness(12) };
            foreach (DatabaseType type in Enum.GetValues(typeof(DatabaseType)))
            {
                panel.Children.Add(new Button { Content = type.ToString(), Command = viewModel.SelectCommand, CommandParameter = type, Margin = new Thickness(4) });
            }

            var window = new Window
            {
                Title = "Tracker database",
                Content = panel,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };

            viewModel.NotificationRequest.Raised += (sender, e) =>
            {
                var context = (CheckContext)e.Context.Content;
                context.RunAction(System.Windows.Forms.MessageBox.Show(context.Notification ?? string.Empty, context.Title, context.GetButtons()));
            };
            viewModel.Closed += (sender, e) => window.Close();
            return window;
        }
    }
}
