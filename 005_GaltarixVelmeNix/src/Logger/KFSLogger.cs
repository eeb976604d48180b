/*
 * Wraps one log4net ILog and forwards each call to the log4net method of the same name, so level
 * checks, formatting and output all follow log4net's configuration.
 */
using System;
using log4net;

namespace Galtarix.VelmeNix.Logger
{
    /// <summary>
    /// The library's logger: a thin wrapper over a log4net logger, handed out by KFSLogManager.
    /// </summary>
    public class KFSLogger
    {
        private readonly ILog log;

        /// <summary>
        /// The constructor is internal, so callers outside the assembly get loggers only from
        /// KFSLogManager.GetLogger, which configures log4net first.
        /// </summary>
        internal KFSLogger(ILog log)
        {
            this.log = log;
        }

        public void Debug(object message)
        {
            log.Debug(message);
        }

        public void DebugFormat(string format, params object[] args)
        {
            log.DebugFormat(format, args);
        }

        public void InfoFormat(string format, params object[] args)
        {
            log.InfoFormat(format, args);
        }

        public void Warn(object message)
        {
            log.Warn(message);
        }

        public void WarnFormat(string format, params object[] args)
        {
            log.WarnFormat(format, args);
        }

        public void Error(object message)
        {
            log.Error(message);
        }

        /// <summary>
        /// Passing the exception separately lets log4net's layout render it with its stack trace.
        /// </summary>
        public void Error(object message, Exception exception)
        {
            log.Error(message, exception);
        }

        public void ErrorFormat(string format, params object[] args)
        {
            log.ErrorFormat(format, args);
        }
    }
}
