namespace Galtarix.DES.Input.Common{
	/// <summary>
	/// Keeps the inner exception in its own field, exposed through Cause.
	/// </summary>
	[System.Serializable]
	public class MFPClientException : System.Exception
	{
		private System.Exception th;

		virtual public System.Exception Cause{
			get {
				return th;
			}
        }

        public MFPClientException() : base()
        {
        }

        public MFPClientException(string arg0) : base(arg0)
        {
        }

		public MFPClientException(string s, System.Exception th):base(s)
		{
			this.th = th;
		}
	}
}
