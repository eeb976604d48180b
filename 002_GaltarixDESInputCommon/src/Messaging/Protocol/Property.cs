using System;

namespace Galtarix.DES.Input.Common.Messaging.Protocol
{
	/// <summary>An extra item a request may carry; requests only store and print them.</summary>
	[Serializable]
	public class Property
	{
	}
}
