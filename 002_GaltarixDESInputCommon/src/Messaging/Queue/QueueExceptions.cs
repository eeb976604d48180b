using System;

namespace Galtarix.DES.Input.Common.Messaging.Queue
{
	[Serializable]
	public class RequestQueueException : MFPClientException
	{
		public RequestQueueException(string message) : base(message)
		{
		}

		public RequestQueueException(string message, Exception cause) : base(message, cause)
		{
		}
	}

	/// <summary>
	/// The consumer gave up on a request for good; the queue drops it.
	/// </summary>
	[Serializable]
	public class RequestConsumerException : MFPClientException
	{
		public RequestConsumerException(string message) : base(message)
		{
		}
	}
}
