/*
 * Drives the database choice through DBSelectionViewModel against services built by
 * Program.Compose. Each test then checks the outcome in those same services: which named hook
 * reports itself installed, what database the settings hold, which registrations were made and
 * whether the view closed. Choose answers every question raised with one fixed DialogResult and
 * records it in asked, so each test can read the order and kind of the questions afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App;
using App.Updates;
using CommonServiceLocator;
using Entities;
using HandHistoryImport;
using Options;
using Prism.Events;
using QuateLin.Common;
using QuateLin.Common.Resources;
using QuateLin.ViewModels;
using Settings;
using WindowTitleSync;
using Xunit;

/// <summary>
/// The database choice and the table warning, with the services as the start composes them.
/// </summary>
public class DatabaseChoiceTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test composes its own services over a
    /// fresh temporary folder. No test sees another's saved settings or installed hooks.
    /// </summary>
    private readonly ServiceContainer services = Program.Compose(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
    private readonly List<CheckContext> asked = new List<CheckContext>();
    private bool closed;

    private SettingsModel Saved => services.GetInstance<IDatabaseService>().GetSettings();

    private static string Text(string key) => CommonResourceManager.Instance.GetResourceString(key);

    private void SaveDatabase(DatabaseType type) => services.GetInstance<IDatabaseService>().SaveSettings(new SettingsModel { Database = type });

    /// <summary>
    /// Chooses the type in a configured view model whose questions are all answered the same way.
    /// </summary>
    private Exception Choose(DatabaseType type, DialogResult answer)
    {
        var viewModel = new DBSelectionViewModel();
        viewModel.Configure(null);
        viewModel.NotificationRequest.Raised += (sender, e) =>
        {
            // Each question arrives as a CheckContext in the notification's content. It is
            // recorded, then answered at once, so the command carries on as if the user had
            // clicked.
            var context = (CheckContext)e.Context.Content;
            asked.Add(context);
            context.RunAction(answer);
        };
        viewModel.Closed += (sender, e) => closed = true;
        Exception error = null;
        // A failed run reaches the test only through ThrownExceptions. The empty error handler on
        // the next line stops Rx from rethrowing it there, and subscribing is what makes the
        // command run.
        viewModel.SelectCommand.ThrownExceptions.Subscribe(ex => error = ex);
        viewModel.SelectCommand.Execute(type).Subscribe(_ => { }, _ => { });
        return error;
    }

    [Fact]
    public void ChoosingHm2InstallsItsHookSavesItAndRegistersRdsOnYes()
    {
        Assert.Null(Choose(DatabaseType.HM2, DialogResult.Yes));

        // With the tracker hook, Validate gives false once Install has run, so only the HM2 hook
        // was installed.
        Assert.False(services.GetInstance<HookBase>("HM2").Validate(new CheckContext()));
        Assert.True(services.GetInstance<HookBase>("PT4").Validate(new CheckContext()));
        Assert.Equal(DatabaseType.HM2, Saved.Database);
        // HM2 raises exactly one question, and answering Yes to it leaves RDS registered.
        Assert.Equal(Text(RS.DBSelectionRDSRegister), Assert.Single(asked).Title);
        Assert.Equal(Text(RS.DBSelectionRDSRegisterNotification), asked[0].Notification);
        Assert.True(services.GetInstance<IUpdater>().IsRDSRegistered());
        Assert.True(closed);
    }

    [Fact]
    public void ChoosingPt4WhenItsHookIsInstalledWarnsFirstAndCancelKeepsTheSettings()
    {
        // An installed PT4 hook makes its Validate false, which is the case that brings up the
        // install warning with OK and Cancel.
        services.GetInstance<HookBase>("PT4").Install();
        SaveDatabase(DatabaseType.HM2);

        Choose(DatabaseType.PT4, DialogResult.Cancel);

        var warning = Assert.Single(asked);
        Assert.Equal(Text(RS.DBSelectionInstallDB), warning.Title);
        Assert.Equal(MessageBoxButtons.OKCancel, warning.GetButtons());
        Assert.Equal(DatabaseType.HM2, Saved.Database);
        Assert.False(closed);
    }

    [Fact]
    public void ChoosingAnUnregisteredPt4AsksBothRegistrationsAndNoRegistersNothing()
    {
        SaveDatabase(DatabaseType.HM2);

        Choose(DatabaseType.PT4, DialogResult.No);

        // An unregistered PT4 asks two Yes/No questions in this order. No to both still saves PT4
        // and closes the view, but registers nothing.
        Assert.Equal(new[] { Text(RS.DBSelectionRDTInstall), Text(RS.DBSelectionRDTRegister) }, asked.Select(c => c.Title));
        Assert.All(asked, c => Assert.Equal(MessageBoxButtons.YesNo, c.GetButtons()));
        var patcher = services.GetInstance<IPatcher>();
        Assert.False(patcher.IsRDTRecordListManagerRegistered());
        Assert.False(patcher.IsRDTDataRecordingRegistered());
        Assert.Equal(DatabaseType.PT4, Saved.Database);
        Assert.True(closed);
    }

    [Fact]
    public void ADatabaseTypeWithNoInstallerFailsBeforeAnythingIsSaved()
    {
        SaveDatabase(DatabaseType.HM2);

        // No installer is registered under this type value, so resolving one throws
        // ActivationException before any question, save or close.
        Assert.IsType<ActivationException>(Choose((DatabaseType)7, DialogResult.OK));

        Assert.Empty(asked);
        Assert.Equal(DatabaseType.HM2, Saved.Database);
        Assert.False(closed);
    }

    [Fact]
    public void AFailedInstallIsNeitherSavedNorClosed()
    {
        // The test depends on this registration being the PT4 hook that the container resolves
        // afterwards.
        services.Register<HookBase>(() => new FailingHook(), "PT4");
        SaveDatabase(DatabaseType.HM2);

        // The install error does not reach ThrownExceptions, yet nothing is saved and the view
        // stays open.
        Assert.Null(Choose(DatabaseType.PT4, DialogResult.OK));

        Assert.Empty(asked);
        Assert.Equal(DatabaseType.HM2, Saved.Database);
        Assert.False(closed);
    }

    /// <summary>
    /// Validate true stands for a hook not yet installed, so no warning is asked and Install is
    /// reached, where it throws.
    /// </summary>
    private class FailingHook : HookBase
    {
        public override bool Validate(CheckContext context) => true;

        public override void Install() => throw new InvalidOperationException("no access");
    }

    [Fact]
    public void PublishWarningSendsTheTextAndHandleUnlessWarningsAreDisabled()
    {
        var received = new List<RefreshPayload>();
        services.GetInstance<IEventAggregator>().GetEvent<RefreshRequestedEvent>().Subscribe(received.Add);
        var tracker = services.GetInstance<HandHistoryImporterBase>(nameof(TableWindowTracker));

        // The first warning is published. After DisableWarnings is saved, the second, with handle
        // 43, is not, so only 42 is received.
        tracker.PublishWarning(RS.DBSelectionInstallDB, (IntPtr)42);
        services.GetInstance<IDatabaseService>().SaveSettings(new SettingsModel { DisableWarnings = true });
        tracker.PublishWarning(RS.DBSelectionInstallDB, (IntPtr)43);

        var payload = Assert.Single(received);
        Assert.Equal(Text(RS.DBSelectionInstallDB), payload.Message);
        Assert.Equal((IntPtr)42, payload.WindowHandle);
    }
}
