using Galtarix.AscentCaptureModule;

namespace Galtarix.VelmeNix.KFSValidation{
    /// <summary>
    /// This serves as a context to the calling location of Galtarix Capture Validation. 
    /// </summary>
    public enum CallingContext{
        /// <summary>
        /// Enum default, and therefore the value of a document whose context was never set, is
        /// GaltarixCapture.
        /// </summary>
        GaltarixCapture, GaltarixFrontOfficeServerWebClient, GaltarixFrontOfficeServerDevice
    }

    /// <summary>
    /// This serves to provide a means of acquiring the point of entry location for how
    /// the document has gotten into Galtarix Capture ValidationLib.  This can point
    /// to Thick client, Front Office Server, etc.
    /// </summary>
    public class ValidationContext{
        /// <summary>
        /// return the point or entry to the current document being processed by 
        /// Galtarix Capture ValidationLib.  This documents may be populated
        /// by Galtarix Front Office Server or Galtarix Capture.
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public static CallingContext GetCurrentContext(Document document) {
            // Any document that is not KFSDocument, including null, is reported as GaltarixCapture,
            // so this method never throws.
            if (document is KFSDocument){
                KFSDocument kfsdocument = (KFSDocument)document;
                return kfsdocument.CurrentCallingContext;
            }
            
            return CallingContext.GaltarixCapture;
        }
    }
}
