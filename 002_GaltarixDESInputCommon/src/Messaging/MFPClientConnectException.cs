/*
 * Connection-specific MFPClientException. Its constructor passes the cause to the base and also
 * keeps its own copy, which the overridden Cause returns.
 */
namespace Galtarix.DES.Input.Common.Messaging{
	[System.Serializable]
	public class MFPClientConnectException : MFPClientException
	{
		private System.Exception cause;

		public override System.Exception Cause
		{
			get
			{
				return cause;
			}
		}

        public MFPClientConnectException() : base()
        {
        }

        public MFPClientConnectException(string message) : base(message)
        {
        }


        public MFPClientConnectException(string message, System.Exception cause) : base(message,cause)
		{
			this.cause = cause;
		}
	}
}
