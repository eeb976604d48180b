using Galtarix.DES.Input.Common.Model;

namespace Galtarix.DES.Input.Common.Scan.Controller
{
	/// <summary>
	/// Base of a device's scan job: it reports state changes to its listeners, and its
	/// ScanJobEventHandler sends the job to the server.
	/// </summary>
	public abstract class UserScanJob : IUserScanJob
	{
		private readonly ScanJobEventHandler scanJobEventHandler;

		public event ScanJobStateEventHandler StateEventHandler;

		protected UserScanJob(ScanJobEventHandler scanJobEventHandler)
		{
			this.scanJobEventHandler = scanJobEventHandler;
		}

		public ScanJobEventHandler ScanJobEventHandler
		{
			get { return scanJobEventHandler; }
		}

		public abstract UserScanJobInfo UserScanJobInfo { get; }

		public abstract void Scan();

		public abstract void Done();

		public abstract void Cancel();

		public abstract void Stop();

		protected void NotifyStateChange(short state, string message, UserScanJobInfo userScanJobInfo)
		{
			ScanJobStateEventHandler handler = StateEventHandler;
			if (handler != null)
			{
				handler(this, new UserScanJobEvent(state, message, userScanJobInfo));
			}
		}
	}

	/// <summary>Creates scan jobs for the logged-in user and keeps the current one.</summary>
	public abstract class AbstractUserScanJobManager
	{
		private IUserScanJob currentUserScanJob;

		public abstract IUserScanJob CreateNewUserScanJob(string username, string password, Galtarix.DES.Input.Common.Model.Shortcut.Shortcut shortcut);

		public void CreateNewCurrentUserScanJob(Galtarix.DES.Input.Common.Model.Shortcut.Shortcut shortcut)
		{
			ApplicationResources resources = ApplicationResources.Instance;
			IUserScanJob job = CreateNewUserScanJob(resources.CurrentlyLoggedInUserName, resources.CurrentlyLoggedInUserPassword, shortcut);
			lock (this)
			{
				currentUserScanJob = job;
			}
		}

		public IUserScanJob CurrentUserScanJob
		{
			get
			{
				lock (this)
				{
					return currentUserScanJob;
				}
			}
		}
	}
}
