using System;
using System.Text;
using Galtarix.DES.Input.Common.Model.Shortcut;

namespace Galtarix.DES.Input.Common.Messaging.Protocol{
	/// <summary> 
	/// Stub for DES Server message for sending Images to alternate destinations. 
	/// </summary> 
	[Serializable] 
	public class MfpSendImagesRequest : MfpSubmitRequest 
	{
		/// <summary>
		/// Starts empty; a null value set later is skipped by ToString.
		/// </summary>
		private Shortcut[] destinations = new Shortcut[0];
		
		/// <summary>
		/// Gets or sets the destinations.
		/// </summary>
		public virtual Shortcut[] Destinations
		{
			get { return destinations;}
			set { this.destinations = value;}
		}

		/// <summary>
		/// toString method
		/// </summary>
		public override String ToString() 
		{ 
			StringBuilder result = new StringBuilder();
			// Elements are joined with ", " and no leading newline, unlike the other fields.
			if (destinations != null)
				result.Append(String.Join<Shortcut>(", ", destinations));
			result.Append(base.ToString());
			return result.ToString();
		}
	}
}
