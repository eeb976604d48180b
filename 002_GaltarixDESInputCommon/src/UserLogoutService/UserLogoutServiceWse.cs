using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Microsoft.Web.Services3;
namespace Galtarix.DES.Input.Common.UserLogoutService
{
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[WebServiceBinding(Name="UserLogoutServiceSOAP11Binding", Namespace="http://job.wsc.des.galtarix.com")]
	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
	public class UserLogoutServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol
	{
		public UserLogoutServiceWse() {
			this.Url = Galtarix.DES.Input.Common.Properties.Settings.Default.Common_UserLogoutService_UserLogoutService;
		}

		[SoapDocumentMethod("urn:logout2", RequestNamespace="http://job.wsc.des.galtarix.com", ResponseNamespace="http://job.wsc.des.galtarix.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: XmlElement("return", IsNullable=true)]
		public WscUserLogoutResponse logout2([XmlElement(IsNullable=true)] string userName, [XmlElement(IsNullable=true)] string deviceId)
		{
			object[] results = this.Invoke("logout2", new object[] {
						userName,
						deviceId});
			return ((WscUserLogoutResponse)(results[0]));
		}
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscUserLogoutResponse
	{
		public int resultCode;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string errorMessage;
	}
}
