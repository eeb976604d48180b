/*
 * Runs the device plug-in's modal screens from PanelUser scripts. Each test queues the screens it
 * expects, runs one blocking call (ShowExporter, ShowDialog or a scan controller), then checks the
 * result it returns, the screens seen, the image files left on the host and what the fixture's
 * server recorded. The constructor gives each test a fresh host and long auto-logout and
 * scan-complete timeouts, which single tests lower so that a timeout fires within the test.
 * Dispose logs out and puts back the panel's Yes/No words. Tests that stop the server start it
 * again in a finally block. Server-side effects are polled with fx.WaitFor rather than checked at
 * once.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using fi6000NS.SDK.Device;
using fi6000NS.SDK.Export;
using Galtarix.DES.Input.Common;
using Galtarix.DES.Input.Common.Model;
using Galtarix.DES.Input.Common.Model.Shortcut;
using Galtarix.DES.Input.Pelvitia;
using Galtarix.DES.Input.Pelvitia.Controller;
using Galtarix.DES.Input.Pelvitia.UI.Controls;
using Galtarix.DES.Input.Pelvitia.UI.Dialogs;
using Galtarix.DES.Input.Pelvitia.UI.Forms;
using Galtarix.Tests.Client;
using Xunit;
using static Galtarix.Tests.Plugin.PanelUser;
using Action = Galtarix.DES.Input.Common.Model.ScanCompleteData.Action;
using Shortcut = Galtarix.DES.Input.Common.Model.Shortcut.Shortcut;

namespace Galtarix.Tests.Plugin
{
	/// <summary>
	/// The device plug-in (001) on the device stand-in and the DES server stand-in. Screens are
	/// driven as a person at the panel would; the licence stand-in refuses, so the jobs behind the
	/// licence check start at the screens the check leads to.
	/// </summary>
	public class PluginTests : IClassFixture<DesFixture>, IDisposable
	{
		/// <summary>
		/// One fixture instance is shared by every test of this class, so its server and its job
		/// tables carry over between tests.
		/// </summary>
		private readonly DesFixture fx;
		/// <summary>
		/// These are process-wide singletons, so any setting a test changes stays for later tests
		/// unless that test puts it back.
		/// </summary>
		private readonly ApplicationResources app = ApplicationResources.Instance;
		private readonly PelvitiaApplicationResources pelvitia = PelvitiaApplicationResources.Instance;
		private readonly StandInHost host;
		// The index field screen sets the panel's Yes/No words in the shared validator factory.
		private readonly string localizedTrue = IndexFieldValidatorFactory.Instance.LocalizedTrue, localizedFalse = IndexFieldValidatorFactory.Instance.LocalizedFalse;

		public PluginTests(DesFixture fx)
		{
			this.fx = fx;
			// A new host for each test keeps one test's feeder pages and image files away from the
			// next.
			host = fx.NewHost();
			pelvitia.ExporterHost = host;
			// Both timeouts are set high so that no screen times out while a script is still
			// playing; the tests of timeouts lower them again.
			pelvitia.AutoLogoutTime = 60000;
			pelvitia.ScanCompleteTimeout = 60000;
		}

		/// <summary>
		/// xUnit calls Dispose after each test, so a test that ended while still logged on does not
		/// leave the next one starting logged on.
		/// </summary>
		public void Dispose()
		{
			if (app.LoggedIn) app.Logout();
			IndexFieldValidatorFactory.Instance.LocalizedTrue = localizedTrue;
			IndexFieldValidatorFactory.Instance.LocalizedFalse = localizedFalse;
		}

		[Fact]
		public void PluginLoadsByNameAndItsEntryScreenExitsOrChangesTheServerHost()
		{
			// Initialize is called before any other exporter call, and Release closes it at the
			// end of the test.
			DESClientExporter exporter = new DESClientExporter();
			exporter.Initialize();
			Assert.Equal("DES", exporter.GetName());
			string mail, error;
			// Any user name and password are accepted here; the test only needs the exporter past
			// Authenticate.
			Assert.True(exporter.Authenticate("someone", "pw", out mail, out error));

			// The host dialog's first OK is pressed with the non-numeric port "x". The same action
			// then enters a valid port and a host and presses OK again, so the dialog must still
			// be open after the first press.
			PanelUser user = new PanelUser()
				.On<EntryForm>(f => Press(f, "serverHostButton"))
				.On<SelectHostDialog>(d => { Find<TextBox>(d, "port").Text = "x"; Press(d, "okButton"); Find<TextBox>(d, "port").Text = fx.Port.ToString(); Find<TextBox>(d, "host").Text = "localhost"; Press(d, "okButton"); })
				.On<EntryForm>(f => Press(f, "exitButton"));
			Assert.Equal(ExporterResult.ResultFinish, user.Run(() => exporter.ShowExporter(host, 60000)));
			// The chosen host is kept in the shared resources, so it is set back and the
			// configuration is written again to leave the setting as it was before.
			Assert.Equal("localhost", app.DesServerHost);
			app.DesServerHost = "127.0.0.1";
			app.UpdateConfiguration();
			exporter.Release();
		}

		[Fact]
		public void LicenceIsRefusedRetryAsksAgainAndCancelLeavesTheExporter()
		{
			// A refused licence shows the retry dialog. Retry brings the same dialog type back,
			// and Cancel leaves the exporter with ResultFinish.
			PanelUser user = new PanelUser()
				.On<EntryForm>(f => Press(f, "launchDesButton"))
				.On<RetryMessageDialog>(d => { Assert.Contains("license", Find<Label>(d, "messageLabel").Text); Press(d, "retryButton"); })
				.On<RetryMessageDialog>(d => Press(d, "cancelButton"));
			Assert.Equal(ExporterResult.ResultFinish, user.Run(() => new DESClientExporter().ShowExporter(host, 60000)));
			// Seen holds the type names of the screens in the order they were acted on. This
			// proves that Retry led to a second retry dialog and not to some other screen.
			Assert.Equal(new[] { "EntryForm", "RetryMessageDialog", "RetryMessageDialog" }, user.Seen);

			// Left alone, the retry message times out and the device learns that the session was cut.
			PanelUser idle = new PanelUser().On<EntryForm>(f => Press(f, "launchDesButton")).On<RetryMessageDialog>(d => { });
			// The empty step still counts as played, so Run's final check passes, although nothing
			// was pressed and the 500 passed to ShowExporter lets the dialog time out.
			Assert.Equal(ExporterResult.Cancelled, idle.Run(() => new DESClientExporter().ShowExporter(host, 500)));
		}

		[Fact]
		public void SettingsDialogChecksItsNumbers()
		{
			// The setting is shared, so it is saved here and restored at the end of the test.
			int timeout = app.Scancomplete_Timeout;
			PanelUser user = new PanelUser()
				.On<UserSettingsDialog>(d => { Find<TextBox>(d, "scancomplete").Text = "0"; Press(d, "okButton"); Find<TextBox>(d, "scancomplete").Text = "45"; Press(d, "okButton"); });
			Assert.Equal(DialogResult.OK, user.Run(() => new UserSettingsDialog().ShowDialog()));
			Assert.Equal(45, app.Scancomplete_Timeout);
			app.Scancomplete_Timeout = timeout;
		}

		[Fact]
		public void DeviceSystemLogGetsErrorsAndWarningsOnceTheDeviceIsInitialised()
		{
			// The configuration file is read from the test assembly's folder; the checks below
			// depend on that configuration writing to the console.
			log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(Path.GetDirectoryName(typeof(PluginTests).Assembly.Location), "log4net.config")));
			log4net.ILog log = log4net.LogManager.GetLogger("PanelTest");
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			// Console output is redirected so that the log lines can be searched once logging is
			// done.
			Console.SetOut(output);
			try
			{
				// An error logged while the device is not initialised must not reach the output.
				app.DeviceInitialized = false;
				log.Error("before start");
				app.DeviceInitialized = true;
				log.Error("paper jam");
				log.Warn("toner low");
				log.Info("just info");
			}
			finally
			{
				// Console output is restored in finally, so a throwing log call cannot leave later
				// tests writing into the StringWriter.
				Console.SetOut(console);
			}
			string text = output.ToString();
			// Errors and warnings are expected with their level word, the code and the logger
			// name; Info lines are never expected.
			Assert.Contains("ERROR E1DE0000 PanelTest - paper jam", text);
			Assert.Contains("WARNING E1DE0000 PanelTest - toner low", text);
			Assert.DoesNotContain("before start", text);
			Assert.DoesNotContain("just info", text);
		}

		[Fact]
		public void MainMenuLogsOnShowsThePersonalMenuWithHelpAndLogsOff()
		{
			PanelUser user = new PanelUser()
				.On<MainMenuForm>(f =>
				{
					// The texts of the visible shortcut buttons are compared in panel order here,
					// before logon.
					Assert.Equal(new[] { "Log On", "Send to Inbox", "Cover Sheet", "Archive", "Invoices" }, ButtonTexts(f));
					Press(f, "logonButton");
				})
				// A refused entry leaves the same dialog on top with its message.
				.On<LogOnDialog>(d => Press(d, "okButton"))
				.On<LogOnDialog>(d =>
				{
					// The first OK is pressed with both fields empty, which must give this
					// message.
					Assert.Equal("Username required.", Find<Label>(d, "messageLabel").Text);
					Find<TextBox>(d, "userNameTextBox").Text = "Alice";
					Find<TextBox>(d, "passwordTextBox").Text = "wrong";
					Press(d, "okButton");
				})
				.On<LogOnDialog>(d =>
				{
					Assert.Equal("Login failed.", Find<Label>(d, "messageLabel").Text);
					Find<TextBox>(d, "passwordTextBox").Text = "alice-pw";
					Press(d, "okButton");
				})
				.On<PersonalMainMenuForm>(p =>
				{
					// These texts are compared sorted, so only which buttons are visible matters
					// and not their order.
					Assert.Equal(new[] { "Archive", "Cover Sheet", "Invoices", "My expenses", "Sales orders", "Send to Inbox", "Send to Me" }, ButtonTexts(p).OrderBy(t => t));
					Assert.Equal("Logged on as Alice", Find<Label>(p, "authenticationStatusLabel").Text);
					Press(p, "desHelpButton");
				})
				.On<HelpDialog>(h => { Assert.Equal("Help Capture new document and deliver to your inbox.", Find<Label>(h, "titleLabel").Text); Press(h, "okButton"); })
				.On<PersonalMainMenuForm>(p => Press(p, "logonButton"))
				.On<MainMenuForm>(f => Press(f, "exitButton"));
			Assert.Equal(DialogResult.OK, user.Run(() => new MainMenuForm().ShowDialog()));
			Assert.False(app.LoggedIn);
			// The server learns of the log-off on its own schedule, so the test polls for it.
			fx.WaitFor(server => server.LoggedOut.Contains("Alice"));
		}

		[Fact]
		public void PersonalMenuShowsGroupShortcutsOfTheSameNameFromTwoGroups()
		{
			PanelUser user = new PanelUser()
				.On<MainMenuForm>(f => Press(f, "logonButton"))
				.On<LogOnDialog>(d =>
				{
					Find<TextBox>(d, "userNameTextBox").Text = "Bob";
					Find<TextBox>(d, "passwordTextBox").Text = "bob-pw";
					Press(d, "okButton");
				})
				.On<PersonalMainMenuForm>(p =>
				{
					// The menu must be usable when it first shows.
					Assert.True(p.Enabled);
					// Both group shortcuts named "Sales orders" are shown, and the one from the
					// second group carries the "(export)" suffix.
					Assert.Equal(new[] { "Archive", "Cover Sheet", "Invoices", "Sales orders", "Sales orders (export)", "Send to Inbox", "Send to Me" }, ButtonTexts(p).OrderBy(t => t));
					Press(p, "logonButton");
				})
				.On<MainMenuForm>(f => Press(f, "exitButton"));
			Assert.Equal(DialogResult.OK, user.Run(() => new MainMenuForm().ShowDialog()));
		}

		[Fact]
		public void ExitWithQueuedDocumentsAsksFirstAndInactivityLogsOut()
		{
			// With the server stopped, the queued requests stay queued, so exit has something to
			// warn about.
			fx.Server.Stop();
			try
			{
				// One request is taken by the consumer, which keeps retrying it; the other waits.
				app.RequestQueue.Add(new DES.Input.Common.Messaging.Protocol.MfpUserLogoutRequest { UserName = "Bob" });
				app.RequestQueue.Add(new DES.Input.Common.Messaging.Protocol.MfpUserLogoutRequest { UserName = "Carol" });
				PanelUser user = new PanelUser()
					.On<MainMenuForm>(f => Press(f, "exitButton"))
					.On<ConfirmationDialog>(c => { Assert.Matches(@"^There are \d+ documents? in the queue\.", Find<Label>(c, "messageLabel").Text); Press(c, "cancelButton"); })
					.On<MainMenuForm>(f => Press(f, "exitButton"))
					.On<ConfirmationDialog>(c => Press(c, "okButton"));
				Assert.Equal(DialogResult.OK, user.Run(() => new MainMenuForm().ShowDialog()));

				// After a declined exit the menu still times out when left alone (and asks once more).
				pelvitia.AutoLogoutTime = 1500;
				PanelUser declined = new PanelUser()
					.On<MainMenuForm>(f => Press(f, "exitButton"))
					.On<ConfirmationDialog>(c => Press(c, "cancelButton"))
					.On<MainMenuForm>(f => { })
					.On<ConfirmationDialog>(c => { });
				// After a declined exit and two empty steps, the menu is expected to end with
				// Abort.
				Assert.Equal(DialogResult.Abort, declined.Run(() => new MainMenuForm().ShowDialog()));
			}
			finally
			{
				// The server starts again even if an assertion above fails, because later tests
				// need it.
				fx.StartServer();
			}
			// Once the server is back, both queued log-off requests must reach it.
			fx.WaitFor(server => server.LoggedOut.Contains("Bob") && server.LoggedOut.Contains("Carol"));

			pelvitia.AutoLogoutTime = 500;
			// The logon dialog is left open with no input; with the 500 auto-logout the whole menu
			// is expected to end with Abort.
			PanelUser idle = new PanelUser().On<MainMenuForm>(f => Press(f, "logonButton")).On<LogOnDialog>(d => { });
			Assert.Equal(DialogResult.Abort, idle.Run(() => new MainMenuForm().ShowDialog()));
		}

		[Fact]
		public void ShortcutOnTheMainMenuFirstChecksTheLicence()
		{
			// Pressing a shortcut goes first to the licence check. Its refusal shows the retry
			// dialog, and Cancel returns to the menu.
			PanelUser user = new PanelUser()
				.On<MainMenuForm>(f => Press(f, "Archive"))
				.On<RetryMessageDialog>(d => Press(d, "cancelButton"))
				.On<MainMenuForm>(f => Press(f, "exitButton"));
			user.Run(() => new MainMenuForm().ShowDialog());
			// No image file means that no scan started.
			Assert.Empty(host.GetImageFiles());
		}

		[Fact]
		public void ScanJobValidatesIndexFieldsPreviewsRotatesDeletesAddsPagesAndFinishes()
		{
			Shortcut invoices = app.Profile.Shortcuts.First(s => s.DisplayValue == "Invoices");
			int jobs = fx.Server.Jobs.Count;
			PanelUser user = new PanelUser()
				.On<IndexFieldDialog>(d =>
				{
					// Scan is pressed with the required Dept field empty; the error comes back as
					// a message key.
					Press(d, "scanButton");
					Assert.Equal("validation_detailed_message_field_required", Find<IndexFieldControl>(d, "Dept").DetailedErrorMessage);
					Find<IndexFieldControl>(d, "Dept").IndexFieldValue = "HR";
					Find<IndexFieldControl>(d, "Amount").IndexFieldValue = "abc";
					Press(d, "scanButton");
					Assert.Equal("validation_detailed_message_invalid_float", Find<IndexFieldControl>(d, "Amount").DetailedErrorMessage);
					Find<IndexFieldControl>(d, "Amount").IndexFieldValue = "12.5";
					// Help is opened and closed to show that the same index field dialog comes
					// back with the values already entered.
					Press(d, "desHelpButton");
				})
				.On<HelpDialog>(h => Press(h, "okButton"))
				.On<IndexFieldDialog>(d => Press(d, "scanButton"))
				.On<ScanCompleteForm>(f =>
				{
					// The feeder gives two pages.
					Assert.Equal("2 new page(s)", Find<Label>(f, "newPagesScannedLabel").Text);
					Press(f, "nextPageButton");
					Assert.Equal("2 / 2", Find<Label>(f, "navigationPageCount").Text);
					Press(f, "previousPageButton");
					Press(f, "rotateRight90Button");
					// After the rotate, the first image file on the host is expected to be wider
					// than it is high. The using block closes the file so the form can still
					// change it.
					using (var page = System.Drawing.Image.FromFile(host.GetImageFiles()[0])) Assert.True(page.Width > page.Height);
					// Deleting asks for confirmation before the form comes back with one page.
					Press(f, "deletePageButton");
				})
				.On<ConfirmationDialog>(c => Press(c, "okButton"))
				.On<ScanCompleteForm>(f =>
				{
					Assert.Equal("1 / 1", Find<Label>(f, "navigationPageCount").Text);
					Press(f, "addPagesButton");
				})
				.On<ScanCompleteForm>(f =>
				{
					// One page was kept after the delete and two more were scanned, so the total
					// is 1 + 2 = 3.
					Assert.Equal("3 page(s) total", Find<Label>(f, "totalPagesScannedLabel").Text);
					Press(f, "finishJobButton");
				});
			ScanJobUIController.Result result = user.Run(() => Scan(invoices));
			Assert.Equal(Action.FinishJob, result.Action);
			// Finishing the job takes its image files off the host.
			Assert.Empty(host.GetImageFiles());
			// The server must hold a closed job with the three pages, each with Dept "HR".
			fx.WaitFor(server => server.Jobs.Values.Any(j => j.Closed && j.Pages.Count == 3 && j.Pages.All(p => p.IndexFields["Dept"] == "HR")));
		}

		[Fact]
		public void SendToInboxAsksForTheUserKeepsItForTheNewJobAndCancelDropsTheJob()
		{
			PanelUser user = new PanelUser()
				.On<SelectUserDialog>(d =>
				{
					Find<TextBox>(d, "userNameTextBox").Text = "nobody";
					Press(d, "okButton");
				})
				.On<SelectUserDialog>(d =>
				{
					// An unknown user name keeps the dialog open with this message.
					Assert.Equal("No user select", Find<Label>(d, "messageLabel").Text);
					Find<TextBox>(d, "userNameTextBox").Text = "carol";
					Press(d, "okButton");
				})
				.On<ScanCompleteForm>(f => Press(f, "newJobButton"))
				.On<SelectUserDialog>(d => { Assert.Equal("Carol", Find<TextBox>(d, "userNameTextBox").Text); Press(d, "okButton"); })
				.On<ScanCompleteForm>(f => Press(f, "cancelButton"));
			// The dropped-job count is taken before the run, so that exactly one more job can be
			// expected to be dropped.
			int dropped = fx.Server.DroppedJobs.Count;
			ScanJobUIController.Result result = user.Run(() => Scan(new SendToInboxShortcut("Send to Inbox", "Send to Inbox")));
			Assert.Equal(Action.Cancel, result.Action);
			// The first job closes for the chosen user with two pages, and the cancelled second
			// job is dropped.
			fx.WaitFor(server => server.Jobs.Values.Any(j => j.Closed && j.InboxUser == "Carol" && j.Pages.Count == 2) && server.DroppedJobs.Count == dropped + 1);
		}

		[Fact]
		public void EmptyFeederOffersRetryAndTheJobCanOnlyBeCancelled()
		{
			// The feeder is emptied, so the scan finds no pages.
			foreach (string page in Directory.GetFiles(host.FeederDir)) File.Delete(page);
			PanelUser user = new PanelUser()
				.On<RetryMessageDialog>(d => { Assert.Contains("(Code=0x", Find<Label>(d, "messageLabel").Text); Press(d, "retryButton"); })
				.On<RetryMessageDialog>(d => Press(d, "cancelButton"))
				.On<ScanCompleteForm>(f => { Assert.False(Find<Button>(f, "finishJobButton").Enabled); Press(f, "cancelButton"); });
			Assert.Equal(Action.Cancel, user.Run(() => Scan(new CoversheetShortcut("Cover Sheet", "Cover Sheet"))).Action);
		}

		[Fact]
		public void LowStorageRefusesTheJob()
		{
			PanelUser user = new PanelUser()
				.On<ErrorMessageDialog>(d => { Assert.Equal("Drive Storage Low", Find<Label>(d, "titleLabel").Text); Press(d, "cancelButton"); });
			// The storage check of the LowStorage subclass always fails, so the job must stop at
			// the error dialog.
			ScanJobUIController.Result result = user.Run(() => new LowStorage(new CoversheetShortcut("Cover Sheet", "Cover Sheet")).ScanJobsWithUI());
			Assert.False(result.IsSuccess);
			Assert.Empty(host.GetImageFiles());
		}

		[Fact]
		public void LostServerIsReportedAtFinishAndTheScanCompleteTimeoutFinishesTheJob()
		{
			// The number of closed jobs is taken before the run, so the two jobs added by this
			// test can be counted.
			int closed = Closed();
			PanelUser user = new PanelUser()
				.On<ScanCompleteForm>(f => { fx.Server.Stop(); Assert.False(app.PingServer); Press(f, "finishJobButton"); })
				.On<WarningMessageDialog>(w => { Assert.Equal("Connection lost.", Find<Label>(w, "messageLabel").Text); Press(w, "cancelButton"); });
			try
			{
				// The job still ends with FinishJob after the lost-connection warning.
				Assert.Equal(Action.FinishJob, user.Run(() => Scan(new CoversheetShortcut("Cover Sheet", "Cover Sheet"))).Action);
			}
			finally
			{
				fx.StartServer();
			}
			// The short scan-complete timeout lets the left-alone form end the job on its own.
			pelvitia.ScanCompleteTimeout = 500;
			PanelUser idle = new PanelUser().On<ScanCompleteForm>(f => { });
			Assert.Equal(Action.ReturnToMainMenuLoggedOffTimeout, idle.Run(() => Scan(new CoversheetShortcut("Cover Sheet", "Cover Sheet"))).Action);
			// The job whose finish was queued while the server was down, and the one that timed out.
			fx.WaitFor(server => Closed() == closed + 2);
		}

		/// <summary>Runs a shortcut's scan jobs as the main menu does once the licence check is behind it.</summary>
		private ScanJobUIController.Result Scan(Shortcut shortcut)
		{
			// The batch settings are taken from the shortcut before the controller starts, since
			// the controller is built with only the shortcut and null.
			pelvitia.ScanBatchSettings = ScanSettings.GetScanBatchSettings(shortcut);
			return new ScanJobUIController(shortcut, null).ScanJobsWithUI();
		}

		private int Closed()
		{
			// The count is taken under the Sync lock the server exposes, because WaitFor polls it
			// while the server is running.
			lock (fx.Server.Sync) return fx.Server.Jobs.Values.Count(j => j.Closed);
		}

		private static string[] ButtonTexts(Form menu)
		{
			// Only visible buttons are taken, in the order they sit in the shortcuts panel.
			return Find<FlowLayoutPanel>(menu, "destinationShortcutsPanel").Controls.Cast<Control>().Where(b => b.Visible).Select(b => b.Text).ToArray();
		}

		private class LowStorage : ScanJobUIController
		{
			public LowStorage(Shortcut shortcut) : base(shortcut, null) { }

			/// <summary>
			/// Always reporting too little storage sends every job down the low-storage path.
			/// </summary>
			protected override bool HasSufficientStorageSpace() { return false; }
		}
	}
}
