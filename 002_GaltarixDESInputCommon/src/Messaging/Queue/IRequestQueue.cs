using Galtarix.DES.Input.Common.Messaging.Protocol;

namespace Galtarix.DES.Input.Common.Messaging.Queue
{
	/// <summary>
	/// A persistent queue of requests that a consumer thread delivers in order.
	/// </summary>
	public interface IRequestQueue
	{
		void Add(MfpRequest request);

		void Start();

		void Stop();

		int Size { get; }
	}

	/// <summary>
	/// Takes one request off the queue. Throwing RequestConsumerException drops the request; any
	/// other exception keeps it on disk until the next start.
	/// </summary>
	public interface IRequestConsumer
	{
		void Consume(MfpRequest request);
	}
}
