#pragma warning disable 1591

namespace Galtarix.DES.Input.Common.SendToKDEInboxService2 {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Microsoft.Web.Services3;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SendToKDEInboxService2SOAP11Binding", Namespace="http://job.wsc.des.galtarix.com")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WscRequest))]
    public class SendToKDEInboxService2Wse : Microsoft.Web.Services3.WebServicesClientProtocol {
        
        private System.Threading.SendOrPostCallback sendToInboxOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public SendToKDEInboxService2Wse() {
            this.Url = global::Galtarix.DES.Input.Common.Properties.Settings.Default.Common_SendToKDEInboxService2_SendToKDEInboxService2;


            // Test if the WebService URL is http[s]://localhost. If this is true, use the HttpWebClientProtocol.
            if (this.IsLocalFileSystemWebService(this.Url))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event sendToInboxCompletedEventHandler sendToInboxCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:sendToInbox", RequestNamespace="http://job.wsc.des.galtarix.com", ResponseNamespace="http://job.wsc.des.galtarix.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public WscResponse sendToInbox([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] WscSendToKDEInboxRequest wsRequest, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)] byte[] image, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)] byte[] metadata) {
            object[] results = this.Invoke("sendToInbox", new object[] {
                        wsRequest,
                        image,
                        metadata});
            return ((WscResponse)(results[0]));
        }
        
        /// <remarks/>
        public void sendToInboxAsync(WscSendToKDEInboxRequest wsRequest, byte[] image, byte[] metadata) {
            this.sendToInboxAsync(wsRequest, image, metadata, null);
        }
        
        /// <remarks/>
        public void sendToInboxAsync(WscSendToKDEInboxRequest wsRequest, byte[] image, byte[] metadata, object userState) {
            if ((this.sendToInboxOperationCompleted == null)) {
                this.sendToInboxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendToInboxOperationCompleted);
            }
            this.InvokeAsync("sendToInbox", new object[] {
                        wsRequest,
                        image,
                        metadata}, this.sendToInboxOperationCompleted, userState);
        }
        
        private void OnsendToInboxOperationCompleted(object arg) {
            if ((this.sendToInboxCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendToInboxCompleted(this, new sendToInboxCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }

        private bool IsLocalFileSystemWebService(string url)
        {
            if (((url == null) 
                        || (url == string.Empty)))
            {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0)))
            {
                return true;
            }
            return false;
        }
    }
}

namespace Galtarix.DES.Input.Common.Messaging.WebServices {
    using System;
    using System.Net;
    using System.Xml;
    using System.Threading;
    using Microsoft.Web.Services3;
    using Galtarix.DES.Input.Common;
    using Galtarix.DES.Input.Common.SendToKDEInboxService2;
    using Galtarix.DES.Input.Common.Messaging.Protocol;
    using Microsoft.Web.Services3.Messaging;
    using System.Xml.Serialization;

    /// <summary>
    /// Purpose of this class is to treat gracefully the situation
    /// where we are supposed to get a response in MTOM format
    /// but in fact get an exception/error response without MTOM encoding.
    /// In this situation, we just treat the response as being non-MTOM.
    /// </summary>
    public class SendToKDEInboxService2WseCustom : SendToKDEInboxService2Wse
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger (typeof(SendToKDEInboxService2WseCustom));

        public SendToKDEInboxService2WseCustom ()
        {
        }

        /// <summary>
        /// Turns off MTOM when the web-service answers with a plain text response.
        /// </summary>
        /// <param name="request">the WebRequest sent to the web-service.</param>
        /// <returns>the response.</returns>
        protected override System.Net.WebResponse GetWebResponse (System.Net.WebRequest request)
        {
            var response = base.GetWebResponse (request);

            var responseContentTypeStr = response.Headers [HttpResponseHeader.ContentType];

            var isTextResponse = (responseContentTypeStr == null) || responseContentTypeStr.ToLower ().StartsWith ("text/xml") || responseContentTypeStr.ToLower ().StartsWith ("text/html");
            if (isTextResponse)
            {
                this.RequireMtom = false;
                logger.Debug ("Got non-MTOM response, content type = " + responseContentTypeStr);
            }
            return response;
        }
    } // end SendToKDEInboxService2WseCustom

    public class SendToKDEInboxWSRequestSender : BaseWSRequestSender {

        // path after the last / of the URL
        private const String SendToKDEInboxServicePath = "SendToKDEInboxService2";
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(SendToKDEInboxWSRequestSender));

        private SendToKDEInboxService2WseCustom sendToKDEInboxService;

        /// <summary>
        /// Instantiates a new instance of this class.
        /// </summary>
        public SendToKDEInboxWSRequestSender() {
            this.sendToKDEInboxService = new SendToKDEInboxService2WseCustom();
            this.sendToKDEInboxService.RequireMtom = true;
        }

        protected override MfpServerResponse InvokeWebService(MfpRequest request) {
            this.sendToKDEInboxService.RequireMtom = true;
            this.sendToKDEInboxService.CookieContainer = ApplicationResources.Instance.CookieJar;
            MfpSendToMeRequest sendToMeRequest = (MfpSendToMeRequest)request;
            WscSendToKDEInboxRequest wsRequest = this.GetWSRequest(sendToMeRequest);
            byte[][] imageAndMetadata = GetImageAndMetadata(sendToMeRequest);
            byte[] image = imageAndMetadata[0];
            byte[] metadata = imageAndMetadata[1];
            WscResponse sendToKDEInboxResponse = this.sendToKDEInboxService.sendToInbox(wsRequest, image, metadata);
            MfpServerResponse response = this.GetResponse(sendToKDEInboxResponse);
            logger.Debug("Response result code = " + response.ResultCode);
            return response;
        }

        /// <summary>
        ///  Gets the response to be returned by this class.
        /// </summary>
        /// <param name="sendToKDEInboxResponse">the sendToInbox response</param>
        /// <returns><c>MfpServerResponse</c> containing the fields returned by the sendToInbox</returns>
        private MfpServerResponse GetResponse(WscResponse sendToKDEInboxResponse) {
            MfpServerResponse response = new MfpServerResponse();
            response.ResultCode = sendToKDEInboxResponse.resultCode;
            response.RetryOk = sendToKDEInboxResponse.retryOk;
            response.ErrorMessage = sendToKDEInboxResponse.errorMessage;
            return response;
        }

        /// <summary>
        ///  Builds the web-service request from the given request.
        /// </summary>
        /// <param name="request">the send to inbox request</param>
        /// <returns>the web-service request</returns>
        private WscSendToKDEInboxRequest GetWSRequest(MfpSendToMeRequest request) {
            WscSendToKDEInboxRequest wsRequest = new WscSendToKDEInboxRequest();
            wsRequest.wscClientId = request.DeviceId;
            wsRequest.wscClientIp = request.DeviceIp;
            wsRequest.wscClientType = request.DeviceType;
            wsRequest.jobId = request.JobId;
            if (request.Password != null) {
                wsRequest.encryptedPassword = encrypt(request.Password);
            }
            wsRequest.userName = request.UserName;
            wsRequest.imageTypeSpecified = true;
            wsRequest.imageType = request.ImageType;
            wsRequest.partNumber = request.PartNumber;
            wsRequest.partNumberSpecified = true;
            wsRequest.done = request.IsDone;
            wsRequest.doneSpecified = request.IsDone;
            wsRequest.cancelled = request.Cancelled;
            wsRequest.cancelledSpecified = request.Cancelled;
            wsRequest.aborted = request.IsAborted;
            wsRequest.abortedSpecified = request.IsAborted;
            wsRequest.abortedReason = request.AbortedReason;
            wsRequest.inboxUser = request.InboxUser;

            logger.Debug("wsRequest.wscClientId=" + wsRequest.wscClientId);
            logger.Debug("wsRequest.wscClientIp=" + wsRequest.wscClientIp);
            logger.Debug("wsRequest.wscClientType=" + wsRequest.wscClientType);
            logger.Debug("wsRequest.jobId=" + wsRequest.jobId);
            logger.Debug("wsRequest.password=******");
            logger.Debug("wsRequest.userName=" + wsRequest.userName);
            logger.Debug("wsRequest.imageTypeSpecified=" + wsRequest.imageTypeSpecified);
            logger.Debug("wsRequest.imageType=" + wsRequest.imageType);
            logger.Debug("wsRequest.partNumber=" + wsRequest.partNumber);
            logger.Debug("wsRequest.done=" + wsRequest.done);
            logger.Debug("wsRequest.cancelled=" + wsRequest.cancelled);
            logger.Debug("wsRequest.aborted=" + wsRequest.aborted);
            logger.Debug("wsRequest.abortedReason=" + wsRequest.abortedReason);
            return wsRequest;
        }

        protected override String GetServicePath() {
            return SendToKDEInboxServicePath;
        }

        protected override String Url {
            get {
                return this.sendToKDEInboxService.Url;
            }
            set {
                this.sendToKDEInboxService.Url = value;
            }
        }

        protected override int CommTimeoutSecs {
            get {
                return this.sendToKDEInboxService.Timeout / 1000;
            }
            set {
                this.sendToKDEInboxService.Timeout = value * 1000;
            }
        }
    }
}
#pragma warning restore 1591
