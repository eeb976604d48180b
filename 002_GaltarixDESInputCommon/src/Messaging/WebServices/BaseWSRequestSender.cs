using System;
using System.IO;
using System.Text;
using log4net;
using Galtarix.DES.Input.Common.Messaging.Protocol;
using Galtarix.DES.Input.Common.Util;

namespace Galtarix.DES.Input.Common.Messaging.WebServices{
    /// <summary>
    /// Abstract base request sender for web services.
    /// This class is responsible for instantiating and
    /// parameterizing proper web service proxy object.
    /// </summary>
    public abstract class BaseWSRequestSender : IWSRequestSender{
        protected const String HTTP = "http://";
        protected const String HTTPS = "https://";
        protected const String WS_PATH = "/KFS/axis2/services/";
        /// <summary>
        /// Subclasses map these onto their proxy; CheckSettings reads and may write both on every
        /// request.
        /// </summary>
        protected abstract string Url{ get; set; }
        protected abstract int CommTimeoutSecs{ get; set; }
        /// <summary>Key to encrypt and decrypt network data stream -> imagebytes.</summary>
        private const String keyInHex = "<ENCRYPTION_KEY_HEX>";

        private static ILog logger = LogManager.GetLogger(typeof(BaseWSRequestSender));

        /// <summary>Accepts only certificates without policy errors.</summary>
        public static bool ValidateServerCertificate(
               object sender,
               System.Security.Cryptography.X509Certificates.X509Certificate certificate,
               System.Security.Cryptography.X509Certificates.X509Chain chain,
               System.Net.Security.SslPolicyErrors sslPolicyErrors){
            // Any policy error, such as a name mismatch or an untrusted chain, rejects the server.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }
        /// <summary> 
        /// Sends the given protocol message request object 
        /// to the web service and returns a protocol message 
        /// response object, or a protocol message error containing
        /// the cause of the request faliure.<br>
        /// Throws ServiceNotAvailableException if the target web service is not available to receive requests, 
        /// or if the web service server can not be reached. <br>
        /// Throws WebServiceException for all other faliures.
        /// </summary> 
        public MfpServerResponse SendRequest(MfpRequest request){
            // Endpoint and timeout are refreshed from ApplicationResources before each call, so
            // configuration changes take effect without recreating the sender.
            CheckSettings();
            if(request is MfpGetProfileRequest || request is MfpGetAllUsersRequest){
                // Do not log messages to the server - way too frequent!
            }else{
                logger.Debug("Using URL=" + Url + ", timeout=" + CommTimeoutSecs);
            }
            // This callback is process-wide in ServicePointManager. It is reassigned on every
            // request and applies to all HTTPS connections in the process.
            System.Net.ServicePointManager
                .ServerCertificateValidationCallback =
                    new System.Net.Security.RemoteCertificateValidationCallback
                                            (ValidateServerCertificate);
            MfpServerResponse response;
            try{
                response = InvokeWebService(request);
            }catch (System.Web.Services.Protocols.SoapException e){
                // Only SOAP faults are wrapped, always with RetryOk false; other exceptions reach
                // the caller unchanged. A null message falls back to the exception type name.
                WebServiceException ex = new WebServiceException("Web service exception: " + (e.Message ?? e.GetType().Name), e);
                ex.RetryOk = false;
                throw ex;
            } 

            return response;
       }

        protected static string GetHttpUrl(
            TransportProtocol protocol, 
            string host, 
            int port, 
            string path){
            // Any protocol other than https gets the http scheme.
            string beginningOfUrl = protocol.Equals(
                TransportProtocol.https) ? HTTPS : HTTP;
            string url = beginningOfUrl + host + GetPort(
                protocol, port) + path;
            return url;
        }
        /// <summary>
        /// Get the port extension to the URL string. If the port arg is
        /// the default port, return an empty string and let the Apache
        /// proxy figure out the right destination based on which protocol
        /// is passed.
        /// </summary>
        private static string GetPort(TransportProtocol protocol, int port){
            string postfixPort = "";
            // Ports of zero or below are never appended. For example, http with 80 or https with
            // 443 adds no port, http with 8080 adds ":8080", and http with 443 adds ":443".
            if (port > 0 ) {
                if ((!port.Equals(80) && protocol.Equals(TransportProtocol.http)) 
                    ||
                    (!port.Equals(443) && protocol.Equals(TransportProtocol.https))) {
                    postfixPort = ":" + port;
                }
            }
            return postfixPort;
        }

        /// <summary>Invokes the actual sub-class web service.</summary>
        protected abstract MfpServerResponse InvokeWebService(MfpRequest request);
        
        /// <summary>Gets the sub-class's service path.</summary>
        /// <summary>e.g., GetProfileService, sibce SubmitService</summary>
        protected abstract String GetServicePath();

        /// <summary> 
        /// Sets the web service's endpoint and timeout, if either has changed
        /// </summary> 
        protected void CheckSettings(){
            // Locks the sender so concurrent requests don't interleave the compare-and-set of Url
            // and timeout.
            lock(this){
                ApplicationResources resources = ApplicationResources.Instance;
                // For example, https with port 443 yields the https scheme, then the host with no
                // port, then WS_PATH and the service path.
                string url = GetHttpUrl(
                    resources.DesServerProtocol, 
                    resources.DesServerHost,
                    resources.DesServerPort, 
                    WS_PATH + GetServicePath()
                    );
                if(!Url.Equals(url)){
                    logger.Debug("Changing URL from " + Url + " to " + url);
                    Url = url;
                }

                if(CommTimeoutSecs != resources.DesServerCommTimeoutSecs){
                    logger.Debug(
                        "Changing timeout from " + 
                        CommTimeoutSecs + " to " + 
                        resources.DesServerCommTimeoutSecs+" secs");

                    CommTimeoutSecs = resources.DesServerCommTimeoutSecs;
                }
            } // lock(this)
        }

        /// <summary>
        /// The asi application uploads an encrypted checksum 
        /// plus an encrypted version of the image. This method retrieves those.
        /// </summary>
        /// <param name="msr">Request object.</param>
        /// <returns>Array of byte arrays. Element 0 is the image. Element 1 is the md5checksum of the image.</returns>
        protected static byte[][] GetImageAndMetadata(MfpSubmitRequest msr)
        {
            FileInfo imageFile = msr.ImageFile;
            // As of the Fri, Feb 10, 2012, all requests to server should
            // include a multipart mime log file. Since a job can be cancelled/aborted
            // at any time or on any step, the image 
            // file might not be there in request. 
            // So, we must ensure that there is the 0 byte log file.
            byte[] bytes = new byte[0];
            // The empty array stands in when there is no image, so the request still carries a
            // zero-length part and a checksum of it.
            if (imageFile != null)
            {
                bytes = File.ReadAllBytes(imageFile.FullName);

            } else if (!msr.IsDone && !msr.IsAborted && !msr.Cancelled) {
                // A missing image is logged as an error only for a job that is not done, aborted
                // or cancelled.
                logger.Error("No image file in MfpSubmitRequest");
            }
            logger.Debug("Image size = " + bytes.Length);
            // Encrypting the md5 two levels instead of one level may have
            //  been over thinking things. Whatever...
            byte[] encryptedchecksum = Utils.Encrypt(
                                        Utils.GetCheckSum(bytes), 
                                        keyInHex);
            // Callers rely on this order: element 0 is the image bytes and element 1 is the
            // encrypted checksum.
            return new byte[2][]{bytes, encryptedchecksum};
        }

        /// <summary>
        /// Encrypt the given byte array. 
        /// </summary>
        /// <param name="data">Byte array to encrypt</param>
        /// <returns></returns>
        protected static byte[] encrypt(byte[] data)
        {
            return Utils.Encrypt(data, keyInHex);
        }

        /// <summary>
        /// Encrypt the given string. 
        /// </summary>
        /// <param name="str">Byte string to encrypt</param>
        protected static byte[] encrypt(string str)
        {
            // The string is encoded as UTF-8 before encryption.
            UTF8Encoding utf8 = new UTF8Encoding();
            return encrypt(utf8.GetBytes(str));
        }

    }
}
