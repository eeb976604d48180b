/*
 * Keeps the device's profile (sorted shortcuts, profile id and timestamp, and the coversheet and
 * send-to flags), fetches it from the server and saves it to a file so it survives restarts. The
 * constructor clears the cached fields, lays the values saved on disk over them, sends the
 * restored id and timestamp to the server, and then starts a repeating timer that runs the same
 * check again. Each check sends its request outside the lock and applies the server's answer under
 * lock (this). It rewrites the file only when the stored profile changed. Failures are kept as a
 * status and message, which GetProfile returns in one snapshot together with the shortcuts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Timers;
using Galtarix.DES.Input.Common.Messaging;
using Galtarix.DES.Input.Common.Messaging.Protocol;
using Galtarix.DES.Input.Common.Model.Shortcut;
using Galtarix.DES.Input.Common.Util;
using log4net;
using Exception = System.Exception;


namespace Galtarix.DES.Input.Common.Model
{
    /// <summary>
    /// Stores the profile information for the device.
    /// </summary>
    /// <since>1.1</since>
    [Serializable]
    public class ProfileData : IProfileData
    {
        /// <summary>
        /// Static, so every instance shares it; the logger is named after the interface type rather
        /// than this class.
        /// </summary>
        [NonSerialized]
        protected static ILog logger = LogManager.GetLogger(typeof(IProfileData));

        [NonSerialized]
        public const string ProfileFolder = "profile";

        [NonSerialized]
        public const string ProfileFileName = "profile.dat";

        /// <summary>
        /// The profile timestamp used when no profile is held.
        /// </summary>
        private const long NoProfileTimestamp = -32768L;

        /// <summary>
        /// Outcome of the latest check: OK, NoLicense, ServerUnreachable or ServerError, as set
        /// below. It lives only in memory and callers see it through GetProfile.
        /// </summary>
        [NonSerialized]
        private Profile.Status status;

        [NonSerialized]
        private string errorMessage = "";

        /// <summary>
        /// A System.Timers.Timer raises Elapsed on thread-pool threads, so a check can run while
        /// callers read the fields; that is why the shared fields are read and written under lock
        /// (this).
        /// </summary>
        [NonSerialized]
        private Timer profileTimer;

        /// <summary>
        /// Holds the device id read at the start of the latest check; it is stored when the check
        /// ends, whether the check succeeded or failed.
        /// </summary>
        [NonSerialized]
        private string deviceId;

        /// <summary>
        /// These fields are saved to disk. RetrievePersistedData restores the shortcuts, the
        /// profile id, the profile timestamp, the no-profile flag and the coversheet and send-to flags.
        /// </summary>
        private GlobalShortcut[] shortcuts;
        private string currentProfileId;
        /// <summary>
        /// Holds NoProfileTimestamp (-32768) while no profile is held, otherwise the server's own
        /// timestamp for the profile. It is sent back on each request so the server can answer that
        /// the current profile is still good.
        /// </summary>
        private long currentProfileTimestamp;
        /// <summary>
        /// Milliseconds taken from local DateTime ticks (10,000 ticks per millisecond). It is set
        /// on reset and again whenever a check changes the stored profile, and it is not restored
        /// from disk, so after a restart it holds the startup time.
        /// </summary>
        private long deviceProfileTimestamp;

        private bool hasCoversheet;
        private bool hasSendToMe;
        private bool hasSendToInbox;

        /// <summary>
        /// Each instance builds its own comparer. RetrievePersistedData copies fields into the live
        /// object instead of using the object read from disk, so this field and the timer stay set.
        /// </summary>
        [NonSerialized]
        private Comparator comparator = new Comparator();

        /// <summary>
        /// Starts true, so a device with nothing saved asks the server as an unassigned device.
        /// </summary>
        private bool noProfileAssigned = true;

        /// <summary>
        /// Creates an instance, including refreshing the profile, and establishing a timer to refresh
        /// the profile automatically if needed.
        /// </summary>
        public ProfileData()
        {
            // Defaults come first and the saved values overwrite them, so a missing or unreadable
            // file leaves a clean no-profile state. The server check must see the restored id and
            // timestamp. The timer starts last and starts even when the check failed, because the
            // check catches all its exceptions.
            ResetCachedValues();
            RetrievePersistedData();
            CheckProfileIsUptodate();
            StartTimer();
        }

        public virtual Profile GetProfile()
        {
            // Builds the Profile under the same lock the check uses, so the shortcuts, status and
            // flags all come from one state and never from half of an update.
            lock (this)
            {
                return new Profile(shortcuts, status, errorMessage, DeviceProfileTimestamp, hasCoversheet,
                                   hasSendToMe, hasSendToInbox);
            }
        }

        public void Reset()
        {
            logger.Debug("Reset");

            // This does not clear hasCoversheet, hasSendToMe or hasSendToInbox; they keep their
            // values until the next server answer replaces them.
            ResetCachedValues();

            lock (this)
            {
                // Overwrites the saved file with the cleared state so a restart will not bring
                // back the old profile; the check that follows then asks as a device with no
                // profile.
                WriteProfileData(this);
            }

            CheckProfileIsUptodate();

            logger.Debug("Reset done");
        }

        public void StopTimer()
        {
            logger.Debug("StopTimer");
            // Only prevents further refreshes; a check already running on a timer thread still
            // runs to its end.
            profileTimer.Stop();
        }

        /// <summary>
        /// Creates and returns a path to the profile data on disk
        /// </summary>
        public static string ProfileDataPath
        {
            get
            {
                // Built again on every access, from the application's base directory.
                DirectoryInfo profileDir = new DirectoryInfo(Path.Combine(ApplicationResources.Instance.BaseDir.FullName, ProfileFolder));
                if (!profileDir.Exists)
                {
                    try
                    {
                        profileDir.Create();
                    }
                    catch (Exception e)
                    {
                        // A failure to create the folder is only logged and the path is still
                        // returned, so the read or write that follows fails and logs through its
                        // own catch.
                        logger.Error("Could not create shortcuts directory", e);
                    }
                }

                return Path.Combine(profileDir.FullName, ProfileFileName);
            }
        }

        public GlobalShortcut[] Shortcuts
        {
            get
            {
                return shortcuts;
            }
        }

        public string CurrentProfileId
        {
            get
            {
                return currentProfileId;
            }
        }

        public long CurrentProfileTimestamp
        {
            get
            {
                return currentProfileTimestamp;
            }
        }

        public bool NoProfileAssigned
        {
            get
            {
                return noProfileAssigned;
            }
        }

        /// <summary>
        /// The timestamp on the device that it will generate if it asks the server for a profile.
        /// </summary>
        public long DeviceProfileTimestamp
        {
            get
            {
                return deviceProfileTimestamp;
            }
            set
            {
                deviceProfileTimestamp = value;
            }
        }

        /// <summary>
        /// Utility method to print the class data as a string. Primarily for debugging.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("\nProfileData:");
            sb.Append("\ndeviceProfileTimestamp=").Append(deviceProfileTimestamp);
            sb.Append("\nerrorMessage=").Append(errorMessage ?? "");
            sb.Append("\nstatus=").Append(status);
            sb.Append("\nnoProfileAssigned=").Append(NoProfileAssigned);
            sb.Append("\ncurrentProfileTimestamp=").Append(currentProfileTimestamp);
            sb.Append("\ncurrentProfileId=").Append(currentProfileId ?? "");
            for (int i = 0; i < shortcuts.Length; i++)
            {
                sb.Append("\nshortcut[" + i + "]=").Append(shortcuts[i]);
            }
            return sb.ToString();
        }

        private void ResetCachedValues()
        {
            lock (this)
            {
                status = Profile.Status.OK;
                errorMessage = "";
                currentProfileTimestamp = NoProfileTimestamp;
                currentProfileId = "";
                shortcuts = new GlobalShortcut[0];
                // Example: a tick count of 30,000,000 becomes 3,000 ms.
                DeviceProfileTimestamp = DateTime.Now.Ticks/TimeSpan.TicksPerMillisecond;
                noProfileAssigned = true;
            }
        }

        /// <summary>
        /// Check if the current profile is up to date.
        /// If not, request a new profile, and record the new profile information.
        /// The error fields are set before returning if the profile check failed.
        /// </summary>
        protected void CheckProfileIsUptodate()
        {
            // Read before the server call and assigned at the very end, so DeviceId records the id
            // the check started with, whatever the outcome.
            string thisDeviceId = ApplicationResources.Instance.DeviceId;

            // GetProfile may briefly see a cleared error before the check completes.
            lock (this)
            {
                status = Profile.Status.OK;
                errorMessage = "";
            }

            try
            {
                // The network call runs outside the lock, so GetProfile and the other locked
                // readers are not blocked while waiting for the server.
                MfpGetProfileResponse response = CallService();
                bool serverSaysCurrentIsOk = true;
                lock (this)
                {
                    // ProfileReceived stores the new profile and saves it. UseCurrent changes
                    // nothing. NoneAssigned clears and saves only if a profile was held. Any other
                    // state is logged and the held profile is kept.
                    if (response.DeviceProfileState == MfpGetProfileResponse.ProfileState.ProfileReceived)
                    {
                        ProfileReceived(response);
                        // The server returned the new profile.
                        serverSaysCurrentIsOk = false;
                    }
                    else if (response.DeviceProfileState == MfpGetProfileResponse.ProfileState.UseCurrent)
                    {
                        serverSaysCurrentIsOk = true;
                    }
                    else if (response.DeviceProfileState == MfpGetProfileResponse.ProfileState.NoneAssigned)
                    {
                        serverSaysCurrentIsOk = NoAssignedProfile();
                    }
                    else
                    {
                        logger.Error("Unknown profile state at server");
                        // Let the user keep using the current profile.
                        serverSaysCurrentIsOk = true;
                    }
                    // Only a change is persisted; repeated UseCurrent answers leave both the file
                    // and DeviceProfileTimestamp untouched.
                    if (!serverSaysCurrentIsOk)
                    {
                        logger.Debug("server result=" + response.DeviceProfileState);
                        // Save the timestamp to memory and disk
                        DeviceProfileTimestamp = DateTime.Now.Ticks/TimeSpan.TicksPerMillisecond;
                        WriteProfileData(this);
                    }
                }
            }
            catch (DeviceNotLicensedException)
            {
                logger.Error("DeviceNotLicensedException");
                // errorMessage stays empty from the clear at the start of the check, so callers
                // only see the NoLicense status.
                status = Profile.Status.NoLicense;
            }
            catch (IOException io)
            {
                HandleIOException(io);
            }
            catch (WebException we)
            {
                HandleWebException(we);
            }
            catch (Exception e)
            {
                HandleOtherException(e);
            }

            DeviceId = thisDeviceId;
        }

        private bool NoAssignedProfile()
        {
            // Returns true when the device already had no profile, meaning nothing changed. It
            // returns false when a held profile is dropped, which makes the caller save the
            // cleared state. The caller holds the lock.
            bool stillNoProfile = NoProfileAssigned;
            if (!stillNoProfile)
            {
                // There was a profile, but now there isn't.
                currentProfileId = "";
                noProfileAssigned = true;
                shortcuts = new GlobalShortcut[0];
                // The flags are cleared here as well as the shortcuts, so a dropped profile leaves
                // no coversheet or send-to options behind.
                hasCoversheet = hasSendToMe = hasSendToInbox = false;
                currentProfileTimestamp = NoProfileTimestamp;
            }
            return stillNoProfile;
        }

        /// <summary>
        /// Handle an exception that is not recognised.
        /// </summary>
        /// <param name="e"></param>
        private void HandleOtherException(Exception e)
        {
            logger.Error(e);

            lock (this)
            {
                // unexpected error
                status = Profile.Status.ServerError;
                // The fallback to "" keeps errorMessage non-null, which ToString and Profile
                // consumers then see.
                errorMessage = e.Message ?? "";
            }
        }

        private void HandleWebException(System.Net.WebException e)
        {
            lock (this)
            {
                // If Message were null, errorMessage keeps the empty value set at the start of the
                // check.
                if (e.Message != null)
                {
                    logger.Error("Unable to connect to server: " + e.Message);
                    errorMessage = e.Message;
                }
                status = Profile.Status.ServerUnreachable;
            }
            // Set outside the lock; it marks the shared connection as down until the next send
            // that returns, when CallService sets it back to true.
            ApplicationResources.Instance.ServerConnectionOk = false;
        }

        private void HandleIOException(IOException e)
        {
            lock (this)
            {
                if (e.Message != null)
                {
                    logger.Error("Unable to connect to server: " + e.Message);
                    errorMessage = e.Message;
                }
                status = Profile.Status.ServerUnreachable;
            }
            ApplicationResources.Instance.ServerConnectionOk = false;
        }

        private MfpGetProfileResponse CallService()
        {
            // Prepare the message
            MfpGetProfileRequest request = new MfpGetProfileRequest();
            MfpGetProfileResponse response;
            lock (this)
            {
                // The three values are copied under the lock so they describe the same state, even
                // if another timer run is applying a response.
                request.CurrentProfileId = currentProfileId;
                request.CurrentProfileTimestamp = currentProfileTimestamp;
                request.NoProfileAssigned = noProfileAssigned;
            }

            // Send the message 
            response = (MfpGetProfileResponse) ApplicationResources.Instance.RequestSender.Send(request);
            // Reached only when Send returned without throwing, so a thrown send leaves the flag
            // to the exception handlers.
            ApplicationResources.Instance.ServerConnectionOk = true;

            return response;
        }

        /// <summary>
        /// The caller holds the lock. The array from the response is sorted in place by
        /// DisplayValue and then kept as the shortcut list.
        /// </summary>
        private void ProfileReceived(MfpGetProfileResponse response)
        {
            // Update the profile data to those sent by the server.

            noProfileAssigned = false;
            currentProfileId = response.ProfileId;
            shortcuts = response.Shortcuts;
            Array.Sort(shortcuts, comparator);
            hasCoversheet = response.HasCoversheet;
            hasSendToMe = response.HasSendToMe;
            hasSendToInbox = response.HasSendToInbox;
            currentProfileTimestamp = response.ProfileTimestamp;
        }

        /// <summary>
        /// Attempts to write profile data to disk.
        /// </summary>
        /// <param name="profileData"></param>
        private static void WriteProfileData(ProfileData profileData)
        {
            string filePath = ProfileDataPath;
            try
            {
                // The whole instance is passed, and RetrievePersistedData later reads back the
                // fields listed in the summary on shortcuts.
                FileUtil.SerializeToFile(filePath, profileData);
            }
            catch (Exception e)
            {
                // This could be a non-fatal error
                logger.Error("Could not serialize shortcuts data", e);
            }
        }

        /// <summary>
        /// Attempts to read persisted profile data from disk.
        /// </summary>
        /// <returns></returns>
        private static ProfileData ReadProfileData()
        {
            logger.Debug("ReadProfileData start");
            string filePath = ProfileDataPath;
            ProfileData profileData = null;
            try
            {
                // Any read failure leaves profileData null, and RetrievePersistedData then keeps
                // the defaults.
                profileData = FileUtil.DeserializeFromFile<ProfileData>(filePath);
            }
            catch (Exception e)
            {
                // This could be a non-fatal error
                logger.Error("Could not deserialize shortcuts data", e);
            }
            logger.Debug("ReadProfileData end");
            return profileData;
        }

        private void StartTimer()
        {
            // Create a timer
            profileTimer = new Timer();
            profileTimer.Elapsed += OnTimedEvent;

            // Initial interval is 30 seconds, but changed to what is in the config file if set.
            double milliSeconds = 30000.0;
            // Example: 120 in the config gives 120,000 ms; zero or a negative value keeps the
            // 30-second default. The timer repeats until StopTimer is called.
            if (ApplicationResources.Instance.ProfileRefreshIntervalSecs > 0)
            {
                milliSeconds = 1000 * ApplicationResources.Instance.ProfileRefreshIntervalSecs;
            }
            profileTimer.Interval = milliSeconds;
            profileTimer.Start();
        }

        /// <summary>
        /// Reads local data saved from a previous login/restart.
        /// </summary>
        private void RetrievePersistedData()
        {
            FileInfo profileFile = new FileInfo(ProfileDataPath);
            if (profileFile.Exists)
            {
                logger.Debug("Reading persisted profile data");
                // Only the fields are copied across; the object that was read is then discarded.
                ProfileData profileData = ReadProfileData();
                if (profileData != null)
                {
                    currentProfileTimestamp = profileData.currentProfileTimestamp;
                    currentProfileId = profileData.currentProfileId;
                    shortcuts = profileData.shortcuts;
                    hasCoversheet = profileData.hasCoversheet;
                    hasSendToMe = profileData.hasSendToMe;
                    hasSendToInbox = profileData.hasSendToInbox;
                    noProfileAssigned = profileData.NoProfileAssigned;
                }
            }
            else
            {
                logger.Debug("No persisted profile data");
            }
        }

        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // Runs on a timer thread; if a check takes longer than the interval, two checks can
            // overlap, and the locks keep each field update whole.
            CheckProfileIsUptodate();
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

        public bool HasCoversheet
        {
            get { return hasCoversheet; }
        }

        public bool HasSendToMe
        {
            get { return hasSendToMe; }
        }

        public bool HasSendToInbox
        {
            get { return hasSendToInbox; }
        }

        /// <summary>
        /// Compares shortcuts by DisplayValue
        /// </summary>
        class Comparator : IComparer<GlobalShortcut>
        {
            public int Compare(GlobalShortcut x, GlobalShortcut y)
            {
                // Uses a culture-sensitive comparison, and a null DisplayValue sorts before any
                // string, e.g. null, "Archive", "Billing".
                return string.Compare(x.DisplayValue, y.DisplayValue);
            }
        }
    }
}
