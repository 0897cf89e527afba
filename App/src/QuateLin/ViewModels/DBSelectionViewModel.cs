/*
 * A popup view model that lets the user pick a database type, installs it through an installer
 * resolved by that type, saves the choice to settings and may then offer extra registration steps.
 * Configure must run before the command is used, because it creates the notification request,
 * loads the settings and builds SelectCommand. A PT4 choice leads to up to two yes/no prompts, an
 * HM2 choice to at most one, and only a successful selection closes the window.
 */
namespace QuateLin.ViewModels
{
    using Common;
    using Common.Log;
    using Common.Resources;
    using Common.Wpf.Mvvm;
    using Entities;
    using CommonServiceLocator;
    using Options;
    using Prism.Interactivity.InteractionRequest;
    using ReactiveUI;
    using Settings;
    using System;
    using System.Reactive;
    using System.Windows.Forms;

    public class DBSelectionViewModel : PopupWindowViewModel, IDBSelectionViewModel
    {
        /// <summary>
        /// Supplies the settings in Configure and persists them again in Select.
        /// </summary>
        private readonly IDatabaseService _settingsService;

        /// <summary>
        /// Held between Configure and Select, which changes only its Database value before saving
        /// it back.
        /// </summary>
        private SettingsModel _settings;

        public InteractionRequest<INotification> NotificationRequest { get; private set; }

        public ReactiveCommand<DatabaseType, Unit> SelectCommand { get; private set; }

        /// <summary>
        /// Only the service is resolved here; the request, settings and command are created later
        /// in Configure.
        /// </summary>
        public DBSelectionViewModel()
        {
            _settingsService = ServiceLocator.Current.GetInstance<IDatabaseService>();
        }

        public override void Configure(object viewModelInfo)
        {
            NotificationRequest = new InteractionRequest<INotification>();

            _settings = _settingsService.GetSettings();

            SelectCommand = ReactiveCommand.Create<DatabaseType>(type => Select(type));

            OnInitialized();
        }

        private void Select(DatabaseType type)
        {
            // Resolved by the enum's name, so DatabaseType.PT4 looks up the HookBase registered
            // under "PT4". This call sits outside the try, so a failed lookup is not logged or
            // caught here.
            var installer = ServiceLocator.Current.GetInstance<HookBase>(type.ToString());

            try
            {
                var isCancelled = false;

                var warning = new CheckContext
                {
                    Title = CommonResourceManager.Instance.GetResourceString(RS.DBSelectionInstallDB)
                };

                warning.SetButtons(MessageBoxButtons.OKCancel);
                warning.SetOkAction(() => installer.Install());
                // The lambda captures the local flag so the check after Raise can tell whether the
                // user cancelled the install prompt.
                warning.SetCancelAction(() => isCancelled = true);

                // A false result from Validate means the user is asked first, with OK running
                // Install. A true result installs at once with no prompt.
                if (!installer.Validate(warning))
                {
                    var notification = new DialogNotification(warning);

                    NotificationRequest.Raise(notification);

                    // Cancelling returns before the save, so the settings and the open window stay
                    // as they were.
                    if (isCancelled)
                    {
                        return;
                    }
                }
                else
                {
                    installer.Install();
                }
            }
            catch (Exception ex) 
            {
                // An error from Validate or Install is logged and the method returns, leaving the
                // settings unchanged and the window open.
                LogProvider.Log.Error(this, $"Error installing database: {type}", ex);
                return;
            }

            // Reached after a direct install or after the prompt closed without the cancel action
            // having run.
            _settings.Database = type;
            _settingsService.SaveSettings(_settings);

            if (type == DatabaseType.PT4)
            {
                InstallRDTifNeeded();
            }
            else if (type == DatabaseType.HM2)
            {
                InstallRDSifNeeded();
            }

            LogProvider.Log.Info(this, $"Selected database '{type}'.");

            OnClosed();
        }

        private void InstallRDTifNeeded()
        {
            var patcher = ServiceLocator.Current.GetInstance<IPatcher>();

            // The two checks are independent, so the user may see both prompts one after another.
            // A No answer does nothing more.
            if (!patcher.IsRDTRecordListManagerRegistered())
            {
                var confirmation = new CheckContext
                {
                    Title = CommonResourceManager.Instance.GetResourceString(RS.DBSelectionRDTInstall),
                    Notification = CommonResourceManager.Instance.GetResourceString(RS.DBSelectionRDTInstallNotification)
                };

                confirmation.SetButtons(MessageBoxButtons.YesNo);
                confirmation.SetYesAction(() => patcher.ReregisterRDTRecordListManager());

                var notification = new DialogNotification(confirmation);
                NotificationRequest.Raise(notification);
            }

            if (!patcher.IsRDTDataRecordingRegistered())
            {
                var confirmation = new CheckContext
                {
                    Title = CommonResourceManager.Instance.GetResourceString(RS.DBSelectionRDTRegister),
                    Notification = CommonResourceManager.Instance.GetResourceString(RS.DBSelectionRDTRegisterNotification)
                };

                confirmation.SetButtons(MessageBoxButtons.YesNo);
                confirmation.SetYesAction(() => patcher.RegisterRDTDataRecording());

                var notification = new DialogNotification(confirmation);
                NotificationRequest.Raise(notification);
            }
        }

        private void InstallRDSifNeeded()
        {
            var updater = ServiceLocator.Current.GetInstance<IUpdater>();

            // An existing registration skips the prompt entirely.
            if (updater.IsRDSRegistered())
            {
                return;
            }

            var confirmation = new CheckContext
            {
                Title = CommonResourceManager.Instance.GetResourceString(RS.DBSelectionRDSRegister),
                Notification = CommonResourceManager.Instance.GetResourceString(RS.DBSelectionRDSRegisterNotification)
            };

            confirmation.SetButtons(MessageBoxButtons.YesNo);
            confirmation.SetYesAction(() => updater.RegisterRDS());

            var notification = new DialogNotification(confirmation);

            NotificationRequest.Raise(notification);
        }
    }
}
