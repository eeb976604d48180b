/*
 * Fetches the index field definitions for a shortcut from the GetIndexFieldsService web service.
 * InvokeWebService casts the request to MfpGetIndexFieldsRequest and builds the generated request
 * with GetWSRequest. It then calls getIndexFields and turns the reply into an
 * MfpGetIndexFieldsResponse through GetResponse, which converts each returned field with
 * GetIndexFields. The overrides give the base class the service path, URL and millisecond timeout
 * of the client built in the constructor.
 */
using System;
using System.Collections.Generic;
using Galtarix.DES.Input.Common.Messaging.Protocol;
using Galtarix.DES.Input.Common.Model.Shortcut;
using log4net;

namespace Galtarix.DES.Input.Common.Messaging.WebServices
{
	public class GetIndexFieldsWSRequestSender : BaseWSRequestSender
	{
		private static ILog logger = log4net.LogManager.GetLogger(typeof(GetIndexFieldsWSRequestSender));

		private const string GetIndexFieldsServicePath = "GetIndexFieldsService";
		private Galtarix.DES.Input.Common.GetIndexFieldsService.GetIndexFieldsServiceWse getIndexFieldsService;


		public GetIndexFieldsWSRequestSender()
		{
			getIndexFieldsService = new Galtarix.DES.Input.Common.GetIndexFieldsService.GetIndexFieldsServiceWse();
			// Requests MTOM message encoding from the WSE client for every call it makes.
			getIndexFieldsService.RequireMtom = true;
		}

		protected override string Url
		{
			get { return getIndexFieldsService.Url; }
			set { getIndexFieldsService.Url = value; }
		}

		protected override int CommTimeoutSecs
		{
			get { return getIndexFieldsService.Timeout / 1000; }
			// The client stores milliseconds, so 15 seconds becomes 15000 and 1500 ms reads back
			// as 1.
			set { getIndexFieldsService.Timeout = value * 1000; }
		}

		protected override MfpServerResponse InvokeWebService(MfpRequest request)
		{
			MfpGetIndexFieldsRequest getIndexFieldsRequest = (MfpGetIndexFieldsRequest)request;
			
			Galtarix.DES.Input.Common.GetIndexFieldsService.WscIndexFieldsRequest wscIndexFieldsRequest = GetWSRequest(getIndexFieldsRequest);
			Galtarix.DES.Input.Common.GetIndexFieldsService.WscIndexFieldsResponse wscResponse = getIndexFieldsService.getIndexFields(wscIndexFieldsRequest);
			Galtarix.DES.Input.Common.Messaging.Protocol.MfpServerResponse response = GetResponse(wscResponse);
			logger.Debug("Response result code = " + response.ResultCode);
			return response;
		}

		private MfpGetIndexFieldsResponse GetResponse(Galtarix.DES.Input.Common.GetIndexFieldsService.WscIndexFieldsResponse getIndexFieldsResponse)
		{
			// IndexFields starts as an empty list, so callers get a list rather than null on
			// failure or when the server sends no fields.
			MfpGetIndexFieldsResponse response = new MfpGetIndexFieldsResponse();

			response.IndexFields = new List<IndexField>();

			response.ResultCode = getIndexFieldsResponse.resultCode;
			// RetryOk is always null here, unlike the other senders, which copy retryOk from their
			// reply.
			response.RetryOk = null;
			if (getIndexFieldsResponse.resultCode == 0)
			{
				if (getIndexFieldsResponse.indexFields != null)
					response.IndexFields = GetIndexFields(getIndexFieldsResponse.indexFields);
			}
			else
			{
				// On a non-zero result code the error message is copied and logged only when
				// present; otherwise ResultCode alone marks the failure.
				if (getIndexFieldsResponse.errorMessage != null)
				{
					response.ErrorMessage = getIndexFieldsResponse.errorMessage;
					logger.Error("Error in getIndexFields WS: " + getIndexFieldsResponse.errorMessage);
				}
			}
			
			return response;
		}

		private List<IndexField> GetIndexFields(Galtarix.DES.Input.Common.GetIndexFieldsService.WscIndexField[] wsIndexFields)
		{
			List<IndexField> indexFields = new List<IndexField>();

			if (wsIndexFields != null)
			{
				for (int i = 0; i < wsIndexFields.Length; i++)
				{
					// Each wire field is mapped one to one. A null options array becomes an empty
					// one, so an IndexField built here never gets null options.
					IndexField.DataType dataType = IndexField.DataTypeFromString(wsIndexFields[i].dataType);
					string name = wsIndexFields[i].name;
					bool required = wsIndexFields[i].required;
					string value = wsIndexFields[i].value;
					String[] options = new string[0];
					if (wsIndexFields[i].options != null)
						options = wsIndexFields[i].options;
					String min = wsIndexFields[i].min;
					String max = wsIndexFields[i].max;
					bool hidden = wsIndexFields[i].hidden;
					String displayName = wsIndexFields[i].displayName;
					String width = wsIndexFields[i].width;
					String scale = wsIndexFields[i].scale;
					bool forceMatch = wsIndexFields[i].forceMatch;
					bool batchClassIndexField = wsIndexFields[i].batchClassIndexField;
					bool documentClassIndexField = wsIndexFields[i].documentClassIndexField;

					IndexField indexField = new IndexField(name, required, dataType, options, forceMatch,
						value, min, max, hidden, displayName, width, scale,
						batchClassIndexField, documentClassIndexField);

					indexFields.Add(indexField);
				}
			}

			return indexFields;
		}


		private Galtarix.DES.Input.Common.GetIndexFieldsService.WscIndexFieldsRequest GetWSRequest(MfpGetIndexFieldsRequest request)
		{
			Galtarix.DES.Input.Common.GetIndexFieldsService.WscIndexFieldsRequest wscRequest = new Galtarix.DES.Input.Common.GetIndexFieldsService.WscIndexFieldsRequest();
			wscRequest.jobId = request.JobId;
			wscRequest.wscClientId = request.DeviceId;
			wscRequest.wscClientIp = request.DeviceIp;
			wscRequest.userName = request.UserName;

			// With no password, encryptedPassword is left unset; otherwise the base class's
			// encrypt produces it.
			if (request.Password != null)
				wscRequest.encryptedPassword = encrypt(request.Password);

			wscRequest.backendId = request.BackendId;
			wscRequest.dataStoreName = request.DataStoreName;
			wscRequest.formTypeId = request.FormTypeId;
			wscRequest.shortcutName = request.ShortcutName;
			// Convert.ToInt32 yields the enum's underlying number, which is sent with its
			// Specified flag always true.
			wscRequest.shortcutTypeOrdinal = Convert.ToInt32(request.ShortcutType);
			wscRequest.shortcutTypeOrdinalSpecified = true;

			return wscRequest;
		}

		protected override string GetServicePath()
		{
			return GetIndexFieldsServicePath;
		}

	}
}
