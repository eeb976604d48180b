/*
 * Turns an MfpGetScanSettingsRequest into a scan-settings web service call and maps the reply into
 * an MfpGetScanSettingsResponse. The base class's SendRequest runs CheckSettings first, which
 * reads and updates Url and CommTimeoutSecs through the overrides here, and then calls
 * InvokeWebService.
 */
using System;
using Galtarix.DES.Input.Common.Messaging.Protocol;
using Galtarix.DES.Input.Common.RetrieveScanSettingsService;
using log4net;
using Galtarix.DES.Input.Common.Model.Shortcut;

namespace Galtarix.DES.Input.Common.Messaging.WebServices
{
	/// <summary> 
	/// Sends MfpGetScanSettingsResponse to WS.
	/// </summary> 
    public class RetrieveScanSettingsWSRequestSender : BaseWSRequestSender
	{
		private RetrieveScanSettingsServiceWse scanSettingsService;
		private static ILog logger = LogManager.GetLogger(typeof(RetrieveScanSettingsWSRequestSender));
        private const string RetrieveScanSettingsServicePath = "RetrieveScanSettingsService";

		public RetrieveScanSettingsWSRequestSender()
		{
            scanSettingsService = new RetrieveScanSettingsServiceWse();
            // This proxy does not require MTOM; unlike the coversheet sender, no image bytes go
            // out in this call.
            scanSettingsService.RequireMtom = false;
		}

		protected override string Url
		{
			get { return scanSettingsService.Url; }
			set { scanSettingsService.Url = value; }
		}

		protected override int CommTimeoutSecs
		{
			// The proxy keeps its timeout in milliseconds, and integer division drops the
			// remainder. For example, 30500 ms reads as 30 s, so CheckSettings sees no change
			// against a configured 30.
			get { return scanSettingsService.Timeout / 1000; }
			set { scanSettingsService.Timeout = value * 1000; }
		}


		protected override MfpServerResponse InvokeWebService(MfpRequest request)
        {
			MfpGetScanSettingsResponse response = new MfpGetScanSettingsResponse();

			// Any other request type makes this cast throw InvalidCastException.
			MfpGetScanSettingsRequest req = (MfpGetScanSettingsRequest) request;

            RetrieveScanSettingsService.WscRetrieveScanSettingsRequest wsRequest
                = new RetrieveScanSettingsService.WscRetrieveScanSettingsRequest();
            wsRequest.wscClientId = request.DeviceId;
            wsRequest.shortcutName = req.ShorcutName;
			// The numeric type is sent as its decimal text; for example, 3 becomes "3".
			wsRequest.shortcutTypeOrdinal = Convert.ToString(req.ShorcutType);
			wsRequest.userName = req.UserName;
			if (request.Password != null) 
			{
				// The password is encrypted with the base class's shared key and is set only when
				// present.
				wsRequest.encryptedPassword = encrypt(request.Password);
			}

			logger.Debug("Begining getScanSettings call.");

            WscRetrieveScanSettingsResponse wscResponse = scanSettingsService.getScanSettings(wsRequest);

			logger.Debug("Competed getScanSettings call.");

			if (wscResponse.settings == null) 
			{
				// A null settings array becomes an empty one, so the length log and the loop below
				// work and callers get a zero-length array instead of null.
				wscResponse.settings = new WscScanSetting[0];
			}

			logger.Debug("Response object contains " + wscResponse.settings.Length + " settings");

			response.ScanSettings = new ScanSettingVO[wscResponse.settings.Length];
			for (int i = 0; i < wscResponse.settings.Length; i++) 
			{
				logger.DebugFormat("Setting: {0}", wscResponse.settings[i].ToString());
				logger.DebugFormat("Setting name: {0}\t value: {1}", wscResponse.settings[i].name, wscResponse.settings[i].value);
                // Each name/value pair is copied in order from index i to index i.
                response.ScanSettings[i] = new ScanSettingVO(wscResponse.settings[i].name, wscResponse.settings[i].value);
			}

			logger.DebugFormat("Error message: {0} \tCode: {1}", wscResponse.errorMessage, wscResponse.resultCode);

			// The error message and result code are copied even when settings came back, so
			// callers must check ResultCode.
			response.ErrorMessage = wscResponse.errorMessage;
			response.ResultCode = wscResponse.resultCode;
			return response;
		}

		protected override string GetServicePath()
		{
            return RetrieveScanSettingsServicePath;
		}
	}
}
