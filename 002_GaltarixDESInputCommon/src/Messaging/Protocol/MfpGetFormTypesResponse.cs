using System;
using Galtarix.DES.Input.Common.Model.Shortcut;

namespace Galtarix.DES.Input.Common.Messaging.Protocol
{
	/// <summary> 
	/// Message from DES Server for given FormTypeVO. 
	/// </summary> 
	[Serializable] 
	public class MfpGetFormTypesResponse : MfpServerResponse 
	{
		/// <summary>
		/// Has no default, so FormTypes is null until set, unlike the empty-array defaults of other
		/// responses.
		/// </summary>
		private FormTypeVO[] formTypes;
        
		/// <summary>
		/// Gets or sets the FormTypeVO. 
		/// </summary>
		public virtual FormTypeVO[] FormTypes
		{
			get {return formTypes;}
			set {this.formTypes = value;}
		}
    
	}
}
