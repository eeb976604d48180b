/*
 * Asks the ProfileService web service whether the device's profile has changed and turns the reply
 * into an MfpGetProfileResponse. GetWSRequest sends the device id and the profile id and timestamp
 * the device holds. When the request says no profile is assigned, it sends Int16.MinValue as the
 * timestamp. GetResponse classifies the reply into a ProfileState, and only when a new profile
 * arrives does GetShortcuts convert its destinations into GlobalShortcut objects, with
 * GetIndexFields converting each destination's fields. InvokeWebService ties these together and
 * logs the exchange for two of the states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galtarix.DES.Input.Common.Messaging.Protocol;
using log4net;
using Galtarix.DES.Input.Common.Model.Shortcut;

namespace Galtarix.DES.Input.Common.Messaging.WebServices
{
	public class ProfileWSRequestSender : BaseWSRequestSender
	{
		private static ILog logger = log4net.LogManager.GetLogger(typeof(ProfileWSRequestSender));

		private const string ProfileServicePath = "ProfileService";
		private Galtarix.DES.Input.Common.ProfileService.ProfileServiceWse profileService;

		public ProfileWSRequestSender()
		{
			profileService = new Galtarix.DES.Input.Common.ProfileService.ProfileServiceWse();
			profileService.RequireMtom = true;
		}

		protected override string Url
		{
			get { return profileService.Url; }
			set { profileService.Url = value; }
		}

		protected override int CommTimeoutSecs
		{
			get { return profileService.Timeout / 1000; }
			set { profileService.Timeout = value * 1000; }
		}

		protected override MfpServerResponse InvokeWebService(MfpRequest request)
		{
			// The cast throws if any other MfpRequest subtype is passed.
			MfpGetProfileRequest profileRequest = (MfpGetProfileRequest)request;

			Galtarix.DES.Input.Common.ProfileService.WscProfileRequest wscProfileRequest = GetWSRequest(profileRequest);
			Galtarix.DES.Input.Common.ProfileService.WscProfileResponse wscResponse = profileService.getProfile(wscProfileRequest);
			MfpGetProfileResponse response = GetResponse(wscResponse);


			// Logging happens when a profile came back, or when the server reports none assigned
			// while the request still held one. UseCurrent, Unknown and a repeat of NoneAssigned
			// are not logged.
			if (response.DeviceProfileState == MfpGetProfileResponse.ProfileState.ProfileReceived ||
				(response.DeviceProfileState == MfpGetProfileResponse.ProfileState.NoneAssigned && !profileRequest.NoProfileAssigned))
			{
				// Log what was sent and received in this transaction.
				logger.Debug("MfpGetProfileRequest=\n" + request);
				logger.Debug("WscProfileRequest currentProfileTimestamp=" + wscProfileRequest.currentProfileTimestamp);
				logger.Debug("MfpGetProfileResponse=\n" + response);
			}

			return response;
		}

		private MfpGetProfileResponse GetResponse(Galtarix.DES.Input.Common.ProfileService.WscProfileResponse profileResponse)
		{
			MfpGetProfileResponse response = new MfpGetProfileResponse();

			response.ResultCode = profileResponse.resultCode;
			response.RetryOk = profileResponse.retryOk;

			// Unknown remains only when the result code is non-zero; each zero-code branch below
			// sets a definite state.
			response.DeviceProfileState = MfpGetProfileResponse.ProfileState.Unknown;
			if (profileResponse.resultCode == 0)
			{
				// A timestamp means a profile was sent: its id, timestamp and shortcuts are taken
				// and the state becomes ProfileReceived.
				if (profileResponse.profileTimestamp != null)
				{
					response.ProfileId = profileResponse.profileId;
					response.ProfileTimestamp = profileResponse.profileTimestamp.Value;
					response = GetShortcuts(profileResponse, response);
					response.DeviceProfileState = MfpGetProfileResponse.ProfileState.ProfileReceived;

				}
				else
				{
					// Without a timestamp, an id alone gives UseCurrent, and no id gives
					// NoneAssigned with an empty id. Both set ProfileTimestamp to Int16.MinValue,
					// -32768, the same value GetWSRequest sends when no profile is assigned.
					if (profileResponse.profileId != null)
					{
						response.ProfileTimestamp = Int16.MinValue;
						response.ProfileId = profileResponse.profileId;
						response.DeviceProfileState = MfpGetProfileResponse.ProfileState.UseCurrent;
					}
					else
					{
						response.ProfileTimestamp = Int16.MinValue;
						response.ProfileId = "";
						response.DeviceProfileState = MfpGetProfileResponse.ProfileState.NoneAssigned;
					}
				}
			}
			else
			{
				// On failure the message is copied and logged only when the server sent one.
				if (profileResponse.errorMessage != null)
				{
					response.ErrorMessage = profileResponse.errorMessage;
					logger.Error("Error in getProfile WS: " + profileResponse.errorMessage);
				}
			}

			return response;
		}

		/// <summary>
		/// Fills Shortcuts, HasCoversheet, HasSendToMe and HasSendToInbox on the response passed in
		/// and returns that same object. With no destinations, Shortcuts stays an empty array.
		/// </summary>
		private MfpGetProfileResponse GetShortcuts(Galtarix.DES.Input.Common.ProfileService.WscProfileResponse profileResponse, MfpGetProfileResponse response)
		{
			response.Shortcuts = new GlobalShortcut[0];

			Galtarix.DES.Input.Common.ProfileService.WscDestination[] destinations = profileResponse.shortcuts;
			if (destinations != null)
			{
				List<GlobalShortcut> globalShortcutList = new List<GlobalShortcut>();
				for (int destIndex = 0; destIndex < destinations.Length; destIndex++)
				{
					// If it is a cover sheet backend type, then set the flag in the response
					// and ignore it in terms of the shortcuts.
					if ((int)MfpPlugin.BackendType.COVER_SHEET == destinations[destIndex].backendType)
					{
						// Set a flag that there is cover sheet information that needs to be traded.
						response.HasCoversheet = true;
					}
					// If it is a send to me backend type, then set the flag in the response
					// and ignore it in terms of the shortcuts.
					else if ((int)MfpPlugin.BackendType.SEND_TO_ME == destinations[destIndex].backendType)
					{
						response.HasSendToMe = true;
					}
					// If it is a send to inbox backend type, then set the flag in the response
					// and ignore it in terms of the shortcuts.
					else if ((int)MfpPlugin.BackendType.SEND_TO_INBOX == destinations[destIndex].backendType)
					{
						response.HasSendToInbox = true;
					}
					// For all other backend types.
					else
					{
						// Null strings from the wire become empty strings, so the GlobalShortcut
						// gets no null text fields.
						string backendId = destinations[destIndex].backendId ?? "";
						string dataStoreName = destinations[destIndex].dataStoreName ?? "";
						string displayValue = destinations[destIndex].displayValue ?? "";
						string formTypeId = destinations[destIndex].formTypeId ?? "";
						string id = destinations[destIndex].id ?? "";
						string value = destinations[destIndex].value ?? "";
						int shortcutTypeOrdinal = destinations[destIndex].shortcutTypeOrdinal;
						// Enum.Parse of the ordinal's decimal text gives the enum value with that
						// number, so ordinal 2 becomes the member numbered 2. A number with no
						// named member still parses without error.
						Shortcut.ShortcutTypeEnum shortcutType =
							(Shortcut.ShortcutTypeEnum)Enum.Parse(typeof(Shortcut.ShortcutTypeEnum), Convert.ToString(shortcutTypeOrdinal));
						string shortcutName = destinations[destIndex].shortcutName ?? "";
						IList<IndexField> indexFields = GetIndexFields(destinations[destIndex].indexFields);

						Galtarix.DES.Input.Common.Model.Shortcut.GlobalShortcut globalShortcut =
							new Galtarix.DES.Input.Common.Model.Shortcut.GlobalShortcut(destinations[destIndex].backendType,
								id, backendId, dataStoreName, formTypeId, value, displayValue,
								shortcutName, shortcutType);
						globalShortcut.IndexFields = indexFields;

						globalShortcutList.Add(globalShortcut);
					}
					// The array is rebuilt from the list after each destination, so after the loop
					// it holds every converted shortcut. Flag-only destinations add nothing to it.
					response.Shortcuts = globalShortcutList.ToArray();
				}
			}

			return response;
		}

		private List<IndexField> GetIndexFields(Galtarix.DES.Input.Common.ProfileService.WscIndexField[] wsIndexFields)
		{
			List<IndexField> indexFields = new List<IndexField>();

			if (wsIndexFields != null)
			{
				for (int i = 0; i < wsIndexFields.Length; i++)
				{
					IndexField.DataType dataType = IndexField.DataTypeFromString(wsIndexFields[i].dataType);
					string name = wsIndexFields[i].name;
					bool required = wsIndexFields[i].required;
					string value = wsIndexFields[i].value;
					// A null options array is replaced by an empty one; the other fields pass
					// through unchanged.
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


		private Galtarix.DES.Input.Common.ProfileService.WscProfileRequest GetWSRequest(MfpGetProfileRequest request)
		{
			Galtarix.DES.Input.Common.ProfileService.WscProfileRequest wscProfileRequest = new Galtarix.DES.Input.Common.ProfileService.WscProfileRequest();
			wscProfileRequest.wscClientId = request.DeviceId;
			wscProfileRequest.currentProfileId = request.CurrentProfileId;
			// currentProfileTimestamp is always marked as sent, so the service always receives a
			// timestamp value.
			wscProfileRequest.currentProfileTimestampSpecified = true;

			if (request.NoProfileAssigned)
			{
				// With no profile assigned, Int16.MinValue (-32768) is sent instead of the stored
				// timestamp.
				wscProfileRequest.currentProfileTimestamp = Int16.MinValue;
			}
			else
			{
				wscProfileRequest.currentProfileTimestamp = request.CurrentProfileTimestamp;
			}

			return wscProfileRequest;
		}

		protected override string GetServicePath()
		{
			return ProfileServicePath;
		}

	}
}
