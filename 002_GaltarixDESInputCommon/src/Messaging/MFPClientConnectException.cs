namespace Galtarix.DES.Input.Common.Messaging{
	/// <summary>
	/// Stores the cause in both the base field and its own field; Cause returns this class's copy.
	/// </summary>
	[System.Serializable]
	public class MFPClientConnectException : MFPClientException
	{
		private System.Exception cause;

		public override System.Exception Cause
		{
			get
			{
				return cause;
			}
		}

        public MFPClientConnectException() : base()
        {
        }

        public MFPClientConnectException(string arg0) : base(arg0)
        {
        }


        public MFPClientConnectException(string s, System.Exception th) : base(s,th)
		{
			this.cause = th;
		}
	}
}
