using Galtarix.DES.Input.Common.Messaging.Protocol;
using log4net;
using Galtarix.DES.Input.Common.ValidateUserService;

namespace Galtarix.DES.Input.Common.Messaging.WebServices
{
	/// <summary> 
	/// Sends MfpValidateUserNameResponse to WS.
	/// </summary> 
	public class ValidateUserWSRequestSender : BaseWSRequestSender
	{
		private ValidateUserServiceWse validateUserService;
		private static ILog logger = LogManager.GetLogger(typeof(ValidateUserWSRequestSender));
		/// <summary>
		/// URL path for talking to Validate User
		/// Java Axis mumbo-jumbo. 
		/// </summary>
        private const string ValidateUserServicePath = "ValidateUserService";

		public ValidateUserWSRequestSender()
		{
			validateUserService = new ValidateUserServiceWse();
			// Called without MTOM; the request has no binary content.
			validateUserService.RequireMtom = false;
		}

		protected override string Url
		{
			get { return validateUserService.Url; }
			set { validateUserService.Url = value; }
		}

		protected override int CommTimeoutSecs
		{
			get { return validateUserService.Timeout / 1000; }
			set { validateUserService.Timeout = value * 1000; }
		}

        /// <summary>
        /// Invokes the actual sub-class web service.
        /// Called within this base class. Do not override in sub-class.
        /// </summary>
		protected override MfpServerResponse InvokeWebService(MfpRequest request)
		{
			// Only the user name and device id are sent; the password is not used here.
			WscValidateUserNameResponse response = validateUserService.validateUser(request.UserName, request.DeviceId);
			return GetResponse(response);
		}

		private MfpServerResponse GetResponse(WscValidateUserNameResponse wscResponse)
		{ 
			MfpValidateUserNameResponse result = new MfpValidateUserNameResponse();
			result.Valid = wscResponse.valid;
			result.CorrectCaseUserName = wscResponse.correctCaseUserName;
			result.ResultCode = wscResponse.resultCode;
			// Never retryable, whatever the server returns.
			result.RetryOk = false;
			// ErrorMessage stays unset on success or when the server gives no message.
			if (wscResponse.resultCode != 0 && wscResponse.errorMessage != null) 
			{
				result.ErrorMessage = wscResponse.errorMessage;
				if (wscResponse.resultCode == 7) {		// 7 = root cause is invalid user name, so DEBUG level.
					logger.Debug("Invalid user: " + wscResponse.errorMessage);
				}else {
					logger.Error("Error in validate user WS: " + wscResponse.errorMessage);
				}
			}
			return result;
		}

		protected override string GetServicePath()
		{
			return ValidateUserServicePath;
		}
	}
}
