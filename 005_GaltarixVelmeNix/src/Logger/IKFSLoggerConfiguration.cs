/*
 * Three read-only string properties naming a logging configuration file and an output location.
 */
using log4net;
using log4net.Core;

namespace Galtarix.VelmeNix.Logger
{
    interface IKFSLoggerConfiguration
    {
        string LogConfigFile { get; }

        string LogOutputPath { get; }

        string LogOutputName { get; }
    }
}
