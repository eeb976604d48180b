using System;
using System.IO;
using Galtarix.ASBU.Configuration;
using Galtarix.IKFSLib;
using Galtarix.VelmeNix;

namespace Galtarix.Tests.Server
{
    /// <summary>
    /// The server library as KFSInterfaceManager hands it out, over the capture stand-in's sample
    /// install (stubs/capture/bin/CaptureSample, built with the solution) and a fresh local folder.
    /// </summary>
    internal static class ServerSample
    {
        internal static readonly IKFSInterface Kfs;

        static ServerSample()
        {
            string bin = Path.GetDirectoryName(typeof(ServerSample).Assembly.Location);
            Environment.SetEnvironmentVariable(AscentInfo.ServerPathVariable,
                Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "stubs", "capture", "bin", "CaptureSample")));
            Environment.SetEnvironmentVariable(AscentInfo.LocalPathVariable,
                Path.Combine(Path.GetTempPath(), "galtarix-server-" + Guid.NewGuid().ToString("N")));
            Kfs = new KFSInterfaceManager().KFSInterface;
        }
    }
}
