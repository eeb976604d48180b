/*
 * Contract that releases a batch for a form type, returning an int, and that can be shut down.
 */
using Galtarix.IKFSLib.FormTypes;

namespace Galtarix.IKFSLib.Release
{
    public interface IKFSReleaseManager
    {
        int Release(IKFSFormType formType, string reservedGaltarixCaptureMetadata, string batchName);
        void Shutdown ();
    }
}
