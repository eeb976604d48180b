namespace Galtarix.DES.Input.Common
{
	/// <summary>
	/// Backend kinds of a destination sent by the server; the values match Shortcut.*_TYPE.
	/// </summary>
	public class MfpPlugin
	{
		public enum BackendType
		{
			SEND_TO_ME = 4,
			COVER_SHEET = 5,
			SEND_TO_INBOX = 7
		}
	}
}
