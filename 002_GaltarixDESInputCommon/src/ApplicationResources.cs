using System;
using System.Management;
using System.Net;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository.Hierarchy;


using Galtarix.DES.Input.Common.Messaging.Queue;
using Galtarix.DES.Input.Common.Messaging.Protocol;
using Galtarix.DES.Input.Common.Model.Shortcut;
using Galtarix.DES.Input.Common.Model;
using Galtarix.DES.Input.Common.Messaging;
using Shortcut = Galtarix.DES.Input.Common.Model.Shortcut.Shortcut;
using Galtarix.DES.Input.Common.Messaging.WebServices;
using Galtarix.DES.Input.Common.Util;


namespace Galtarix.DES.Input.Common
{
  /// <summary>
  /// Singleton instance of all objects used in services.
  /// </summary>
  public class  ApplicationResources
  {
    private static log4net.ILog logger = log4net.LogManager.GetLogger(typeof(ApplicationResources));

    #region Config Refresh

	  /// <summary>
    /// Update the queue, profiles and users if communication parameters have changed
    /// </summary>
    public void UpdateConfiguration()
    {
      // Host, port and protocol setters only mark configchanged without saving. This call persists
      // them and reinitialises dependent data once, so several changes in a row cause a single
      // reset.
      if (configchanged)
      {
        Common.Properties.Settings.Default.Save();
        // Drops cached licence, profile and user data so that each is fetched again from the newly
        // configured server.
        ServerChanged();
        configchanged = false;
      }
    }

    #endregion


    /// <summary>
		/// Temporary, for migration ping 5.2
		/// </summary>
    public bool Test { 
      get { return test; } 
      set { test = value; } 
    }

    #region  Singleton instance of ApplicationResources

    /// <summary>
    /// Eagerly initialized Singleton 
    /// </summary>
    private static readonly ApplicationResources instance = new ApplicationResources();

    /// <summary>
    /// A common static property that returns the singleton instance for this final class.
    /// </summary>
    public static ApplicationResources Instance
    {
      get 
      {
        return instance;
      }
    }

    #endregion

    /// <summary>
    /// lazy initialization of {@link #requestSender}.
    /// </summary>
    public virtual IRequestSender RequestSender
    {
      get
      {
        // Lazily created under the instance lock, so concurrent first reads share one sender.
        // Assigning via the setter replaces it, for example with a test double.
        lock (this)
        {
          if (requestSender == null)
          {
            requestSender = new WebServiceRequestSender();
          }
          return requestSender;
        }
      }
      set
      {
        lock (this)
        {
          requestSender = value;
        }
      }
    }

    /// <summary>
    /// lazy initialization of {@link #licenseChecker}.
    /// </summary>
    public virtual CachedLicenseChecker LicenseChecker
    {
      get
      {
        lock (this)
        {
          if (licenseChecker == null)
          {
            licenseChecker = new CachedLicenseChecker();
          }
          return licenseChecker;
        }
      }
      set
      {
        lock (this)
        {
          licenseChecker = value;
        }
      }
    }

    #region Global Variables

    /// <summary>
    /// Type of device, set at installation time, for example MFPEZ or MFPXER.
    ///  Default: MFPEZ
    /// </summary>
    public virtual string DeviceType
    {
      get
      {
        return deviceType;
      }
      set
      {
        deviceType = value;
        // Unlike host, port and protocol, this setting is saved immediately and does not trigger a
        // reset.
        Common.Properties.Settings.Default.DeviceType = deviceType;
        Common.Properties.Settings.Default.Save();
      }
    }

    /// <summary>
    /// Device identifier or MAC address
    /// </summary>
    public virtual string DeviceId
    {
      get
      {
        lock(this)
        {
          // The MAC lookup is cached after the first non-null result. If the lookup returns null,
          // WMI is queried again on each read.
          if (deviceId == null)
          {
            deviceId = GetMAC();
          }
          return deviceId;
        }
      }
      set
      {
        deviceId = value;
      }
    }

    /// <summary>
    /// Servername addressed by web services client.
    /// </summary>
    public virtual string DesServerHost
    {
      get
      {
        return Common.Properties.Settings.Default.DesServerHost;
      }
      set
      {
        // Only a real change sets configchanged. The new value is persisted and applied when
        // UpdateConfiguration runs.
        if (Common.Properties.Settings.Default.DesServerHost != value)
        {
          Common.Properties.Settings.Default.DesServerHost = value;
          configchanged = true;
        }
      }
    }

    /// <summary>
    /// Server port addressed by web services client.
    /// </summary>
    public virtual int DesServerPort
    {
      get
      {
        return Common.Properties.Settings.Default.DesServerPort;
      }
      set
      {
        if (Common.Properties.Settings.Default.DesServerPort != value)
        {
          Common.Properties.Settings.Default.DesServerPort = value;
          configchanged = true;
        }
      }
    }

    /// <summary>
    /// HTTP or HTTPS client connection.
    /// </summary>
    public virtual TransportProtocol DesServerProtocol
    {
      get
      {
        return (TransportProtocol)Common.Properties.Settings.Default.DesServerProtocol;
      }
      set
      {
        // Stored as an int in settings and cast to and from TransportProtocol.
        if (Common.Properties.Settings.Default.DesServerProtocol != (int)value)
        {
          Common.Properties.Settings.Default.DesServerProtocol = (int)value;
          configchanged = true;
        }
      }
    }

    /// <summary>
    /// Web services client timout in seconds.
    /// </summary>
    public virtual int DesServerCommTimeoutSecs
    {
      get
      {
        return Common.Properties.Settings.Default.DesServerCommTimeoutSecs;
      }
      set
      {
        Common.Properties.Settings.Default.DesServerCommTimeoutSecs = value;
        // Saved immediately. Callers read it from settings on each use, so no reset is done here.
        Common.Properties.Settings.Default.Save();
      }
    }

    /// <summary>
    /// Interval for checking if ScanJobManager is licensed.
    /// </summary>
    public virtual int LicenseCheckIntervalSecs
    {
      get
      {
        return Common.Properties.Settings.Default.LicenseCheckIntervalSecs;
      }
      set
      {
        Common.Properties.Settings.Default.LicenseCheckIntervalSecs = value;
        Common.Properties.Settings.Default.Save();
        lock (this)
        {
          // The interval is read when a checker is built, so the cached checker is dropped. The
          // next LicenseChecker access creates a new one that uses this value.
          licenseChecker = null;
        }
      }
    }

    /// <summary>
    /// Username of currently logged in user.
    /// </summary>
    public virtual string CurrentlyLoggedInUserName
    {
      get
      {
        return currentlyLoggedInUserName;
      }
    }

    /// <summary>
    /// Password of currently logged
    /// </summary>
    public virtual string CurrentlyLoggedInUserPassword
    {
      get
      {
        return currentlyLoggedInUserPassword;
      }
    }

    /// <summary>
    /// Inbox user name.
    /// </summary>
    public virtual string CurrentInboxUserName
    {
      get
      {
        return currentInboxUserName;
      }
      set
      {
        currentInboxUserName = value;
      }
    }

    public virtual bool ServerConnectionOk
    {
      get
      {
        return serverConnectionOk;
      }
      set
      {
        serverConnectionOk = value;
      }
    }

    /// <summary>
    /// Checks if server conununication is OK and stores the result in ServerConnectionOk.
    /// </summary>
    public virtual bool PingServer
    {
      // This getter has side effects: it sends a ping request over the network and updates
      // serverConnectionOk on every read.
      get
      { 
        try
        {
          RequestSender.Send(new MfpPingRequest());

          // Reached only if Send returned without throwing. Any reply counts as a working
          // connection.
          serverConnectionOk = true;
          return true;
        }
        catch(ServerOperationException oe)
        {
          logger.Error("Unexpected error: ",oe);
        }
        catch(System.IO.IOException ioe)
        {
          logger.Debug(ioe.Message ?? "");
        }
        catch(System.Net.WebException we)
        {
          logger.Debug(we.Message ?? "");
        }
        catch(Exception e)
        {
          logger.Error(e.Message ?? "");
        }
        // Every exception type ends here with false. Server operation failures and unknown errors
        // are logged as errors, while IO and web failures are logged only at debug level.
        serverConnectionOk = false;
        return false;
      }
    }

    /// <summary>
    /// Checks if device is licensed.
    /// </summary>
    public virtual bool IsLicensed
    {
      get
      {
        // Delegates to the cached checker, which is rebuilt after an interval change and reset
        // when the server changes.
        return LicenseChecker.IsLicensed;
      }
    }

    /// <summary>
    /// Current workflow session.
    /// </summary>
    public virtual string CurrentScanJobId
    {
    get
    {
      return currentScanJobId;
    }
    set
    {
      this.currentScanJobId = value;
      logger.Debug( "Current scan job id: " + value);
      }
    }


    /// <summary>
    /// The base application folder. Set a this.QueueBaseDir to the same value
    /// </summary>
    public DirectoryInfo BaseDir
    {
      set
      {
        // A directory that does not exist falls back to "." (the current working directory) rather
        // than failing.
        if (value.Exists)
        {
          baseDir = value.FullName;
        }
        else
        {
          baseDir = ".";
        }
      }
      get
      {
        // Returns a fresh DirectoryInfo on each read, so its Exists state is current.
        return new DirectoryInfo(baseDir);
      }
    }

    /// <summary>
    /// The base directory for queue files
    /// </summary>
    public DirectoryInfo QueueBaseDir
    {
      set
      {
        if (value.Exists)
        {
          queueBaseDir = value.FullName;
        }
        else
        {
          queueBaseDir = ".";
        }
      }

      get
      {
        return new DirectoryInfo(queueBaseDir);
      }
    }

    /// <summary>
    /// lazy initialization of {@link #requestQueue}.
    /// </summary>
    public virtual IRequestQueue RequestQueue
    {
      get
      {
        lock (this)
        {
          if (requestQueue == null)
          {
            // InitRequestQueue takes the same lock and assigns through the setter. Monitor locks
            // are reentrant, so this nested lock does not deadlock.
            InitRequestQueue();
          }
          return requestQueue;
        }
      }
      set
      {
        requestQueue = value;
      }
    }

    /// <summary>
    /// Interval for refreshing profile data.
    /// </summary>
    public virtual int ProfileRefreshIntervalSecs
    {
      get
      {
        return Common.Properties.Settings.Default.ProfileRefreshIntervalSecs;
      }
      set
      {
        Common.Properties.Settings.Default.ProfileRefreshIntervalSecs = value;
        Common.Properties.Settings.Default.Save();
      }
    }

    /// <summary>
    /// lazy initialization of {@link #profileData}. 
    /// </summary>
    public virtual IProfileData ProfileData
    {
      get
      {
        lock (this)
        {
          if (profileData == null)
          {
            profileData = new ProfileData();
          }
          return profileData;
        }
      }
      set
      {
        lock(this)
        {
          profileData = value;
        }
      }
    }

    /// <summary>
    /// lazy initialization of {@link #userData}. 
    /// </summary>
   public virtual IUserData UserData
    {
      get
      {
        lock (this)
        {
          if (userData == null)
          {
            userData = new UserData();
          }
          return userData;
        }
      }
      set
      {
        lock (this)
        {
          userData = value;
        }
      }
    }

    /// <summary>
    /// Profile data from profile file.
    /// </summary>
   public virtual Profile Profile
    {
      get
      {
        return ProfileData.GetProfile();
      }
    }

    /// <summary>
    /// A list of users from server.
    /// </summary>
   public virtual IList<string> Users
    {
      get
      {
        return UserData.Users;
      }
    }

    /// <summary>
    /// Validate user name.
    /// </summary>
    /// <param name="userName"></param>
    /// <returns></returns>
    public string ValidateUser(string userName)
    {
      return UserData.ValidateUser(userName);
    }

    /// <summary>
    /// Authenticate with user name and password.
    /// </summary>
    /// <param name="userName"></param>
    /// <param name="password"></param>
    /// <returns></returns>
    public bool Login(string userName, string password)
    {
      return UserData.Login(userName, password);
    }

    /// <summary>
    /// Check if user is logged in.
    /// </summary>
    public bool LoggedIn
    {
      get
      {
        return UserData.LoggedIn;
      }
    }

    /// <summary>
    /// Logout.
    /// </summary>
    public void Logout()
    {
      UserData.Logout();
    }

    /// <summary>
    /// Return user's shortcuts
    /// </summary>
    public Shortcut[] PersonalAndGroupShortcuts()
    {
      return UserData.PersonalAndGroupShortcuts;
    }

    /// <summary>
    /// Get index fields for shortcut. Sent with interactive scan.
    /// </summary>
    /// <param name="shortcut"></param>
    /// <returns></returns>
    public IList<IndexField> GetIndexFields(Shortcut shortcut)
    {
      return UserData.GetIndexFields(shortcut);
    }


    #region GetScanSettings

    /// <summary>
    /// Return list of scan setting for shortcut, based on user name and password.
    /// </summary>
    /// <param name="shortcut"></param>
    /// <returns></returns>
    public IList<ScanSettingVO> GetScanSettings(Shortcut shortcut)
    {
      IList<ScanSettingVO> scanSettings = new List<ScanSettingVO>();

			// In Test mode no request is sent and an empty list is returned.
			if(Test)
			{
				return scanSettings;
			}

      try
      {
        MfpGetScanSettingsRequest request = new MfpGetScanSettingsRequest();
        request.ShorcutName = shortcut.ShortcutName;
        request.ShorcutType = (int)shortcut.ShortcutType;
        // Credentials come from SetCurrentCredentials and may be null if no user has been set.
        request.UserName = CurrentlyLoggedInUserName;
        request.Password = CurrentlyLoggedInUserPassword;

        MfpGetScanSettingsResponse response = (MfpGetScanSettingsResponse)ApplicationResources.Instance.RequestSender.Send(request);
        // The server answered, so the connection is marked OK even when the result code below
        // reports a failure.
        ApplicationResources.Instance.ServerConnectionOk = true;
        // A non-zero result code is logged and the empty list is returned instead of throwing.
        if (response.ResultCode == 0)
        {
            scanSettings = response.ScanSettings;
        }
        else
        {
            logger.Error("Server error code = " +response.ResultCode);
        }
      }
      catch(System.IO.IOException ioe)
      {
        logger.Error("IO error while sending request", ioe);
        // IO and web failures are wrapped in MFPClientConnectException so callers can treat them
        // as connection problems. ServerOperationException is rethrown unchanged below.
        throw new MFPClientConnectException("IO error while sending request", ioe);
      }
      catch (System.Net.WebException we)
      {
        logger.Error("WS error while sending request", we);
        throw new MFPClientConnectException("WS error while sending request", we);
      }
      catch(ServerOperationException e)
      {
        logger.Error(e);
        throw;
      }
      return scanSettings;
    }

    #endregion

    /// <summary>
    /// Interval for refreshing user list.
    /// </summary>
    public virtual int UserListRefreshIntervalSecs
    {
      get
      {
        return Common.Properties.Settings.Default.UserListRefreshIntervalSecs;
      }
      set
      {
        Common.Properties.Settings.Default.UserListRefreshIntervalSecs = value;
        Common.Properties.Settings.Default.Save();
      }
    }

    /// <summary>
    /// A boolean value to check the whether the device is Initialized or not.
    /// </summary>
    public virtual bool DeviceInitialized
    {
      set
      {
        deviceInitialized = value;
      }
      get
      {
        return deviceInitialized;
      }
    }

    /// <summary>
    /// Web services CookieJar, shared by multiple web services clients.
    /// </summary>
    public CookieContainer CookieJar
    {
      get
      {
        lock (this)
        {
          if (cookieJar == null)
          {
            // One container is shared so that session cookies set by one web service client are
            // sent by the others.
            cookieJar = new CookieContainer();
          }
          return cookieJar;
        }
      }
      set
      {
        lock (this)
        {
          cookieJar = value;
        }
      }
    }

    /// <summary>
    /// Interval if failing messages should be attempted sent again.
    /// </summary>
    public int MessageRetryIntervalSecs
    {
      get
      {
        return Common.Properties.Settings.Default.MessageRetryIntervalSecs;
      }
      set
      {
        Common.Properties.Settings.Default.MessageRetryIntervalSecs = value;
        Common.Properties.Settings.Default.Save();
      }
    }

    #endregion

    #region Init

    /// <summary>
    /// Initialize log4net
    /// </summary>
    private static void InitLogging()
    {
      string errorMessage = null;
      
      // When the assembly setting is absent, the default absolute path is used.
      string logConfigFile = ConfigurationSettings.GetAssemblySettingOrDefault("Log4netConfigFile", 
        "C:\\Aries\\EXPORTER\\DES\\log4net.config");
			System.Console.WriteLine("logConfigFile"+logConfigFile);
      if (logConfigFile != null)
      {
        if (!File.Exists(logConfigFile))
        {
          // If the configured path does not exist, only the file name is kept and looked up
          // relative to the current directory. For example
          // "C:\\Aries\\EXPORTER\\DES\\log4net.config" becomes "log4net.config".
          logConfigFile = logConfigFile.Substring(logConfigFile.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
        	System.Console.WriteLine("logConfigFile="+logConfigFile);
        }
        if (File.Exists(logConfigFile))
        {
          FileInfo fi =new FileInfo(logConfigFile);
          log4net.Config.XmlConfigurator.Configure(fi);
          
          // The first log call after configuration is guarded, so a failing appender is reported
          // on the console instead of aborting initialisation.
          try
          {
            logger.Debug("Log4net initialized using " + fi.FullName);
          }
          catch (Exception e)
          {
            Console.WriteLine("ERROR: " + e.Message +" \n" + e.StackTrace);
            logger.Debug("Log4net initialized using " + logConfigFile);
          }
        }
        else
        {
          errorMessage = "log4net config file missing: " + logConfigFile;
        }
      }
      else
      {
        errorMessage = "missing app config key: log4net-config-file";
      }

      if (errorMessage != null)
      {
        // log4net is not configured on this path, so the problem is written to a plain file in the
        // current directory. Any earlier content of that file is overwritten.
        TextWriter tw = new StreamWriter("galtarix-des-error.txt");
        try
        {
          tw.WriteLine(errorMessage);
        }
        finally
        {
          tw.Close();
        }
      }
    }


    /// <summary>
    /// Sets username and password that is going to be used in UserAuthorization
    /// parameters.
    /// <b>
    /// Use this method with caution!
    /// </b>
    /// </summary>
    /// <param name="username">Username</param>
    /// <param name="password">Password</param>
    public virtual void SetCurrentCredentials(string username, string password)
    {
      // This only warns. A null password is still stored as given.
      if ((username != null) && (password == null))
      {
        logger.Warn("username=" + username + ", but the password is null. Should be using an empty string for the password.");
      }
      this.currentlyLoggedInUserName = username;
      this.currentlyLoggedInUserPassword = password;
    }


    /// <summary>
    /// Returns the MAC address in the correct format for LUS
    /// </summary>
    /// <returns></returns>
    public static string GetMAC()
    {
      ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
      ManagementObjectCollection moc = mc.GetInstances();
      string macstr = null;
      foreach (ManagementObject mo in moc)
      {
        // Uses the first IP-enabled adapter that WMI enumerates. Colons become hyphens, so
        // "00:1A:2B:3C:4D:5E" is returned as "00-1A-2B-3C-4D-5E".
        if ((bool)mo["IPEnabled"] == true)
        {
          macstr = mo["MacAddress"].ToString().Replace(":", "-");
          logger.Debug("MAC="+macstr);
          break;
        }
      }
      // Null when no adapter is IP-enabled.
      return macstr;
    }



    public virtual void Startup()
    {
      logger.Info("Starting up resources...");

      InitInstance();

      // The ping result is only logged. Start-up continues even when the server is unreachable.
      bool pingOk = this.PingServer;
      logger.Debug("pingOk = " + pingOk);

      // Reading the property creates and starts the queue as a side effect.
      if (this.RequestQueue == null)
      {
        logger.Error("Could not instantiate request queue");
      }

      logger.Info("Resources started SUCCESSFULLY");
    }

    public virtual void Shutdown()
    {
      logger.Info("Shutting down resources...");
     
      // After Shutdown the field is null, so a later RequestQueue access creates and starts a new
      // queue.
      if (requestQueue != null)
      {
        requestQueue.Stop();
      }
      // Release the request queue, so that it's garbage collected
      // and has a chance to free it's resources (like in the FileRequestQueue).
      requestQueue = null;

      logger.Info("Resources shutdown SUCCESSFULLY");
    }

    public void InitInstance()
    {
      // Logging is configured first so that the debug lines below reach the configured appenders.
      InitLogging();
      logger.Debug("host="+Common.Properties.Settings.Default.DesServerHost);
      logger.Debug("desServerPort ="+ Common.Properties.Settings.Default.DesServerPort);
      logger.Debug("desServerProtocol ="+ Common.Properties.Settings.Default.DesServerProtocol);

      deviceType = Common.Properties.Settings.Default.DeviceType;
      logger.Debug("deviceType ="+deviceType);
      logger.Debug("desServerCommTimeoutSecs ="+ Common.Properties.Settings.Default.DesServerCommTimeoutSecs);
      logger.Debug("licenseCheckIntervalSecs ="+ Common.Properties.Settings.Default.LicenseCheckIntervalSecs);
      logger.Debug("profileRefreshIntervalSecs ="+ Common.Properties.Settings.Default.ProfileRefreshIntervalSecs);
      logger.Debug("userListRefreshIntervalSecs ="+ Common.Properties.Settings.Default.UserListRefreshIntervalSecs);
      logger.Debug("messageRetryIntervalSecs ="+ Common.Properties.Settings.Default.MessageRetryIntervalSecs);

      // BaseDir and QueueBaseDir fall back to "." when the configured folders do not exist.
      BaseDir = new DirectoryInfo(Common.Properties.Settings.Default.BaseDir);
      logger.Debug("baseDir = " + baseDir);
      QueueBaseDir = new DirectoryInfo(Common.Properties.Settings.Default.QueueBaseDir);
      logger.Debug("queueBaseDir = " + queueBaseDir);
	  
      // Shutdown is hooked to Windows Forms application exit, so the queue is stopped when the
      // message loop ends.
      Application.ApplicationExit += delegate(object sender, EventArgs e) {
        logger.Warn("Application is exiting!");
        Shutdown();
      };

      deviceInitialized = false;

      // Called on start-up so that licence, profile and user data begin from a reset state for the
      // configured server.
      ServerChanged();
    }
    #endregion

    #region private functions
    /// <summary>
    /// Initialize the RequestQueue and all its relevant variables.
    /// </summary>
    private void InitRequestQueue()
    {
      try
      {
        lock (this)
        {
          
          // The queue lives in a "req_queue" subfolder. With the default base "." this is
          // "./req_queue".
          DirectoryInfo queueDir = new DirectoryInfo(Path.Combine(QueueBaseDir.FullName, "req_queue"));
          logger.Debug("QueueBaseDir = " + QueueBaseDir + " : queueDir = " + queueDir.FullName);
          // OVERRIDE Add so that LicensedIpAddress can be set in all new requests
          FileRequestQueue requestQueue = new ModifiedFileRequestQueue(this, queueDir);
          // The consumer is assigned before Start so that queued requests found at start-up have a
          // consumer.
          requestQueue.Consumer = this.requestConsumer;
          requestQueue.Start();
          RequestQueue = requestQueue;
        }
      }
      catch(Exception e)
      {
        logger.Error("Could not initialize the request queue", e);
        // Any failure surfaces as SystemException, so the RequestQueue getter throws rather than
        // returning null.
        throw new SystemException("Could not initialize the request queue: " + e.Message );
      }
    }

    /// <summary>
    /// Override to set license ipaddress in request
    /// </summary>
    private class ModifiedFileRequestQueue : FileRequestQueue
    {
      private readonly ApplicationResources enclosingInstance;

      public ModifiedFileRequestQueue(ApplicationResources enclosingInstance, DirectoryInfo queueDir) : base(queueDir)
      {
        this.enclosingInstance = enclosingInstance;
      }

      /// <summary>
      /// Sets the license ip address in the request before adding it to the queue
      /// </summary>
      /// <param name="request">MfpRequest</param>
      override public void Add(MfpRequest request)
      {
        // The licensed IP is stamped when a request is queued. If it is null, the request keeps
        // whatever DeviceIp it already had.
        string ip = enclosingInstance.LicenseChecker.LicensedIpAddress;
        if (ip != null)
        {
          request.DeviceIp = ip;
        }
        base.Add(request);
      }

    }
    private void ServerChanged()
    {
      LicenseChecker.Reset();
      ProfileData.Reset();
      UserData.Reset();
    }

    #endregion


    /// <summary>
    /// Private so that Instance is the only way to obtain the object.
    /// </summary>
    private ApplicationResources()
    {
    }

    public const string DeviceSettingsFile = "device_settings.properties";


    #region Instance Variables

    /// <summary>
    /// A string that holds the current inbox username.
    /// </summary>
    private string currentInboxUserName;

    /// <summary>
    /// Stores the password of the currently Logged in User Name .
    /// </summary>
    private string currentlyLoggedInUserPassword; // For mockService to mfpservice

    /// <summary>
    /// A string that holds the current scan job id.
    /// </summary>
    private string currentScanJobId;

    /// <summary>
    /// Stores the currently Logged in User Name .
    /// </summary>
    private string currentlyLoggedInUserName;// For mockService to mfpservice

    /// <summary>
    /// A string that holds the device type value from settings file.
    /// </summary>
    private string deviceType;

    /// <summary>
    /// An Object which facilitates to refresh License on each fixed interval.
    /// </summary>
    private CachedLicenseChecker licenseChecker;

    /// <summary>
    /// A Object which facilitates to refresh Profile on each fixed interval.
    /// </summary>
    private IProfileData profileData;

    /// <summary>
    /// A Object which facilitates to refresh UserList on each fixed interval.
    /// </summary>
    private IUserData userData;

    /// <summary>
    /// Stores the base directory for queue files.
    /// </summary>
    private string queueBaseDir = ".";

    private IRequestQueue requestQueue;
    private IRequestConsumer requestConsumer = new RequestConsumerImpl();
    private IRequestSender requestSender;

    /// <summary>
    /// Configures the serverConnectionOk with a boolean value.
    /// </summary>
    private bool serverConnectionOk;
    
    private bool deviceInitialized;

    private string baseDir = ".";

    private CookieContainer cookieJar;

    private string deviceId;

    /// <summary>
    /// Update the queue, profiles and users if communication parameters have changed
    /// </summary>
    private bool configchanged;

    private bool test;


#endregion

    #region Scan Setting Profiles
		
		/// <summary>
		/// Preview. Set during first authentication
		/// </summary>
		public bool Scanbatchsetting_Preview
		{
			get
			{
				return Common.Properties.Settings.Default.Scanbatchsetting_Preview;
			}
			set
			{
				// Scan batch setters change settings in memory only. Nothing here saves them, so
				// they are lost on restart unless saved elsewhere.
				Common.Properties.Settings.Default.Scanbatchsetting_Preview = value;
			}
		}
			
		/// <summary>
		/// Pages to scan. Max 1000 
		/// </summary>
		public int Scanbatchsetting_ScanPage
    {
      get
      {
				return Common.Properties.Settings.Default.Scanbatchsetting_Scanpage;
			}
			set
			{
				Common.Properties.Settings.Default.Scanbatchsetting_Scanpage = value;
      }
    }
			
		/// <summary>
		/// Color. Value: color, gray, black. Default: color.
		/// </summary>
		public string Scanbatchsetting_Scanparam_Pixeltype
    {
      get
      {
				return Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Pixeltype;
			}
			set
			{
				Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Pixeltype = value;
      }
    }
			
		/// <summary>
		/// Scan resolution. Possible values: Value + " dpi".  Example: "100 dpi" Default: 200.
		/// </summary>
		public string Scanbatchsetting_Scanparam_Resolution
    {
      get
      {
				return Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Resolution;
			}
			set
			{
				Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Resolution = value;
      }
    }
			
		/// <summary>
		/// Paper size. Possible values: a4, a3. Default: a4.
		/// </summary>
		public string Scanbatchsetting_Scanparam_Papersize
    {
      get
      {
				return Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Papersize;
			}
			set
			{
				Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Papersize = value;
      }
    }
		
		/// <summary>
		/// Scanarea.width. Values in mm. Default: 100 mm.
		/// </summary>
		public float Scanbatchsetting_Scanparam_Scanarea_Width
    {
      get
      {
				return Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Scanarea_Width;
			}
			set
			{
				Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Scanarea_Width = value;
			}
      }	
		
		/// <summary>
		/// Scanarea.height. Values in mm. Default: 141 mm.
		/// </summary>
		public float Scanbatchsetting_Scanparam_Scanarea_Height
    {
      get
      {
				return Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Scanarea_Height;
			}
			set
			{
				Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Scanarea_Height = value;
			}
      }	
		
		/// <summary>
		/// Paper supply. Value: simplex, duplex. Default: simplex.
		/// </summary>
		public string Scanbatchsetting_Scanparam_Papersupply
    {			
			get
			{
				return Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Papersupply;
			}
			set
			{
				Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Papersupply = value;
			}
    }
			
		/// <summary>
		/// For preview. "BMP","TIFF","JPEG","PDF","HTML","RTF", "XML", "XPS". Default "BMP"
		/// </summary>
		public string Scanbatchsetting_Scanparam_Filetype
    {
      get
      {
				return Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Filetype;
			}
			set
			{
				Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Filetype = value;
			}
      }
			
		/// <summary>
		/// Blank page skip. Default: false.
		/// </summary>
		public bool Scanbatchsetting_Scanparam_Blankpageskip
    {
      get
      {
				return Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Blankpageskip;
			}
			set
			{
				Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Blankpageskip = value;
			}
     }
			
		/// <summary>
		/// Auto rotation. High speed only for simplex. Default: false.
		/// </summary>
		public bool Scanbatchsetting_Scanparam_Autorotation
    {
      get
      {
				return Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Autorotation;
			}
			set
			{
				Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Autorotation = value;
			}
      }
			
		/// <summary>
		/// Multifeed detection. Default: false.
		/// </summary>
		public bool Scanbatchsetting_Scanparam_Multifeeddetection
    {
      get
      {
				return Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Multifeeddetection;
			}
			set
			{
				Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Multifeeddetection = value;
			}
     }
			
		/// <summary>
		/// Brightness. Default: 4.
		/// </summary>
		public short Scanbatchsetting_Scanparam_Brightness
    {
      get
      {
				return Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Brightness;
			}
			set
			{
				Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Brightness = value;
			}
      }
			
		/// <summary>
		/// Contrast. . Default: 4.
		/// </summary>
		public short Scanbatchsetting_Scanparam_Contrast
    {
      get
      {
				return Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Contrast;
      }
			set
			{
				Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Contrast = value;
			}
     }
			
		/// <summary>
		/// Pdf password enable Default: false.
		/// </summary>
		public bool Scanbatchsetting_Scanparam_Pdfpassword_Enable
    {
      get
      {
				return Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Pdfpassword_Enable;
			}
			set
			{
				Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Pdfpassword_Enable = value;
			}
      }
			
		/// <summary>
		/// Pdf password.
		/// </summary>
		public string Scanbatchsetting_Scanparam_Pdfpassword_Password
    {
      get
      {
				return Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Pdfpassword_Password;
			}
			set
			{
				Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Pdfpassword_Password = value;
			}
     }
			
		/// <summary>
		/// Searchable pdf. Default: false.
		/// </summary>
		public string Scanbatchsetting_Scanparam_Searchablepdfsetting_Searchablepdf
    {
      get
      {
				return Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Searchablepdfsetting_Searchablepdf;
			}
			set
			{
				Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Searchablepdfsetting_Searchablepdf = value;
			}
    }
			
		/// <summary>
		/// Startpage .
		/// </summary>
		public int Scanbatchsetting_Scanparam_Searchablepdfsetting_Startpage
    {
      get
      {
				return Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Searchablepdfsetting_Startpage;
			}
			set
			{
				Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Searchablepdfsetting_Startpage = value;
			}
      }
			
		/// <summary>
		/// Endpage .
		/// </summary>
		public int Scanbatchsetting_Scanparam_Searchablepdfsetting_Endpage
    {
      get
      {
				return Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Searchablepdfsetting_Endpage;
			}
			set
			{
				Common.Properties.Settings.Default.Scanbatchsetting_Scanparam_Searchablepdfsetting_Endpage = value;
			}
    }		
		#endregion
		#region Server,Sacn and Device Settings
		
		/// <summary>
		/// DCS Server Culture. Default :en-US.
		/// </summary>
		public string Server_Culture
    {
      get
      {
				return Common.Properties.Settings.Default.Server_Culture;
			}
			set
			{
				Common.Properties.Settings.Default.Server_Culture = value;
			}
    }		
			
		/// <summary>
		///  Minimum free disk space.
		/// </summary>
		public long Disk_Space_Minimum_Mb
    {
      get
      {
				return Common.Properties.Settings.Default.Disk_Space_Minimum_Mb;
      }
			set
			{
				Common.Properties.Settings.Default.Disk_Space_Minimum_Mb = value;
			}
    }
			
		/// <summary>
		/// Gets or sets the interval for checking scan job complete status (secs). Default: 60 seconds
		/// </summary>
		public int Scancomplete_Timeout
    {
      get
      {
				return Common.Properties.Settings.Default.Scancomplete_Timeout;
			}
			set
			{
				Common.Properties.Settings.Default.Scancomplete_Timeout = value;
			}
				
		}
			
		#endregion
	}
}
