/*
 * Base of the response types, holding a result code, error text, the device IP and an optional
 * retry permission. isError treats codes 2 and 3 as errors. BaseRequestSender reads a null RetryOk
 * as allowed in its retry loop and as not allowed in CheckResponse.
 */
using System;
using System.Text;
using Galtarix.DES.Input.Common.Model.Shortcut;
namespace Galtarix.DES.Input.Common.Messaging.Protocol
{
	[Serializable]
	public class MfpServerResponse
	{
		/// <summary> the result code is unknown because the 
		/// deviceInfo message hasn't been processed yet.
		/// </summary>
		public const int UNKNOWN_RESULT = - 1;
		private String errorMessage = "";
		private String deviceIp;
		/// <summary>
		/// Kept as a boxed int so an unset code can be told apart. ResultCode returns
		/// UNKNOWN_RESULT (-1) until the setter runs.
		/// </summary>
		private Object resultCode;
        private bool? retryOk = null;
		public virtual int ResultCode
		{
			get
			{
				return (System.Int32)(resultCode != null?resultCode:UNKNOWN_RESULT);
			}

			set
			{
				resultCode = value;
			}
		}

		public virtual String ErrorMessage
		{
			get
			{
				return errorMessage;
			}

			set
			{ errorMessage = value;
			}
		}

        public virtual String DeviceIp
        {
            get
            {
                return deviceIp;
            }

            set
            { deviceIp = value;
            }
        }

		public virtual bool? RetryOk
		{
			get
			{
				return retryOk;
			}

			set
			{
				this.retryOk = value;
			}
		}

		public bool isError()
		{
			return ResultCode == 3 || ResultCode == 2;
		}
		
		
		
		public override String ToString()
		{
			StringBuilder sb = new StringBuilder();
			if (deviceIp != null)
			{
				sb.Append("\ndeviceIp=" + deviceIp);
			}
			if (resultCode != null)
			{
				sb.Append("\nresultCode=" + resultCode);
			}
			if (errorMessage != null)
			{
				sb.Append("\nerrorMessage=" + errorMessage + "\n");
			}
			return sb.ToString();
		}
	}



}
