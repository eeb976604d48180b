using Galtarix.IKFSLib;
using Galtarix.VelmeNix;

namespace Galtarix.Tests.Server
{
    /// <summary>
    /// The server library as KFSInterfaceManager hands it out, over the capture stand-in's sample
    /// install (CaptureSample).
    /// </summary>
    internal static class ServerSample
    {
        internal static readonly IKFSInterface Kfs;

        static ServerSample()
        {
            CaptureSample.Use();
            Kfs = new KFSInterfaceManager().KFSInterface;
        }
    }
}
