using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Microsoft.Web.Services3;
using System.Xml;
using Galtarix.DES.Input.Common.SendImageService2;
namespace Galtarix.DES.Input.Common.SendImageService2
{
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[WebServiceBinding(Name="SendImageService2SOAP11Binding", Namespace="http://job.wsc.des.galtarix.com")]
	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
	[System.Xml.Serialization.XmlInclude(typeof(WscRequest))]
	public class SendImageService2Wse : Microsoft.Web.Services3.WebServicesClientProtocol 
	{
		
		private System.Threading.SendOrPostCallback sendImageOperationCompleted;
		
		private bool useDefaultCredentialsSetExplicitly;
		
		public SendImageService2Wse() {
			this.Url = Galtarix.DES.Input.Common.Properties.Settings.Default.Common_SendImageService2_SendImageService2;
			if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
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
		
		public event sendImageCompletedEventHandler sendImageCompleted;

		[SoapDocumentMethod("urn:sendImage", RequestNamespace="http://job.wsc.des.galtarix.com", ResponseNamespace="http://job.wsc.des.galtarix.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: XmlElement("return", IsNullable=true)]
		public WscResponse sendImage([XmlElement(IsNullable=true)] WscSendImageRequest wsRequest, [XmlElement(IsNullable=true, DataType="base64Binary")] byte[] image, [XmlElement(IsNullable=true, DataType="base64Binary")] byte[] metadata) 
		{
            object[] results = this.Invoke("sendImage", new object[] {
						wsRequest,
						image,
						metadata});
            return ((WscResponse)(results[0]));
        }
		
		public void sendImageAsync(WscSendImageRequest wsRequest, byte[] image, byte[] metadata) {
			this.sendImageAsync(wsRequest, image, metadata, null);
		}
		
		public void sendImageAsync(WscSendImageRequest wsRequest, byte[] image, byte[] metadata, object userState) {
			if ((this.sendImageOperationCompleted == null)) {
				this.sendImageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendImageOperationCompleted);
			}
			this.InvokeAsync("sendImage", new object[] {
						wsRequest,
						image,
						metadata}, this.sendImageOperationCompleted, userState);
		}
		
		private void OnsendImageOperationCompleted(object arg) {
			if ((this.sendImageCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.sendImageCompleted(this, new sendImageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new void CancelAsync(object userState) {
			base.CancelAsync(userState);
		}
		
		private bool IsLocalFileSystemWebService(string url) {
			if (((url == null) 
						|| (url == String.Empty))) {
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
