#pragma warning disable 1591

namespace Galtarix.DES.Input.Common.SendWithCoversheetService2 {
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
    [System.Web.Services.WebServiceBindingAttribute(Name="SendWithCoversheetService2SOAP11Binding", Namespace="http://job.wsc.des.galtarix.com")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WscRequest))]
    public class SendWithCoversheetService2Wse : Microsoft.Web.Services3.WebServicesClientProtocol {
        
        private System.Threading.SendOrPostCallback submitRequestOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public SendWithCoversheetService2Wse() {
            this.Url = global::Galtarix.DES.Input.Common.Properties.Settings.Default.Common_SendWithCoversheetService2_SendWithCoversheetService2;


            // Test if the WebService URL is http[s]://localhost. If this is true, use the HttpWebClientProtocol.
            if (this.IsLocalFileSystemWebService(this.Url)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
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
        public event submitRequestCompletedEventHandler submitRequestCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:submitRequest", RequestNamespace="http://job.wsc.des.galtarix.com", ResponseNamespace="http://job.wsc.des.galtarix.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public WscResponse submitRequest([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] WscSendWithCoversheetRequest request, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)] byte[] image, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)] byte[] metadata) {
            object[] results = this.Invoke("submitRequest", new object[] {
                        request,
                        image,
                        metadata});
            return ((WscResponse)(results[0]));
        }
        
        /// <remarks/>
        public void submitRequestAsync(WscSendWithCoversheetRequest request, byte[] image, byte[] metadata) {
            this.submitRequestAsync(request, image, metadata, null);
        }
        
        /// <remarks/>
        public void submitRequestAsync(WscSendWithCoversheetRequest request, byte[] image, byte[] metadata, object userState) {
            if ((this.submitRequestOperationCompleted == null)) {
                this.submitRequestOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsubmitRequestOperationCompleted);
            }
            this.InvokeAsync("submitRequest", new object[] {
                        request,
                        image,
                        metadata}, this.submitRequestOperationCompleted, userState);
        }
        
        private void OnsubmitRequestOperationCompleted(object arg) {
            if ((this.submitRequestCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.submitRequestCompleted(this, new submitRequestCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }

        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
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
    using Microsoft.Web.Services3;
    using Galtarix.DES.Input.Common.SendWithCoversheetService2;
    using Microsoft.Web.Services3.Messaging;
    using System.Xml.Serialization;

    /// <summary>
    /// Purpose of this class is to treat gracefully the situation
    /// where we are supposed to get a response in MTOM format
    /// but in fact get an exception/error response without MTOM encoding.
    /// In this situation, we just treat the response as being non-MTOM.
    /// </summary>
    public class SendWithCoversheetService2WseCustom : SendWithCoversheetService2Wse
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger (typeof(SendWithCoversheetService2WseCustom));

        protected override System.Net.WebResponse GetWebResponse (System.Net.WebRequest request)
        {
            System.Net.WebResponse response = base.GetWebResponse (request);
            string responseContentTypeStr = response.Headers [HttpResponseHeader.ContentType];
            bool isTextResponse = ((responseContentTypeStr == null)
                || 
                responseContentTypeStr.ToLower ().StartsWith ("text/xml") ||
                responseContentTypeStr.ToLower ().StartsWith ("text/html"));
            if (isTextResponse)
            {
                RequireMtom = false;
                logger.Debug ("Got non-MTOM response, content type = " + responseContentTypeStr);
            }
            return response;
        }
    }
}

#pragma warning restore 1591
