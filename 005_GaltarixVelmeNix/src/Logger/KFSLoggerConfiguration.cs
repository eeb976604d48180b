using System;

namespace Galtarix.VelmeNix.Logger
{
    /// <summary>
    /// Logging settings from the environment of the host process: GALTARIX_KFS_LOG_CONFIG (a log4net
    /// XML file), GALTARIX_KFS_LOG_PATH (output folder) and GALTARIX_KFS_LOG_NAME (output file name,
    /// Galtarix.VelmeNix.log when unset).
    /// </summary>
    class KFSLoggerConfiguration : IKFSLoggerConfiguration
    {
        public string LogConfigFile
        {
            get { return Environment.GetEnvironmentVariable("GALTARIX_KFS_LOG_CONFIG"); }
        }

        public string LogOutputPath
        {
            get { return Environment.GetEnvironmentVariable("GALTARIX_KFS_LOG_PATH"); }
        }

        public string LogOutputName
        {
            get { return Environment.GetEnvironmentVariable("GALTARIX_KFS_LOG_NAME") ?? "Galtarix.VelmeNix.log"; }
        }
    }
}
