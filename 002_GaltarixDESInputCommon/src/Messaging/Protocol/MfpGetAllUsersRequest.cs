using System;


namespace Galtarix.DES.Input.Common.Messaging.Protocol{
	/// <summary> 
	/// Message to DES Server for getting all Users. 
	/// </summary> 
    [Serializable] 
    public class MfpGetAllUsersRequest : MfpQueryRequest 
    {
		/// <summary>
		/// Both default to 0 and null until set; no range or null check is made here.
		/// </summary>
		private int numberLimit;
		private string afterThisUser;

		/// <summary>
		/// Gets or sets the number limit for the number of Users to be got from the server.
		/// </summary>
		public virtual int NumberLimit
		{
			get {return numberLimit;}
			set {this.numberLimit = value;}
		}

		/// <summary>
		/// Gets or sets the User for getting other Users after this User.
		/// </summary>
		public virtual string AfterThisUser
		{
			get {return afterThisUser;}
			set {this.afterThisUser = value;}
		}

	}
}
