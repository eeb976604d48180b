/*
 * Abstract base for query requests; adds nothing to MfpRequest.
 */
namespace Galtarix.DES.Input.Common.Messaging.Protocol{
	[System.Serializable]
	public abstract class MfpQueryRequest:MfpRequest
	{
	}
}
