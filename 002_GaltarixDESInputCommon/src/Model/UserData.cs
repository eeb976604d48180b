/*
 * Holds the user names the device may offer, fetched from the server in pages and refreshed by a
 * timer, and handles login, logout, name validation and index-field lookups. Every request goes
 * through the application's shared RequestSender. A send that returns marks the server connection
 * as OK, while IO and web failures mark it down. Login stores the credentials in
 * ApplicationResources, and GetIndexFields and Logout read them back from there, so they act for a
 * user only after a successful Login. Shared fields are read and replaced under lock (this)
 * because the timer refreshes the list on a separate thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Timers;
using Galtarix.DES.Input.Common.Messaging;
using Galtarix.DES.Input.Common.Messaging.Protocol;
using Galtarix.DES.Input.Common.Messaging.Queue;
using Galtarix.DES.Input.Common.Model.Shortcut;
using Galtarix.DES.Input.Common.Util;
using log4net;

namespace Galtarix.DES.Input.Common.Model
{
    /// <summary>
    /// Stores the user information for the device.
    /// </summary>
    /// <since>1.1</since>
    public class UserData : IUserData
    {
        /// <summary>
        /// Logger
        /// </summary>
        protected static ILog logger = LogManager.GetLogger(typeof (UserData));

        /// <summary>
        /// The number of users to ask for in a batch.
        /// </summary>
        private const int usersPerBatch = 300;

        /// <summary>
        /// Server result codes checked here; 7 is accepted as a non-error only by ValidateUser.
        /// </summary>
        private const int SuccessResultCode = 0;

        private const int UserNotAssignedToDeviceResultCode = 7;

        /// <summary>
        /// Codes 5 and 2 are written into userListErrorCode or loginErrorCode when an exception,
        /// rather than a server reply, ends an operation.
        /// </summary>
        private const int DeviceNotLicensedErrorCode = 5;

        private const int ServerErrorCode = 2;

        /// <summary>
        /// The list is only ever replaced with a new array and is never changed in place, so a
        /// reader holding the old reference keeps a stable list.
        /// </summary>
        private IList<string> users = new List<string>();

        /// <summary>
        /// Maps each lower-cased name to the spelling the server returned.
        /// </summary>
        private IDictionary<string, string> usersLowerCase = new Dictionary<string, string>();

        private string userListErrorMessage = "";

        private Timer userTimer;

        private string deviceId;

        /// <summary>
        /// Taken from the last batch's result code, or set to 5 or 2 by an exception; IO and web
        /// failures leave it unchanged.
        /// </summary>
        private int userListErrorCode;

        private string loginErrorMessage = "";

        private int loginErrorCode;

        private volatile bool loggedIn;

        private Shortcut.Shortcut[] personalAndGroupShortcuts = new Shortcut.Shortcut[0];

        /// <summary>
        /// Creates an instance.
        /// </summary>
        public UserData()
        {
            // The user list is fetched now and refreshed by the timer.
            ResetCachedValues();
            // The first fetch runs synchronously, so construction waits for the server or for its
            // failure; GetAllUsers catches its own errors, so the timer still starts.
            GetAllUsers();
            StartTimer();
        }

        public void Reset()
        {
            logger.Debug("Reset");

            // Clears the credentials and the logged-in state locally, without sending a logout
            // request, and then fetches the list again.
            ResetCachedValues();
            GetAllUsers();

            logger.Debug("Reset done");
        }

        public void StopTimer()
        {
            logger.Debug("StopTimer");
            userTimer.Stop();
        }

        public IList<string> Users
        {
            get
            {
                return users;
            }
        }

        public string ValidateUser(string userName)
        {
            // Prepare the message
            MfpValidateUserNameRequest request = new MfpValidateUserNameRequest();
            request.UserName = userName;

            // Send the message 
            MfpValidateUserNameResponse response = (MfpValidateUserNameResponse) ApplicationResources.Instance.RequestSender.Send(request);
            ApplicationResources.Instance.ServerConnectionOk = true;

            // Codes 0 and 7 both fall through to the Valid check, so an unassigned user is
            // answered by Valid and not by an exception; any other code throws with the server's
            // message.
            switch (response.ResultCode)
            {
                case SuccessResultCode:
                case UserNotAssignedToDeviceResultCode:
                    break;
                default:
                    throw new ServerOperationException(response.ErrorMessage);
            }

            // Returns the server's spelling, e.g. "Admin" for input "admin", or null when the name
            // is not valid. Network exceptions from Send are not caught here and reach the caller.
            return response.Valid ? response.CorrectCaseUserName : null;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("\nUserData:");
            foreach (string user in users)
            {
                sb.Append(user);
                sb.Append(", ");
            }
            return sb.ToString();
        }

        private void ResetCachedValues()
        {
            lock (this)
            {
                users = new string[0];
                usersLowerCase = new Dictionary<string, string>();
                personalAndGroupShortcuts = new Shortcut.Shortcut[0];
                // Also clears the credentials held application-wide, so no request built after a
                // reset carries the previous user.
                ApplicationResources.Instance.SetCurrentCredentials(null, null);
                loggedIn = false;
            }
        }

        protected void GetAllUsers()
        {
            string thisDeviceId = ApplicationResources.Instance.DeviceId;

            // Get all the users in batches of usersPerBatch
            // Assume that the order the users are returned stays the same while we get the batches,
            // which should hold so long as the users do not get modified.
            try
            {
                List<string> allUsers = new List<string>();
                int limit = usersPerBatch;
                // Caps the loop at 1000 batches, i.e. at most 300,000 names.
                int CUSTOMERADMINLIMIT = 1000;
                int iterations = 0;
                string afterThisUser = null;

                string[] batch;
                do
                {
                    batch = GetUserBatch(limit, afterThisUser);
                    // Returning here keeps the previous user list and also skips the DeviceId
                    // update at the end of the method.
                    if (userListErrorCode != SuccessResultCode)
                    {
                        // An error occurred; it has been logged in GetUserBatch()
                        return;
                    }

                    allUsers.AddRange(batch);

                    // Example: 650 users arrive as 300, 300 and 50, and the short batch ends the
                    // loop. 600 users arrive as 300 and 300, then an empty batch breaks out.
                    if (batch.Length == 0)
                    {
                        break;
                    }

                    // Remember the last user before getting the next batch
                    afterThisUser = batch[batch.Length - 1];

                    iterations++;
                } while (batch.Length == limit && iterations < CUSTOMERADMINLIMIT);
                // stop if less in the batch than was wanted, ie no more.

                lock (this)
                {
                    // The new list is swapped in only after every batch succeeded, so a failure
                    // part-way through never leaves a partial list.
                    users = allUsers.ToArray();
                }
                Dictionary<string, string> tempDict = new Dictionary<string, string>();
                foreach (string user in users)
                {
                    try
                    {
                        // Names that match once lower-cased, such as "Scan" and "scan", make Add
                        // throw; the error is logged and the first spelling is kept.
                        tempDict.Add(user.ToLower(), user);
                    }
                    catch (Exception e)
                    {
                        logger.Error("Error for user " + user, e);
                    }
                }
                lock (this)
                {
                    // The map is built outside the lock and swapped in whole, so readers never see
                    // it half filled.
                    usersLowerCase = tempDict;
                }
            }
            catch (DeviceNotLicensedException)
            {
                logger.Error("DeviceNotLicensedException");
                userListErrorCode = DeviceNotLicensedErrorCode;
            }
            catch (IOException io)
            {
                // IO and web errors keep the old list and error code and only mark the connection
                // as down.
                HandleIOException(io);
            }
            catch (WebException we)
            {
                HandleWebException(we);
            }
            catch (Exception e)
            {
                userListErrorCode = ServerErrorCode;
                // Falls back to the exception's type name so the message is not null.
                userListErrorMessage = e.Message ?? e.GetType().Name;
                logger.Error(e);
            }

            DeviceId = thisDeviceId;
        }

        /// <summary>
        /// Gets a batch of users, up to limit in number, starting after afterThisUser.
        /// </summary>
        /// <param name="limit"></param>
        /// <param name="afterThisUser"></param>
        /// <returns></returns>
        protected string[] GetUserBatch(int limit, string afterThisUser)
        {
            // Network exceptions from the call are not caught here; they reach GetAllUsers'
            // handlers.
            MfpGetAllUsersResponse response = CallUserListService(limit, afterThisUser);

            // Use the response
            string[] users;
            lock (this)
            {
                // Cleared for each batch, so a successful batch wipes a message left by an earlier
                // failure.
                userListErrorMessage = "";
                userListErrorCode = response.ResultCode;
                if (response.ResultCode != SuccessResultCode)
                {
                    logger.Error("Server error code = " + response.ResultCode);
                    userListErrorMessage = response.ErrorMessage;
                }
                users = response.Users;
            }
            return users;
        }

        private static void HandleWebException(WebException e)
        {
            logger.Error("Unable to connect to server: ", e);
            ApplicationResources.Instance.ServerConnectionOk = false;
        }

        private static void HandleIOException(IOException e)
        {
            logger.Error("Unable to connect to server: ", e);
            ApplicationResources.Instance.ServerConnectionOk = false;
        }

        private MfpGetAllUsersResponse CallUserListService(int limit, string afterThisUser)
        {
            // Prepare the message
            MfpGetAllUsersRequest request = new MfpGetAllUsersRequest();
            // Zero or a negative limit leaves NumberLimit unset. The first batch passes null, so
            // AfterThisUser is omitted and the server starts from the beginning.
            if (limit > 0)
            {
                request.NumberLimit = limit;
            }
            if (afterThisUser != null)
            {
                request.AfterThisUser = afterThisUser;
            }

            // Send the message 
            MfpGetAllUsersResponse response = (MfpGetAllUsersResponse) ApplicationResources.Instance.RequestSender.Send(request);
            ApplicationResources.Instance.ServerConnectionOk = true;

            return response;
        }

        private void StartTimer()
        {
            // Create a timer to refresh the profile
            userTimer = new Timer();
            userTimer.Elapsed += OnTimedEvent;

            // Initial interval is 10 minutes (600,000 milliseconds), but changed if a value has been provided in the config file
            double milliSeconds = 600000.0;
            if (ApplicationResources.Instance.UserListRefreshIntervalSecs > 0)
            {
                // Example: 300 in the config gives 300,000 ms.
                milliSeconds = 1000*ApplicationResources.Instance.UserListRefreshIntervalSecs;
            }
            userTimer.Interval = milliSeconds;
            userTimer.Start();
        }

        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // Runs on a timer thread; GetAllUsers catches its own errors, so a failed refresh does
            // not stop later ones.
            GetAllUsers();
        }

        public string DeviceId
        {
            get
            {
                lock (this)
                {
                    return deviceId;
                }
            }
            set
            {
                lock (this)
                {
                    deviceId = value;
                }
            }
        }

        public int UserListErrorCode
        {
            get
            {
                lock (this)
                {
                    return userListErrorCode;
                }
            }
        }

        public string UserListErrorMessage
        {
            get
            {
                lock (this)
                {
                    return userListErrorMessage;
                }
            }
        }

        public Shortcut.Shortcut[] PersonalAndGroupShortcuts
        {
            get
            {
                lock (this)
                {
                    return personalAndGroupShortcuts;
                }
            }
        }

        public string LoginErrorMessage
        {
            get
            {
                lock (this)
                {
                    return loginErrorMessage;
                }
            }
        }

        public int LoginErrorCode
        {
            get
            {
                lock (this)
                {
                    return loginErrorCode;
                }
            }
        }

        public bool LoggedIn
        {
            get
            {
                lock (this)
                {
                    return loggedIn;
                }
            }
        }

        public virtual bool Login(string name, string password)
        {
            try
            {
                // The whole exchange, including the network send, runs inside the lock, so the
                // locked getters wait while a login is in progress.
                lock (this)
                {
                    // reset state
                    loggedIn = false;
                    // Cleared before sending, so a failed or thrown login leaves the user logged
                    // out with no shortcuts.
                    personalAndGroupShortcuts = new Shortcut.Shortcut[0];
                    ApplicationResources.Instance.SetCurrentCredentials(null, null);
                    loginErrorCode = SuccessResultCode;
                    loginErrorMessage = "";


                    // Prepare the message
                    MfpUserAuthResponse response = CallLoginService(name, password);

                    // Process the response
                    loggedIn = response.LoggedIn;
                    if (loggedIn)
                    {
                        string userName = name;
                        string correctCaseName = response.CorrectCaseUserName;
                        // Prefers the server's spelling of the name when the server supplies one.
                        if (correctCaseName != null)
                        {
                            userName = correctCaseName;
                        }
                        personalAndGroupShortcuts = response.PersonalAndGroupShortcuts;
                        // Stored application-wide; Logout and GetIndexFields read the name and
                        // password from here.
                        ApplicationResources.Instance.SetCurrentCredentials(userName, password);
                    }
                    else
                    {
                        logger.Error("Login failed");
                        // A refused login is reported through these fields and a false return, not
                        // through an exception.
                        loginErrorCode = response.ResultCode;
                        loginErrorMessage = response.ErrorMessage;
                    }
                }
            }
            catch (IOException io)
            {
                logger.Error("IO error while sending request", io);
                // The error fields keep the values cleared above; the caller sees only the wrapped
                // exception.
                throw new MFPClientConnectException("IO error while sending request", io);
            }
            catch (WebException we)
            {
                logger.Error("WS error while sending request", we);
                throw new MFPClientConnectException("WS error while sending request", we);
            }
            catch (ServerOperationException e)
            {
                // Records code 2, then rethrows the original exception unchanged.
                loginErrorCode = ServerErrorCode;
                loginErrorMessage = e.Message ?? e.GetType().Name;
                logger.Error(e);
                throw;
            }
            return loggedIn;
        }

        private MfpUserAuthResponse CallLoginService(string name, string password)
        {
            // Prepare the message
            MfpUserAuthRequest request = new MfpUserAuthRequest();
            request.UserName = name;
            request.Password = password;

            // Send the message 
            MfpUserAuthResponse response = (MfpUserAuthResponse) ApplicationResources.Instance.RequestSender.Send(request);
            ApplicationResources.Instance.ServerConnectionOk = true;
            return response;
        }

        public virtual void Logout()
        {
            try
            {
                // Reads the flag without the lock; a logout request is queued only when a user is
                // logged in.
                if (loggedIn)
                {
                    // Prepare the message
                    MfpUserLogoutRequest request = new MfpUserLogoutRequest();
                    request.UserName = ApplicationResources.Instance.CurrentlyLoggedInUserName;
                    // Queued instead of sent, so Logout does not wait for the server. The user
                    // name is read before the finally block clears the credentials.
                    ApplicationResources.Instance.RequestQueue.Add(request);
                }
            }
            catch (RequestQueueException e)
            {
                logger.Error("Unexpected error", e);
                throw new MFPClientException("Unable to send logout request to server: " + (e.Message ?? e.GetType().Name));
            }
            finally
            {
                // Runs whether the queueing succeeded or threw, so the local state is cleared even
                // when the request could not be queued.
                lock (this)
                {
                    ApplicationResources.Instance.SetCurrentCredentials(null, null);
                    personalAndGroupShortcuts = new Shortcut.Shortcut[0];
                    loggedIn = false;
                }
            }
        }

        public IList<IndexField> GetIndexFields(Shortcut.Shortcut shortcut)
        {
            IList<IndexField> list = new List<IndexField>();
            try
            {
                MfpGetIndexFieldsRequest request = new MfpGetIndexFieldsRequest();
                request.BackendId = shortcut.BackendId;
                request.DataStoreName = shortcut.DataStoreName;
                request.FormTypeId = shortcut.FormTypeId;
                request.ShortcutName = shortcut.ShortcutName;
                request.ShortcutType = shortcut.ShortcutType;
                // Uses the credentials stored by Login, so this call acts for the logged-in user.
                request.UserName = ApplicationResources.Instance.CurrentlyLoggedInUserName;
                request.Password = ApplicationResources.Instance.CurrentlyLoggedInUserPassword;

                MfpGetIndexFieldsResponse response =
                    (MfpGetIndexFieldsResponse) ApplicationResources.Instance.RequestSender.Send(request);
                ApplicationResources.Instance.ServerConnectionOk = true;

                // A non-success code is only logged and the empty list is returned, without an
                // exception.
                if (response.ResultCode == SuccessResultCode)
                {
                    list = response.IndexFields;
                }
                else
                {
                    logger.Error("Server error code = " + response.ResultCode);
                }
            }
            catch (IOException io)
            {
                logger.Error("IO error while sending request", io);
                throw new MFPClientConnectException("IO error while sending request", io);
            }
            catch (WebException we)
            {
                logger.Error("WS error while sending request", we);
                throw new MFPClientConnectException("WS error while sending request", we);
            }
            catch (ServerOperationException e)
            {
                // The failure is recorded in the login error fields, so LoginErrorCode and
                // LoginErrorMessage also report failed index-field lookups.
                loginErrorCode = ServerErrorCode;
                loginErrorMessage = e.Message ?? e.GetType().Name;
                logger.Error(e);
                throw;
            }

            return list;
        }
    }
}
