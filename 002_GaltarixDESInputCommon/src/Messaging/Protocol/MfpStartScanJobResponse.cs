using System;

namespace Galtarix.DES.Input.Common.Messaging.Protocol{
	/// <summary>
	/// Message from DES Server for given JobID
	/// </summary> 
	[Serializable] 
	public class MfpStartScanJobResponse : MfpServerResponse 
	{
		/// <summary>
		/// Null until set; no default job id is assigned.
		/// </summary>
		private String jobId;

		/// <summary>
		/// Gets or sets the jobId.
		/// </summary>
		public virtual String JobId
		{
			get { return jobId;}
			set { this.jobId = value;}
		}
	}
}
