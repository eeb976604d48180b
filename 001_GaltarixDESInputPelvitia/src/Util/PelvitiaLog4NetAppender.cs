/*
 * Forwards log4net events to the device's system log through the exporter host, once the device is
 * initialized. Only Error and Warn events pass, rendered with the configured layout.
 */
using System;
using fi6000NS.SDK.Export;
using Galtarix.DES.Input.Common;
using log4net.Appender;
using log4net.Core;

namespace Galtarix.DES.Input.Pelvitia.Util {
    /// <summary>
    /// Custom log4net appender for Pelvitia.
    /// As with the RollingFileAppender appender, this one is also configurable 
    /// in log4net.config
    /// </summary>
    public class PelvitiaLog4NetAppender : AppenderSkeleton {
        /// <summary>
        /// Writes logging events to the device
        /// </summary>
        protected override void Append(LoggingEvent loggingEvent) {
            if (ApplicationResources.Instance.DeviceInitialized) {
                this.DoLogging(loggingEvent);
            }
        }

        private void DoLogging(LoggingEvent loggingEvent) {
            // Any failure while writing is swallowed, so logging never throws back into the
            // caller.
            try {
                LogType logLevel;
                // Levels are compared exactly, so Fatal, Info and Debug events are all dropped.
                if (loggingEvent.Level == Level.Error) {
                    logLevel = LogType.ERROR;
                }
                else if (loggingEvent.Level == Level.Warn) {
                    logLevel = LogType.WARNING;
                }
                else {
                    return;
                }

                // Skips silently while the resources or exporter host are unavailable.
                if (PelvitiaApplicationResources.Instance != null && PelvitiaApplicationResources.Instance.ExporterHost != null) {
                    String logMessage = base.RenderLoggingEvent(loggingEvent);
                    PelvitiaApplicationResources.Instance.ExporterHost.WriteSystemLog(logLevel, "E1DE0000", logMessage);
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// True makes RenderLoggingEvent apply this appender's configured layout.
        /// </summary>
        protected override bool RequiresLayout {
            get {
                return true;
            }
        }
    }
}
