/*
 * Exception type for client errors that keeps an optional cause in its own field and returns it
 * from the virtual Cause property; the base Exception only receives the message.
 */
namespace Galtarix.DES.Input.Common{
	[System.Serializable]
	public class MFPClientException : System.Exception
	{
		private System.Exception cause;

		virtual public System.Exception Cause{
			get {
				return cause;
			}
        }

        public MFPClientException() : base()
        {
        }

        public MFPClientException(string message) : base(message)
        {
        }

		public MFPClientException(string message, System.Exception cause):base(message)
		{
			this.cause = cause;
		}
	}
}
