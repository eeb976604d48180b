/*
 * Defines the state codes a user scan job reports, the delegate and read-only event args that
 * carry each state change, and the IUserScanJob contract. UserScanJob raises StateEventHandler
 * from NotifyStateChange with a UserScanJobEvent holding one of these codes.
 */
using Galtarix.DES.Input.Common.Model;

namespace Galtarix.DES.Input.Common.Scan.Controller
{
	/// <summary>States a user scan job reports to its listeners.</summary>
	public class UserScanJobInterface
	{
		/// <summary>
		/// The codes run from 1 to 7, and UserScanJobEvent.State carries them as a short, so a
		/// default value of 0 matches no state.
		/// </summary>
		public const short SCANNING = 1;
		public const short SCAN_FILE = 2;
		public const short SCAN_CANCELLED = 3;
		public const short SCAN_FAILED = 4;
		public const short USER_ACTION = 5;
		public const short USER_ACTION_REQUIRED = 6;
		public const short SCAN_FINISHED = 7;
	}

	public delegate void ScanJobStateEventHandler(object sender, UserScanJobEvent e);

	/// <summary>One state change of a user scan job.</summary>
	public class UserScanJobEvent : System.EventArgs
	{
		private readonly short state;
		private readonly string message;
		private readonly UserScanJobInfo userScanJobInfo;

		public UserScanJobEvent(short state, string message, UserScanJobInfo userScanJobInfo)
		{
			this.state = state;
			this.message = message;
			this.userScanJobInfo = userScanJobInfo;
		}

		public short State
		{
			get { return state; }
		}

		public string Message
		{
			get { return message; }
		}

		public UserScanJobInfo UserScanJobInfo
		{
			get { return userScanJobInfo; }
		}
	}

	public interface IUserScanJob
	{
		/// <summary>
		/// UserScanJob raises this only when a listener is attached, passing itself as the sender.
		/// </summary>
		event ScanJobStateEventHandler StateEventHandler;

		UserScanJobInfo UserScanJobInfo { get; }

		void Scan();

		void Done();

		void Cancel();
	}
}
