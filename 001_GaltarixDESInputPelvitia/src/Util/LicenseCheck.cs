using System;
using Galtarix.DES.Input.Common;
using Galtarix.DES.Input.Common.Messaging;
using Galtarix.DES.Input.Common.Util;
using log4net;

namespace Galtarix.DES.Input.Pelvitia.Util {
  /// <summary>
  /// Startup check of the device licence; returns a message key from MessageConstants and never the
  /// localized text.
  /// </summary>
  public class LicenseCheck {
    private static readonly ILog logger = LogManager.GetLogger(typeof(LicenseCheck));

    #region Static Methods

    /// <summary>
    /// Check LicenseType to see if we are licensed to run.
    /// </summary>
    /// <returns>String containing the start up error, if any</returns>
    public static string GetDeviceConnectionErrorMessage() {
      // A null return means the device is licensed and the server could be reached.
      bool isLicensed = false;
      string startupMessage = null;
      try {
        isLicensed = ApplicationResources.Instance.IsLicensed;

        if (!isLicensed) {
          startupMessage = MessageConstants.ERROR_NO_DEVICE_LICENSE;
        }
      }
        //If the server is unreachable
      catch (ServerOperationException ex) {
        // An exception with no message is logged and reported as a general server error; one with
        // a message is reported as a connection error and is not logged.
        if (ex.Message == null) {
          logger.Error(ex);
          startupMessage = MessageConstants.ERROR_SERVER_GENERAL;
        }
        else {
          startupMessage = MessageConstants.ERROR_SERVER_CONNECTION;
        }
      }
      
      // Other exception types are not caught here and reach the caller.
      logger.Debug("startupMessage=" + startupMessage);
      return startupMessage;
    }
    #endregion
  }
}
