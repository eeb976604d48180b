using System;
using Galtarix.DES.Input.Common.Model.Shortcut;

namespace Galtarix.DES.Input.Common.Messaging.Protocol
{
	/// <summary> 
	/// Message to DES Server for getting the scansettings.
	/// </summary> 
	[Serializable]
    internal class MfpGetScanSettingsRequest : MfpQueryRequest 
    {
		/// <summary>
		/// Null until set.
		/// </summary>
		private string shorcutName = null;
		/// <summary>
		/// Sent as the decimal string of this int; for example 2 becomes "2".
		/// </summary>
		private int shorcutType;

		/// <summary>
		/// Gets or sets the shorcut name
		/// </summary>
		public String ShorcutName
		{
			get { return shorcutName; }
			set { shorcutName = value; }
		}
 
		/// <summary>
		/// Gets or sets the shorcut type
		/// </summary>
		public int ShorcutType
		{
			get { return shorcutType; }
			set { this.shorcutType = value; }
		}
	}
}
