using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using fi6000NS.SDK.Device;
using Galtarix.DES.Input.Common;
using Galtarix.DES.Input.Common.Messaging;
using Galtarix.DES.Input.Common.Messaging.Protocol;
using Galtarix.DES.Input.Common.Messaging.Queue;
using Galtarix.DES.Input.Common.Model;
using Galtarix.DES.Input.Common.Model.Shortcut;
using Galtarix.DES.Input.Common.Scan;
using Galtarix.DES.Input.Common.Scan.Controller;
using Galtarix.DES.Input.Pelvitia;
using Galtarix.DES.Input.Pelvitia.Controller;
using Galtarix.Stubs.DesServer;
using Xunit;
using Settings = Galtarix.DES.Input.Common.Properties.Settings;
using Shortcut = Galtarix.DES.Input.Common.Model.Shortcut.Shortcut;

namespace Galtarix.Tests.Client
{
	/// <summary>
	/// Starts the DES server stand-in on 127.0.0.1 and a free port with a copy of its data file, and
	/// starts the client library against it as the plug-in does.
	/// </summary>
	public sealed class DesFixture : IDisposable
	{
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "galtarix-client-" + Guid.NewGuid().ToString("N"));
		public readonly string DataFile;
		public readonly int Port;
		public DesServer Server;

		public DesFixture()
		{
			Directory.CreateDirectory(Dir);
			DataFile = Path.Combine(Dir, "desserver-data.xml");
			File.Copy(Path.Combine(Path.GetDirectoryName(typeof(DesServer).Assembly.Location), "desserver-data.xml"), DataFile);
			// Binding port 0 lets the system choose a free loopback port; the probe is stopped at
			// once so the server can bind that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint) probe.LocalEndpoint).Port;
			probe.Stop();
			StartServer();
			// Settings.Default is shared by the whole process, so these writes reach every later
			// use in the library; the 1 s retry interval is shorter than the 1.5 s pauses the
			// queue test makes.
			Settings s = Settings.Default;
			s.DesServerHost = "127.0.0.1";
			s.DesServerPort = Port;
			s.DesServerProtocol = 0;
			s.DesServerCommTimeoutSecs = 5;
			s.MessageRetryIntervalSecs = 1;
			s.ProfileRefreshIntervalSecs = 3600;
			s.UserListRefreshIntervalSecs = 3600;
			s.LicenseCheckIntervalSecs = 300;
			s.Server_Culture = "en-US";
			// Base and queue folders are both the fixture folder, which is why StopServer and the
			// queue test look under Dir/req_queue/queue.
			s.BaseDir = s.QueueBaseDir = Dir;
			ApplicationResources.Instance.DeviceId = "00-11-22-33-44-55";
			// Startup runs with the working directory set to the fixture folder, so any relative
			// path it resolves lands there; the previous directory is put back afterwards.
			string cwd = Environment.CurrentDirectory;
			Environment.CurrentDirectory = Dir;
			ApplicationResources.Instance.Startup();
			Environment.CurrentDirectory = cwd;
		}

		/// <summary>Stops the server once the queue has delivered what it holds (a request cut off mid-answer would hang the queue).</summary>
		public void StopServer()
		{
			// The queue folder holds one file per pending request (the queue test counts two after
			// adding two), so an empty folder means everything was delivered; WaitFor fails the
			// test if that takes more than 15 s.
			WaitFor(s => Directory.GetFiles(Path.Combine(Dir, "req_queue", "queue")).Length == 0);
			Server.Stop();
		}

		public void StartServer()
		{
			// A restart builds a new DesServer over the same data file and store; LoggedOut is
			// carried over, so a logout count taken before a restart can still be compared with
			// one taken after it.
			DesServer old = Server;
			Server = new DesServer(DataFile, Path.Combine(Dir, "store"));
			if (old != null)
			{
				Server.LoggedOut.AddRange(old.LoggedOut);
			}
			Server.Start(Port);
		}

		/// <summary>Waits up to 15 s until the condition holds on the server's records.</summary>
		public void WaitFor(Func<DesServer, bool> condition)
		{
			// Server is read again on each check, so a wait that spans StartServer looks at the
			// new server; the lock is the same one the tests take when they read LoggedOut.
			Func<bool> check = () => { lock (Server.Sync) { return condition(Server); } };
			// 150 tries, 100 ms apart, make the 15 s; the check runs once more so the assert
			// reports the state at the end.
			for (int i = 0; i < 150 && !check(); i++)
			{
				Thread.Sleep(100);
			}
			Assert.True(check());
		}

		public void Dispose()
		{
			// The library is shut down first, then the server, and last the folder that holds the
			// library's queue.
			ApplicationResources.Instance.Shutdown();
			Server.Stop();
			Directory.Delete(Dir, true);
		}

		/// <summary>A device stand-in with its own scan folder and the sample pages in its feeder.</summary>
		public StandInHost NewHost()
		{
			// Each host gets its own GUID-named folder, so hosts from different tests never share
			// feeder or scan pages.
			string dir = Path.Combine(Dir, Guid.NewGuid().ToString("N"));
			StandInHost host = new StandInHost(Path.Combine(dir, "feeder"), Path.Combine(dir, "scan"));
			Directory.CreateDirectory(host.FeederDir);
			// The sample pages come from a feeder folder beside the test assembly; the job tests
			// expect two of them, parts 1 and 2.
			foreach (string page in Directory.GetFiles(Path.Combine(Path.GetDirectoryName(typeof(DesFixture).Assembly.Location), "feeder")))
			{
				File.Copy(page, Path.Combine(host.FeederDir, Path.GetFileName(page)));
			}
			return host;
		}
	}

	public class ClientTests : IClassFixture<DesFixture>
	{
		private readonly DesFixture fx;
		private readonly ApplicationResources app = ApplicationResources.Instance;

		public ClientTests(DesFixture fx)
		{
			this.fx = fx;
		}

		[Fact]
		public void PingFollowsTheServerAndTheLicenceIsRefused()
		{
			Assert.True(app.PingServer);
			// Refusal and unreachability look different: with the server up IsLicensed is false,
			// while after Reset with the server down it throws ServerOperationException.
			Assert.False(app.IsLicensed);
			Assert.Null(app.LicenseChecker.LicensedIpAddress);
			fx.StopServer();
			try
			{
				Assert.False(app.PingServer);
				Assert.False(app.ServerConnectionOk);
				app.LicenseChecker.Reset();
				Assert.Throws<ServerOperationException>(() => app.IsLicensed);
			}
			finally
			{
				// Restarting in finally keeps a failed assert from leaving the later tests without
				// a server.
				fx.StartServer();
			}
			Assert.True(app.PingServer);
		}

		[Fact]
		public void ProfileCarriesGlobalShortcutsAndFlagsRefreshesAndSurvivesARestart()
		{
			Profile profile = app.Profile;
			// The status of the profile fetched live is kept so it can be compared after each
			// restart.
			Profile.Status ok = profile.ProfileStatus;
			Assert.Equal(new[] { "Archive", "Invoices" }, profile.Shortcuts.Select(s => s.DisplayValue));
			Assert.True(profile.HasCoversheet && profile.HasSendToMe && profile.HasSendToInbox);
			// Shortcuts[1] is Invoices, by the order asserted above, and its first field is Dept.
			IndexField dept = profile.Shortcuts[1].IndexFields[0];
			Assert.Equal(IndexField.DataType.STRING, dept.GetDataType);
			Assert.True(dept.Required && dept.MustMatchValueChoice);

			// A restart reads the saved profile; with the server down it still has shortcuts and flags.
			fx.StopServer();
			try
			{
				// Clearing ProfileData makes the next Profile read start over, as after an
				// application restart; with the server down the profile comes from the saved copy
				// and carries another status.
				app.ProfileData = null;
				profile = app.Profile;
				Assert.NotEqual(ok, profile.ProfileStatus);
				Assert.Equal(2, profile.Shortcuts.Length);
				Assert.True(profile.HasCoversheet && profile.HasSendToMe && profile.HasSendToInbox);
			}
			finally
			{
				fx.StartServer();
			}
			// A restart with the server up: the server answers that the saved profile is current, and its flags stay.
			app.ProfileData = null;
			// With the server up, the status matches the one from the live fetch again.
			profile = app.Profile;
			Assert.Equal(ok, profile.ProfileStatus);
			Assert.True(profile.HasCoversheet && profile.HasSendToMe && profile.HasSendToInbox);

			string original = File.ReadAllText(fx.DataFile);
			try
			{
				// The edit turns Inbox off and writes a Contracts shortcut ahead of Archive.
				File.WriteAllText(fx.DataFile, original.Replace("sendToInbox=\"true\"", "sendToInbox=\"false\"")
					.Replace("<shortcut name=\"Archive\"", "<shortcut name=\"Contracts\" display=\"Contracts\" /><shortcut name=\"Archive\""));
				// The write time is moved a minute ahead so it differs from the previous one even
				// when both writes fall within the same second.
				File.SetLastWriteTimeUtc(fx.DataFile, DateTime.UtcNow.AddMinutes(1));
				app.ProfileData.Reset();
				profile = app.Profile;
				// Contracts was written before Archive in the file but comes back between Archive
				// and Invoices.
				Assert.Equal(new[] { "Archive", "Contracts", "Invoices" }, profile.Shortcuts.Select(s => s.DisplayValue));
				Assert.False(profile.HasSendToInbox);
			}
			finally
			{
				// The original text is written back with a time two minutes ahead, later than the
				// edited one, and Reset makes the next read take it again.
				File.WriteAllText(fx.DataFile, original);
				File.SetLastWriteTimeUtc(fx.DataFile, DateTime.UtcNow.AddMinutes(2));
				app.ProfileData.Reset();
			}
		}

		[Fact]
		public void LoginGivesPersonalAndGroupShortcutsAndLogoutReachesTheServer()
		{
			// A wrong password fails and leaves no one logged in; logging in as "alice" succeeds,
			// and the name then reads "Alice".
			Assert.False(app.Login("Alice", "wrong"));
			Assert.False(app.LoggedIn);
			Assert.True(app.Login("alice", "alice-pw"));
			Assert.Equal("Alice", app.CurrentlyLoggedInUserName);
			// The session cookie of the login reply is in the shared jar that the job and send calls use.
			Assert.Contains(app.CookieJar.GetCookies(new Uri("http://127.0.0.1:" + fx.Port + "/KFS/axis2/services/StartJobService")).Cast<Cookie>(), c => c.Name == "JSESSIONID");
			Shortcut[] shortcuts = app.PersonalAndGroupShortcuts();
			Assert.IsType<PersonalShortcut>(shortcuts[0]);
			Assert.IsType<GroupShortcut>(shortcuts[1]);
			Assert.Equal("Count", shortcuts[0].IndexFields[0].Name);
			int logouts;
			// Alice's earlier logouts are counted first, because LoggedOut keeps those of earlier
			// tests and restarts; the wait below looks for one more than this.
			lock (fx.Server.Sync)
			{
				logouts = fx.Server.LoggedOut.Count(u => u == "Alice");
			}
			app.Logout();
			Assert.False(app.LoggedIn);
			Assert.Null(app.CurrentlyLoggedInUserName);
			// Logout returns before the server has recorded it, so the test waits on the server's
			// records.
			fx.WaitFor(s => s.LoggedOut.Count(u => u == "Alice") > logouts);
		}

		[Fact]
		public void AChangedServerHostIsSavedAndEverySettingComesBackAfterAReload()
		{
			Settings s = Settings.Default;
			// A snapshot of every setting by name, so that after the reload it can be checked that
			// saving changed only host and port.
			Dictionary<string, object> before = s.Properties.Cast<SettingsProperty>().ToDictionary(p => p.Name, p => s[p.Name]);
			try
			{
				app.DesServerHost = "localhost";
				app.DesServerPort = fx.Port + 1;
				app.UpdateConfiguration();
				// Reload reads the saved values back, so the asserts check what
				// UpdateConfiguration wrote, not what is in memory.
				s.Reload();
				Assert.Equal("localhost", s.DesServerHost);
				Assert.Equal(fx.Port + 1, s.DesServerPort);
				// BaseDir, QueueBaseDir, the intervals and all the others keep their values.
				Assert.All(before.Where(b => b.Key != "DesServerHost" && b.Key != "DesServerPort"), b => Assert.Equal(b.Value, s[b.Key]));
			}
			finally
			{
				// The fixture's address is restored and saved again, so the saved settings point
				// back at the running server.
				app.DesServerHost = "127.0.0.1";
				app.DesServerPort = fx.Port;
				app.UpdateConfiguration();
			}
		}

		[Fact]
		public void UserNamesAreValidatedAndListed()
		{
			// Validation ignores case and returns the stored spelling; an unknown name gives null,
			// and Users lists the three names in this order.
			Assert.Equal("Bob", app.ValidateUser("BOB"));
			Assert.Null(app.ValidateUser("nobody"));
			Assert.Equal(new[] { "Alice", "Bob", "Carol" }, app.Users);
		}

		[Fact]
		public void IndexFieldsAndScanSettingsOfAShortcut()
		{
			Shortcut invoices = app.Profile.Shortcuts.Single(s => s.ShortcutName == "Invoices");
			IList<IndexField> fields = app.GetIndexFields(invoices);
			Assert.Equal(new[] { "Dept", "Amount" }, fields.Select(f => f.Name));
			Assert.Equal(IndexField.DataType.FLOAT, fields[1].GetDataType);
			Assert.Equal(new[] { "ColorMode=2", "DDPIH=200" }, app.GetScanSettings(invoices).Select(s => s.Name + "=" + s.Value));

			// PersonalAndGroupShortcuts needs a login; index 1 is the group shortcut, as the login
			// test asserts.
			Assert.True(app.Login("Alice", "alice-pw"));
			Shortcut sales = app.PersonalAndGroupShortcuts()[1];
			Assert.Equal("Urgent", app.GetIndexFields(sales).Single().Name);
			Assert.Equal("3", app.GetScanSettings(sales).Single().Value);
			app.Logout();
		}

		[Fact]
		public void IndexFieldValidatorsCheckTypeRequiredRangeLengthAndChoices()
		{
			Assert.True(app.Login("Alice", "alice-pw"));
			// The fields of the global and the personal and group shortcuts are collected while
			// logged in; the validation below runs after the logout, on the field objects already
			// fetched.
			List<IndexField> fields = app.Profile.Shortcuts.SelectMany(s => s.IndexFields).Concat(app.PersonalAndGroupShortcuts().SelectMany(s => s.IndexFields)).ToList();
			app.Logout();
			Func<string, string, string> check = (name, text) =>
			{
				// check gives "ok" or the failure reason key, so each assert names exactly the
				// outcome it expects.
				IndexFieldValidator.Result r = IndexFieldValidatorFactory.Instance.NewIndexFieldValidator(fields.Single(f => f.Name == name)).Validate(text);
				return r.Valid ? "ok" : r.FailureReasonKey;
			};
			Assert.Equal("ok", check("Count", "5"));
			// Count accepts "5" but rejects "007" as an int, "12" as out of range and a blank as a
			// missing value.
			Assert.Equal(IndexFieldFailureReasonKey.InvalidIntValue, check("Count", "007"));
			Assert.Equal(IndexFieldFailureReasonKey.OutOfRange, check("Count", "12"));
			Assert.Equal(IndexFieldFailureReasonKey.RequiredValue, check("Count", " "));
			Assert.Equal("ok", check("Dept", "IT"));
			// "Sales" fails on its length, while "QA" fails for not being one of the choices.
			Assert.Equal(IndexFieldFailureReasonKey.MaxLengthExceeded, check("Dept", "Sales"));
			Assert.Equal(IndexFieldFailureReasonKey.MustMatchChoice, check("Dept", "QA"));
			Assert.Equal("ok", check("Amount", "12.5"));
			Assert.Equal(IndexFieldFailureReasonKey.InvalidFloatValue, check("Amount", "abc"));
			Assert.Equal(IndexFieldFailureReasonKey.OutOfRange, check("Amount", "20000"));
			Assert.Equal("ok", check("Urgent", ""));
			Assert.Equal(IndexFieldFailureReasonKey.InvalidBooleanValue, check("Urgent", "yes"));
			Assert.Equal("ok", check("Received", "12/31/2020"));
			// A date with a time of day is not accepted as a date value.
			Assert.Equal(IndexFieldFailureReasonKey.InvalidDateValue, check("Received", "12/31/2020 10:30"));
		}

		[Fact]
		public void QueuedRequestsAreDeliveredOnceTheServerIsUpAlsoAfterARestart()
		{
			// The queue folder is the one StopServer watches, under the library's QueueBaseDir.
			string queueDir = Path.Combine(app.QueueBaseDir.FullName, "req_queue");
			Assert.True(app.Login("Bob", "bob-pw"));
			// Bob's logout is made while the server is down, so it stays in the queue: after 1.5
			// s, longer than the 1 s retry interval, the server still has no record of it, and
			// only after the restart does it arrive.
			fx.StopServer();
			app.Logout();
			Thread.Sleep(1500);
			lock (fx.Server.Sync)
			{
				Assert.DoesNotContain("Bob", fx.Server.LoggedOut);
			}
			fx.StartServer();
			fx.WaitFor(s => s.LoggedOut.Contains("Bob"));

			// A job started before the server stopped: its queued parts are accepted by the restarted server.
			StartJob(new CoversheetShortcut("Cover Sheet", "Cover Sheet"));
			IUserScanJob job = PelvitiaUserScanJobManager.Instance.CurrentUserScanJob;
			string jobId = app.CurrentScanJobId;
			// Scan runs while the server is up and Done while it is down; the wait then needs the
			// restarted server to show the job closed with both pages.
			job.Scan();
			fx.StopServer();
			job.Done();
			Thread.Sleep(1500);
			fx.StartServer();
			fx.WaitFor(s => s.Jobs.ContainsKey(jobId) && s.Jobs[jobId].Closed && s.Jobs[jobId].Pages.Count == 2);

			// Requests left on disk by an earlier run are found and delivered at the next start.
			fx.WaitFor(s => Directory.GetFiles(Path.Combine(queueDir, "queue")).Length == 0);
			// With the library shut down, a separate FileRequestQueue on the same folder writes
			// two requests, as an earlier run would leave them; the following Startup has to find
			// and deliver them.
			app.Shutdown();
			MfpUserLogoutRequest left = new MfpUserLogoutRequest();
			left.UserName = "Carol";
			FileRequestQueue earlier = new FileRequestQueue(new DirectoryInfo(queueDir));
			earlier.Add(left);
			earlier.Add(new MfpPingRequest());
			Assert.Equal(2, Directory.GetFiles(Path.Combine(queueDir, "queue")).Length);
			app.Startup();
			fx.WaitFor(s => s.LoggedOut.Contains("Carol") && Directory.GetFiles(Path.Combine(queueDir, "queue")).Length == 0);
			// A Size of 0 shows that the library's own count agrees with the emptied folder.
			Assert.Equal(0, app.RequestQueue.Size);
		}

		/// <summary>Starts a scan job for the destination as the plug-in's job manager does, on a new device stand-in.</summary>
		private StandInHost StartJob(Shortcut destination)
		{
			// A new host per job starts with an empty scan folder, so the final GetImageFiles
			// check sees only this job's pages.
			StandInHost host = fx.NewHost();
			PelvitiaApplicationResources.Instance.ExporterHost = host;
			PelvitiaApplicationResources.Instance.ScanBatchSettings = ScanSettings.GetScanBatchSettings(destination);
			PelvitiaUserScanJobManager.Instance.CreateNewCurrentUserScanJob(destination);
			return host;
		}

		/// <summary>
		/// A scan job as the plug-in joins it (its job manager and jobs on the device stand-in, a tracking
		/// listener on the job) for the built-in destinations, which get their scan settings from the server.
		/// </summary>
		[Theory]
		[InlineData("sendToMe", "sendToInbox", false)]
		[InlineData("sendToInbox", "sendToInbox", false)]
		[InlineData("coversheet", "submitRequest", false)]
		[InlineData("sendToMe", null, true)]
		public void AScanJobSendsItsPagesClosesTheJobAndIsTrackedOrIsDroppedWhenCancelled(string kind, string service, bool cancel)
		{
			// The cover sheet is sent from the main menu, logged off.
			string user = kind == "coversheet" ? null : "Alice";
			// A cover sheet runs with no one logged in; the other kinds log Alice in, and the
			// assert fails if that login fails.
			Assert.True(user == null || app.Login(user, "alice-pw"));
			// Send to Me goes to Alice's own inbox and Send to Inbox to Bob's, which the server
			// job's InboxUser shows below.
			Shortcut destination = kind == "sendToMe" ? new SendToMeShortcut("Send to Me", "Send to Me") { InboxUserName = "Alice" }
				: kind == "sendToInbox" ? new SendToInboxShortcut("Send to Inbox", "Send to Inbox") { InboxUserName = "Bob" }
				: (Shortcut) new CoversheetShortcut("Cover Sheet", "Cover Sheet");
			StandInHost host = StartJob(destination);
			IUserScanJob job = PelvitiaUserScanJobManager.Instance.CurrentUserScanJob;
			string jobId = app.CurrentScanJobId;
			// The listener joins the job through its constructor; no reference to it is kept.
			new DocTrackerScanJobListener(job, new ScanJobTracker(jobId, app.CurrentlyLoggedInUserName, destination));
			job.Scan();
			if (cancel)
			{
				job.Cancel();
				// A cancelled job has to be dropped by the server, recorded as an unsuccessful SE
				// event and leave no folder in the server's store.
				fx.WaitFor(s => s.DroppedJobs.Contains(jobId) && s.Tracking.Any(t => t.JobId == jobId && t.EventType == "SE" && !t.Successful));
				Assert.False(Directory.Exists(Path.Combine(fx.Dir, "store", jobId)));
			}
			else
			{
				job.Done();
				// Seven tracking events for two pages: one SPS, SPE pair per page, placed between
				// JS, SS and SE as the sequence below shows.
				fx.WaitFor(s => s.Jobs.ContainsKey(jobId) && s.Jobs[jobId].Closed && s.Tracking.Count(t => t.JobId == jobId) == 7);
				DesJob serverJob = fx.Server.Jobs[jobId];
				Assert.Equal(service, serverJob.Service);
				Assert.Equal(user, serverJob.UserName);
				Assert.Equal(kind == "sendToInbox" ? "Bob" : user, serverJob.InboxUser);
				Assert.Equal(new[] { 1, 2 }, serverJob.Pages.Select(p => p.Part));
				// The server's bitonal setting for these destinations makes the pages TIFF.
				Assert.All(serverJob.Pages, p => Assert.EndsWith(".tiff", p.File));
				Assert.Equal(new[] { "JS", "SS", "SPS", "SPE", "SPS", "SPE", "SE" }, fx.Server.Tracking.Where(t => t.JobId == jobId).Select(t => t.EventType));
			}
			// Done or cancelled, the job leaves no page files in the host's scan folder.
			Assert.Empty(host.GetImageFiles());
			if (user != null)
			{
				app.Logout();
			}
		}

		/// <summary>A scan job to a personal shortcut sends the values of its index fields with every page, past an empty entry in the list.</summary>
		[Fact]
		public void AScanJobToAPersonalShortcutSendsItsIndexFieldValues()
		{
			Assert.True(app.Login("Alice", "alice-pw"));
			Shortcut expenses = app.PersonalAndGroupShortcuts()[0];
			// Count is given the long 5L and reaches the server as the text "5".
			expenses.IndexFields[0].Value = 5L;
			// A null entry is appended to the field list; the job has to pass over it and still
			// send Count.
			expenses.IndexFields = new List<IndexField>(expenses.IndexFields) { null };
			StartJob(expenses);
			IUserScanJob job = PelvitiaUserScanJobManager.Instance.CurrentUserScanJob;
			string jobId = app.CurrentScanJobId;
			job.Scan();
			job.Done();
			fx.WaitFor(s => s.Jobs.ContainsKey(jobId) && s.Jobs[jobId].Closed && s.Jobs[jobId].Pages.Count == 2);
			// Every page carries the shortcut's destination name together with Count's value.
			Assert.All(fx.Server.Jobs[jobId].Pages, p => Assert.Equal("Alice Expenses|5", p.Destination + "|" + p.IndexFields["Count"]));
			app.Logout();
		}

		[Fact]
		public void TheScanCompleteScreensDataDescribesItselfAlsoWithoutJobInfo()
		{
			// With null job info ToString still works, and in this case both parts print as [].
			Assert.Equal("Destination: [], ScanJobInfo: []", new ScanCompleteData(null, new CoversheetShortcut("Cover Sheet", "Cover Sheet")).ToString());
		}
	}
}
