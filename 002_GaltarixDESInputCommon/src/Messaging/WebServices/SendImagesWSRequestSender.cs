/*
 * Uploads one part of a scanned image, with its metadata, to the SendImageService2 web service.
 * InvokeWebService attaches the shared cookie jar, builds the request with GetWSRequest, takes the
 * image and metadata bytes from GetImageAndMetadata and calls sendImage. It then maps the reply's
 * result code, retry flag and error message into an MfpServerResponse. GetWSRequest converts only
 * the first destination shortcut, through GetWscDestination and GetIndexFields, and logs each
 * field it sets. The overrides give the base class the client's service path, URL and millisecond
 * timeout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Galtarix.DES.Input.Common.Messaging.Protocol;
using Galtarix.DES.Input.Common.Model.Shortcut;
using log4net;

namespace Galtarix.DES.Input.Common.Messaging.WebServices
{
	public class SendImagesWSRequestSender : BaseWSRequestSender
	{
		private static ILog logger = log4net.LogManager.GetLogger(typeof(SendImagesWSRequestSender));

		private const string SendImageServicePath = "SendImageService2";
		private SendImageService2WseCustom sendImageService;

		public SendImagesWSRequestSender()
		{
			sendImageService = new SendImageService2WseCustom();
			sendImageService.RequireMtom = true;
		}

		protected override MfpServerResponse InvokeWebService(MfpRequest request)
		{
			// MTOM is set again on each call before the cookie container is attached. Every call
			// uses the same jar object read from ApplicationResources.Instance, so cookies the
			// server sets carry over to later calls.
			sendImageService.RequireMtom = true;
			sendImageService.CookieContainer = ApplicationResources.Instance.CookieJar;

			MfpServerResponse response;
			MfpSendImagesRequest sendImagesRequest = (MfpSendImagesRequest)request;

			Galtarix.DES.Input.Common.SendImageService2.WscSendImageRequest wscSendImageRequest = GetWSRequest(sendImagesRequest);

			// Index 0 holds the image bytes and index 1 the metadata bytes, which go to sendImage
			// as separate arguments.
			byte[][] imageAndMetadata = GetImageAndMetadata(sendImagesRequest);
			byte[] imageBytes = imageAndMetadata[0];
			byte[] metadataBytes = imageAndMetadata[1];

			Galtarix.DES.Input.Common.SendImageService2.WscResponse wscResponse = sendImageService.sendImage(wscSendImageRequest, imageBytes, metadataBytes);
			
			response = GetResponse(wscResponse);
			logger.Debug("Response result code = " + response.ResultCode);
			return response;
		}

		private MfpServerResponse GetResponse(Galtarix.DES.Input.Common.SendImageService2.WscResponse sendImagesResponse)
		{
			MfpServerResponse response = new MfpServerResponse();

			response.ResultCode = sendImagesResponse.resultCode;
			response.RetryOk = sendImagesResponse.retryOk;
			response.ErrorMessage = sendImagesResponse.errorMessage;

			return response;
		}

		private Galtarix.DES.Input.Common.SendImageService2.WscSendImageRequest GetWSRequest(MfpSendImagesRequest request)
		{
			Galtarix.DES.Input.Common.SendImageService2.WscSendImageRequest wsRequest = new Galtarix.DES.Input.Common.SendImageService2.WscSendImageRequest();
			wsRequest.wscClientId = request.DeviceId;
			wsRequest.wscClientIp = request.DeviceIp;
			wsRequest.wscClientType = request.DeviceType;
			wsRequest.jobId = request.JobId;
			// With a null password, encryptedPassword is left unset; otherwise the base class's
			// encrypt produces it.
			if (request.Password != null)
				wsRequest.encryptedPassword = encrypt(request.Password);
			wsRequest.userName = request.UserName;
			wsRequest.imageTypeSpecified = true;
			wsRequest.imageType = request.ImageType;
			wsRequest.partNumber = request.PartNumber;
			wsRequest.partNumberSpecified = true;
			// For done, cancelled and aborted, each Specified flag equals the value, so a false
			// flag is left out of the message rather than sent as false.
			wsRequest.done = request.IsDone;
			wsRequest.doneSpecified = request.IsDone;
			wsRequest.cancelled = request.Cancelled;
			wsRequest.cancelledSpecified = request.Cancelled;
			wsRequest.aborted = request.IsAborted;
			wsRequest.abortedSpecified = request.IsAborted;
			wsRequest.abortedReason = request.AbortedReason;

			logger.Debug("wsRequest.wscClientId=" + wsRequest.wscClientId);
			logger.Debug("wsRequest.wscClientIp=" + wsRequest.wscClientIp);
			logger.Debug("wsRequest.wscClientType=" + wsRequest.wscClientType);
			logger.Debug("wsRequest.jobId=" + wsRequest.jobId);
			// The password is never written to the log; a fixed mask stands in for it.
			logger.Debug("wsRequest.password=******");
			logger.Debug("wsRequest.userName=" + wsRequest.userName);
			logger.Debug("wsRequest.imageTypeSpecified=" + wsRequest.imageTypeSpecified);
			logger.Debug("wsRequest.imageType=" + wsRequest.imageType);
			logger.Debug("wsRequest.partNumber=" + wsRequest.partNumber);
			logger.Debug("wsRequest.done=" + wsRequest.done);
			logger.Debug("wsRequest.cancelled=" + wsRequest.cancelled);
			logger.Debug("wsRequest.aborted=" + wsRequest.aborted);
			logger.Debug("wsRequest.abortedReason=" + wsRequest.abortedReason);

			// An empty WscDestination is sent when the request has no destinations; when there are
			// several, only the first is used.
			Galtarix.DES.Input.Common.SendImageService2.WscDestination wscDest = new Galtarix.DES.Input.Common.SendImageService2.WscDestination();
			if (request.Destinations != null && request.Destinations.Length > 0)
			{
				Shortcut shortcut = request.Destinations[0];
				wscDest = GetWscDestination(shortcut);
				logger.Debug("wsRequest.destination.backendId = " + wscDest.backendId);
				logger.Debug("wsRequest.destination.backendType = " + wscDest.backendType);
				logger.Debug("wsRequest.destination.dataStoreName = " + wscDest.dataStoreName);
				logger.Debug("wsRequest.destination.formTypeId = " + wscDest.formTypeId);
				logger.Debug("wsRequest.destination.id = " + wscDest.id);
				// GetIndexFields always returns an array, so reading Length here cannot meet null.
				logger.Debug("wsRequest.destination.indexFields.Length = " + wscDest.indexFields.Length);
				logger.Debug("wsRequest.destination.indexFields : " + IndexFieldsToString(wscDest.indexFields));
			}
			
			wsRequest.destination = wscDest;

			return wsRequest;
		}

		private Galtarix.DES.Input.Common.SendImageService2.WscDestination GetWscDestination(Shortcut shortcut)
		{
			Galtarix.DES.Input.Common.SendImageService2.WscDestination wsDestination = new Galtarix.DES.Input.Common.SendImageService2.WscDestination();
			wsDestination.backendId = shortcut.BackendId;
			wsDestination.backendType = shortcut.BackendType;
			wsDestination.dataStoreName = shortcut.DataStoreName;
			wsDestination.formTypeId = shortcut.FormTypeId;
			wsDestination.id = shortcut.Id;
			wsDestination.shortcutName = shortcut.ShortcutName;
			// The enum's underlying number is sent as the ordinal, the reverse of the Enum.Parse
			// used when shortcuts are read from a profile.
			wsDestination.shortcutTypeOrdinal = Convert.ToInt32(shortcut.ShortcutType);
			wsDestination.shortcutTypeOrdinalSpecified = true;
			wsDestination.indexFields = GetIndexFields(shortcut.IndexFields);

			return wsDestination;
		}

		/// <summary>
		/// Builds the wire field array from the shortcut's fields. A null list gives an empty array
		/// and null entries are skipped. Each kept field sends its data type as the lower-case enum
		/// member name and its value through IndexField.GetServerDataTypeValue.
		/// </summary>
		private Galtarix.DES.Input.Common.SendImageService2.WscIndexField[] GetIndexFields(IList<IndexField> fields)
		{
			Galtarix.DES.Input.Common.SendImageService2.WscIndexField[] indexFields =
				new Galtarix.DES.Input.Common.SendImageService2.WscIndexField[0];
			if (fields != null)
			{
				// The array is sized for every entry first. For example, three fields with a null
				// in the middle fill slots 0 and 1, and the resize below trims the array to two.
				indexFields = new Galtarix.DES.Input.Common.SendImageService2.WscIndexField[fields.Count];
				int index = 0;
				foreach (IndexField field in fields)
				{
					Galtarix.DES.Input.Common.SendImageService2.WscIndexField wscIndexField =
						new Galtarix.DES.Input.Common.SendImageService2.WscIndexField();
					if (field != null)
					{
						wscIndexField.dataType = Enum.GetName(typeof(IndexField.DataType), field.GetDataType).ToLower();
						wscIndexField.name = field.Name;
						wscIndexField.value = IndexField.GetServerDataTypeValue(field.Value);
						indexFields[index] = wscIndexField;
						index++;
					}
				}
				// The array is cut to the fields filled, so it holds no trailing null slots.
				Array.Resize(ref indexFields, index);

			}

			return indexFields;
		}

		protected override string GetServicePath()
		{
			return SendImageServicePath;
		}

		protected override string Url
		{
			get { return sendImageService.Url; }
			set { sendImageService.Url = value; }
		}

		protected override int CommTimeoutSecs
		{
			get { return sendImageService.Timeout / 1000; }
			// Timeout is in milliseconds: setting 60 stores 60000, and 2500 ms reads back as 2.
			set { sendImageService.Timeout = value * 1000; }
		}

		private static String IndexFieldsToString(Galtarix.DES.Input.Common.SendImageService2.WscIndexField[] indexFields)
		{
			StringBuilder indexFieldString = new StringBuilder();

			foreach (Galtarix.DES.Input.Common.SendImageService2.WscIndexField ind in indexFields)
			{
				// Each field is written as name=value followed by a semicolon and a space, so two
				// fields give a=1; b=2; for example.
				indexFieldString.AppendFormat("{0}={1}; ", ind.name, ind.value);
			}

			return indexFieldString.ToString();
		}


	}




}
