using Galtarix.IKFSLib.FormTypes;
using Galtarix.IKFSLib.Release;

namespace Galtarix.VelmeNix.Release
{
    /// <summary>
    /// Releases batches through one KFSReleaseWorker, one call at a time because the worker keeps
    /// per-batch state. The worker is replaced once it is older than its recycle time.
    /// </summary>
    public class KFSReleaseManager : KFSObject, IKFSReleaseManager
    {
        private readonly object workerLock = new object();
        private KFSReleaseWorker worker;

        public int Release(IKFSFormType formType, string reservedGaltarixCaptureMetadata, string batchName)
        {
            lock (workerLock)
            {
                if (worker != null && worker.ShouldRecycle())
                {
                    worker.Dispose();
                    worker = null;
                }
                if (worker == null)
                {
                    worker = new KFSReleaseWorker();
                }
                return worker.PerformRelease(formType, reservedGaltarixCaptureMetadata, batchName);
            }
        }

        public void Shutdown()
        {
            lock (workerLock)
            {
                if (worker != null)
                {
                    worker.Dispose();
                    worker = null;
                }
            }
        }
    }
}
