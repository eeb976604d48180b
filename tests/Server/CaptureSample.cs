using System;
using System.IO;
using Galtarix.ASBU.Configuration;

namespace Galtarix.Tests.Server
{
    /// <summary>
    /// Points the capture stand-in (AscentInfo) at the sample install that the build puts together in
    /// stubs/capture/bin/CaptureSample, with a fresh local folder for this test run.
    /// </summary>
    internal static class CaptureSample
    {
        internal static readonly string ServerPath = Path.GetFullPath(Path.Combine(
            Path.GetDirectoryName(typeof(CaptureSample).Assembly.Location), "..", "..", "..", "stubs", "capture", "bin", "CaptureSample"));

        internal static readonly string LocalPath = Path.Combine(Path.GetTempPath(), "galtarix-tests-" + Guid.NewGuid().ToString("N"));

        internal static void Use()
        {
            Environment.SetEnvironmentVariable(AscentInfo.ServerPathVariable, ServerPath);
            Environment.SetEnvironmentVariable(AscentInfo.LocalPathVariable, LocalPath);
        }
    }
}
