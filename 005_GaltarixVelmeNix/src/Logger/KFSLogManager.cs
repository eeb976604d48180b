using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace Galtarix.VelmeNix.Logger
{
    /// <summary>
    /// Hands out loggers and configures log4net once per process, from KFSLoggerConfiguration (environment settings).
    /// </summary>
    public static class KFSLogManager
    {
        private static readonly object configureLock = new object();
        private static bool configured;

        public static KFSLogger GetLogger(Type type)
        {
            Configure(new KFSLoggerConfiguration());
            return new KFSLogger(LogManager.GetLogger(type));
        }

        /// <summary>
        /// A log4net XML file named by LogConfigFile wins; its patterns can use
        /// %property{LogOutputPath} and %property{LogOutputName}. Without one, a file appender writes
        /// to LogOutputPath/LogOutputName. With neither set, log4net stays unconfigured and
        /// nothing is written.
        /// </summary>
        private static void Configure(IKFSLoggerConfiguration configuration)
        {
            lock (configureLock)
            {
                if (configured)
                {
                    return;
                }
                configured = true;

                GlobalContext.Properties["LogOutputPath"] = configuration.LogOutputPath;
                GlobalContext.Properties["LogOutputName"] = configuration.LogOutputName;
                if (!string.IsNullOrEmpty(configuration.LogConfigFile) && File.Exists(configuration.LogConfigFile))
                {
                    XmlConfigurator.ConfigureAndWatch(new FileInfo(configuration.LogConfigFile));
                }
                else if (!string.IsNullOrEmpty(configuration.LogOutputPath))
                {
                    Directory.CreateDirectory(configuration.LogOutputPath);
                    var layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
                    var appender = new FileAppender();
                    appender.File = Path.Combine(configuration.LogOutputPath, configuration.LogOutputName);
                    appender.AppendToFile = true;
                    appender.Layout = layout;
                    appender.ActivateOptions();
                    BasicConfigurator.Configure(appender);
                }
            }
        }
    }
}
