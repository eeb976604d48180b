using System;

namespace Galtarix.DES.Input.Common.Messaging
{
	/// <summary>
	/// The server answered with an error result code. RetryOk tells whether sending again may help.
	/// </summary>
	[Serializable]
	public class ServerOperationException : MFPClientException
	{
		private bool retryOk;

		public ServerOperationException(string message) : base(message)
		{
		}

		public bool RetryOk
		{
			get { return retryOk; }
			set { retryOk = value; }
		}
	}

	/// <summary>
	/// The server answered that this device holds no licence (result code 5).
	/// </summary>
	[Serializable]
	public class DeviceNotLicensedException : MFPClientException
	{
		public DeviceNotLicensedException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// The web service answered with a SOAP fault.
	/// </summary>
	[Serializable]
	public class WebServiceException : MFPClientException
	{
		private bool retryOk;

		public WebServiceException(string message, Exception cause) : base(message, cause)
		{
		}

		public bool RetryOk
		{
			get { return retryOk; }
			set { retryOk = value; }
		}
	}
}
