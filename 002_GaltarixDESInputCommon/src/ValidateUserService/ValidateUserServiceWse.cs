using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Microsoft.Web.Services3;
namespace Galtarix.DES.Input.Common.ValidateUserService
{
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[WebServiceBinding(Name="ValidateUserServiceSOAP11Binding", Namespace="http://job.wsc.des.galtarix.com")]
	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
	public class ValidateUserServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol
	{
		public ValidateUserServiceWse() {
			this.Url = Galtarix.DES.Input.Common.Properties.Settings.Default.Common_ValidateUserService_ValidateUserService;
		}

		[SoapDocumentMethod("urn:validateUser", RequestNamespace="http://job.wsc.des.galtarix.com", ResponseNamespace="http://job.wsc.des.galtarix.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: XmlElement("return", IsNullable=true)]
		public WscValidateUserNameResponse validateUser([XmlElement(IsNullable=true)] string userName, [XmlElement(IsNullable=true)] string deviceId)
		{
			object[] results = this.Invoke("validateUser", new object[] {
						userName,
						deviceId});
			return ((WscValidateUserNameResponse)(results[0]));
		}
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscValidateUserNameResponse
	{
		public bool valid;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string correctCaseUserName;

		public int resultCode;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string errorMessage;
	}
}
