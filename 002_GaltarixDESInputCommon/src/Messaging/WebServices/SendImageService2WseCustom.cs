using System.Net;

using log4net;

namespace Galtarix.DES.Input.Common.Messaging.WebServices
{
    /// <summary>
    /// WebService Enhancements Extensions class wrapper for SendImageService2WSE.
    /// This wrapper plumbs in MTOM response handling if MTOM requests were used,
    /// but falls back to non-MTOM responses if they are not.
    /// </summary>
    public class SendImageService2WseCustom : SendImageService2.SendImageService2Wse
    {
        private static ILog logger = LogManager.GetLogger(typeof(SendImageService2WseCustom));

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            WebResponse response = base.GetWebResponse(request);
            
            string contentType = response.Headers[HttpResponseHeader.ContentType];
            // A missing content type, or one starting with text/xml or text/html in any case,
            // counts as a plain non-MTOM response.
            bool nonMtomContentType =
                contentType == null
                    || contentType.ToLower().StartsWith("text/xml")
                    || contentType.ToLower().StartsWith("text/html");
            
            if (nonMtomContentType)
            {
                // Never set back to true here, so later calls on this same proxy instance also run
                // without MTOM.
                RequireMtom = false;
                logger.Debug("Got non-MTOM response, content type = " + contentType);
            }
            return response;
        }
    }
}
