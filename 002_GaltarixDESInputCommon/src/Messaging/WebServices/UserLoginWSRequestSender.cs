/*
 * Logs a user in through the user-login web service and turns its reply into an
 * MfpUserAuthResponse that carries the user's personal and group shortcuts. InvokeWebService
 * attaches the application-wide cookie jar, encrypts the password and calls login2 with the user
 * name and device id. GetResponse then copies the result fields and, only for a successful login,
 * hands the reply's shortcut array to GetPersonalAndGroupShortcuts, which builds each shortcut and
 * its index fields through GetIndexFields. The user name and password are stored in every shortcut
 * built. Url and CommTimeoutSecs read and write the one proxy created in the constructor, with
 * MTOM off.
 */
#pragma warning disable 1591

namespace Galtarix.DES.Input.Common.Messaging.WebServices {
    using System;
    using System.Threading;
    using Galtarix.DES.Input.Common;
    using Galtarix.DES.Input.Common.Messaging.Protocol;
    using Galtarix.DES.Input.Common.UserLoginService;
    using Galtarix.DES.Input.Common.Model.Shortcut;
    using System.Collections.Generic;

    public class UserLoginWSRequestSender: BaseWSRequestSender {

        // path after the last / of the URL
        private const String UserLoginServicePath = "UserLoginService";
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(UserLoginWSRequestSender));

        /// <summary>
        /// Created once per sender and reused by every call; its Timeout is in milliseconds.
        /// </summary>
        private UserLoginServiceWse userLoginService;

        /// <summary>
        /// Instantiates a new instance of this class.
        /// </summary>
        public UserLoginWSRequestSender() {
            this.userLoginService = new UserLoginServiceWse();
            this.userLoginService.RequireMtom = false;
        }

        protected override String Url {
            get {
                return this.userLoginService.Url;
            }
            set {
                this.userLoginService.Url = value;
            }
        }

        protected override int CommTimeoutSecs {
            get {
                // Seconds are derived by integer division, so 1500 ms reads back as 1.
                return this.userLoginService.Timeout / 1000;
            }
            set {
                this.userLoginService.Timeout = value * 1000;
            }
        }

        protected override MfpServerResponse InvokeWebService(MfpRequest request) {
            // The shared cookie jar keeps the session cookie of the login reply for the later calls.
            this.userLoginService.CookieContainer = ApplicationResources.Instance.CookieJar;
            // A request of any other type throws InvalidCastException before the service is
            // called.
            MfpUserAuthRequest userAuthRequest = (MfpUserAuthRequest)request;
            // A null password is still sent, as the encryption of an empty string; a non-null
            // password replaces it below.
            byte[] encryptedPassword = encrypt("");
            if (request.Password != null) {
                encryptedPassword = encrypt(request.Password);
            }
            WscUserLoginResponse userLoginResponse = this.userLoginService.login2(userAuthRequest.UserName, encryptedPassword, userAuthRequest.DeviceId);
            // The plain user name and password, not the encrypted bytes, are passed on so they can
            // be stored in the shortcuts.
            return this.GetResponse(userLoginResponse, userAuthRequest.UserName, userAuthRequest.Password);
        }

        /// <summary>
        ///  Gets the response to be returned by this class.
        /// </summary>
        /// <param name="userLoginResponse">the login response</param>
        /// <param name="userName">the user name</param>
        /// <param name="password">the password</param>
        /// <returns><c>MfpServerResponse</c> containing the fields returned by the login</returns>
        private MfpUserAuthResponse GetResponse(WscUserLoginResponse userLoginResponse, string userName, string password) {
            MfpUserAuthResponse response = new MfpUserAuthResponse();
            response.ResultCode = userLoginResponse.resultCode;
            // This mapping takes no retry hint from the login reply, so RetryOk is always null for
            // login.
            response.RetryOk = null;
            response.LoggedIn = userLoginResponse.userLoggedIn;
            response.CorrectCaseUserName = userLoginResponse.correctCaseUserName;

            // Shortcuts are built only when the call succeeded and the user is logged in; a result
            // of 0 with LoggedIn false falls to the error branch.
            if (userLoginResponse.resultCode == 0
                        && response.LoggedIn) {
                response.PersonalAndGroupShortcuts = this.GetPersonalAndGroupShortcuts(userLoginResponse.personalShortCuts, userName, password);
            }
            else if (userLoginResponse.errorMessage != null) {
                response.ErrorMessage = userLoginResponse.errorMessage;
                logger.Error("Error in login WS: " + userLoginResponse.errorMessage);
            }

            return response;
        }

        /// <summary>
        ///  Get the personal and group shortcuts that were returned by login
        /// </summary>
        /// <param name="wsShortcuts">the shortcuts of the login response</param>
        /// <returns><c>Shortcut[]</c> containing the personal and group shortcuts</returns>
        private Shortcut[] GetPersonalAndGroupShortcuts(WscDestination[] wsShortcuts, string userName, string password) {
            // A null shortcut array yields an empty array rather than null.
            Shortcut[] personalAndGroupShortcuts = new Shortcut[0];
            if (wsShortcuts != null) {
                // The result is index-aligned with the reply: entry idx is built from
                // wsShortcuts[idx].
                personalAndGroupShortcuts = new Shortcut[wsShortcuts.Length];
                for (int idx = 0; idx < wsShortcuts.Length; idx++) {
                    // Null strings from the reply become empty strings before they reach the
                    // shortcut constructors.
                    string backendId = wsShortcuts[idx].backendId != null ? wsShortcuts[idx].backendId : "";
                    sbyte backendType = wsShortcuts[idx].backendType;
                    string dataStoreName = wsShortcuts[idx].dataStoreName != null ? wsShortcuts[idx].dataStoreName : "";
                    string displayValue = wsShortcuts[idx].displayValue != null ? wsShortcuts[idx].displayValue : "";
                    string formTypeId = wsShortcuts[idx].formTypeId != null ? wsShortcuts[idx].formTypeId : "";
                    string id = wsShortcuts[idx].id != null ? wsShortcuts[idx].id : "";
                    string value = wsShortcuts[idx].value != null ? wsShortcuts[idx].value : "";
                    int shortcutTypeID = wsShortcuts[idx].shortcutTypeOrdinal;
                    // The ordinal is parsed as a numeric string, so ordinal 1 becomes the enum
                    // member with value 1; Enum.Parse accepts a number even when no member is
                    // defined for it.
                    Shortcut.ShortcutTypeEnum shortcutType = (Shortcut.ShortcutTypeEnum) Enum.Parse(typeof(Shortcut.ShortcutTypeEnum), Convert.ToString(shortcutTypeID));
                    string shortcutName = wsShortcuts[idx].shortcutName != null ? wsShortcuts[idx].shortcutName : "";
                    IList<IndexField> indexFields = this.GetIndexFields(wsShortcuts[idx].indexFields);

                    // Only PERSONAL gives a PersonalShortcut; every other type, including an
                    // undefined ordinal, gives a GroupShortcut.
                    if (shortcutType == Shortcut.ShortcutTypeEnum.PERSONAL) {
                        personalAndGroupShortcuts[idx] = new PersonalShortcut(backendType, id, backendId, dataStoreName,
                                    formTypeId, value, displayValue, shortcutName, shortcutType, userName, password);
                    }
                    else {
                        personalAndGroupShortcuts[idx] = new GroupShortcut(backendType, id, backendId,  dataStoreName,
                                    formTypeId, value, displayValue, shortcutName, shortcutType, userName, password);
                    }
                    // Index fields are assigned after construction, because the constructor calls
                    // above do not take them.
                    personalAndGroupShortcuts[idx].IndexFields = indexFields;
                }
            }
            return personalAndGroupShortcuts;
        }

        /// <summary>
        /// Returns the IndexFields from a WscIndexField[]
        /// </summary>
        /// <returns> a list of the index fields</returns>
        private List<IndexField> GetIndexFields(WscIndexField[] wsIndexFields) {
            // An empty list is returned when the reply has no index fields, so callers never get
            // null.
            List<IndexField> indexFields = new List<IndexField>();
            if (wsIndexFields != null) {
                for (int idx = 0; idx < wsIndexFields.Length; idx++) {
                    IndexField.DataType dataTypeForIndex = IndexField.DataTypeFromString(wsIndexFields[idx].dataType);
                    string nameForIndex = wsIndexFields[idx].name;
                    bool requiredForIndex = wsIndexFields[idx].required;
                    string valueForIndex = wsIndexFields[idx].value;
                    // Only options get a default: a null options array becomes empty, while a null
                    // name, value, min, max, display name, width or scale is passed through as
                    // null.
                    string[] optionsForIndex = new String[0];
                    if (wsIndexFields[idx].options != null) {
                        optionsForIndex = wsIndexFields[idx].options;
                    }
                    string minForIndex = wsIndexFields[idx].min;
                    string maxForIndex = wsIndexFields[idx].max;
                    Boolean hiddenForIndex = wsIndexFields[idx].hidden;
                    string displayNameForIndex = wsIndexFields[idx].displayName;
                    string widthForIndex = wsIndexFields[idx].width;
                    string scaleForIndex = wsIndexFields[idx].scale;
                    Boolean forceMatchForIndex = wsIndexFields[idx].forceMatch;
                    Boolean isBatchClassIndexForIndex = wsIndexFields[idx].batchClassIndexField;
                    Boolean isDocumentClassIndexForIndex = wsIndexFields[idx].documentClassIndexField;
                    IndexField indexField = new IndexField(nameForIndex, requiredForIndex, dataTypeForIndex, optionsForIndex, forceMatchForIndex, valueForIndex, minForIndex, maxForIndex, hiddenForIndex, displayNameForIndex, widthForIndex, scaleForIndex, isBatchClassIndexForIndex, isDocumentClassIndexForIndex);
                    indexFields.Add(indexField);
                }
            }
            return indexFields;
        }

        protected override String GetServicePath() {
            return UserLoginServicePath;
        }

    }
}

#pragma warning restore 1591
