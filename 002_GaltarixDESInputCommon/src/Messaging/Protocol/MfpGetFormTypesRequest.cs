using System;

namespace Galtarix.DES.Input.Common.Messaging.Protocol
{
	/// <summary> 
	/// Message to DES Server for getting the formtypes.
	/// </summary> 
	[Serializable] 
	public class MfpGetFormTypesRequest : MfpQueryRequest 
	{
		/// <summary>
		/// Both default to empty strings, not null, so an unset request carries empty values.
		/// </summary>
		private string dataStoreName = ""; 
		private string backendId = "";
		//---------------------------------------------------------------------

		/// <summary>
		/// Gets or sets the back end id
		/// </summary>
		public virtual String BackendId
		{
			get { return backendId; }
			set { this.backendId = value; }
		}

		/// <summary>
		/// Gets or sets the docStore name
		/// </summary>
		public virtual String DataStoreName
		{
			get { return dataStoreName; }
			set { this.dataStoreName = value; }
		}

	}
}
