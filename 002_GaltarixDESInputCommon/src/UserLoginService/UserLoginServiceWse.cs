using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Microsoft.Web.Services3;
namespace Galtarix.DES.Input.Common.UserLoginService
{
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[WebServiceBinding(Name="UserLoginServiceSOAP11Binding", Namespace="http://job.wsc.des.galtarix.com")]
	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
	public class UserLoginServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol
	{
		public UserLoginServiceWse() {
			this.Url = Galtarix.DES.Input.Common.Properties.Settings.Default.Common_UserLoginService_UserLoginService;
		}

		[SoapDocumentMethod("urn:login2", RequestNamespace="http://job.wsc.des.galtarix.com", ResponseNamespace="http://job.wsc.des.galtarix.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: XmlElement("return", IsNullable=true)]
		public WscUserLoginResponse login2([XmlElement(IsNullable=true)] string userName, [XmlElement(IsNullable=true, DataType="base64Binary")] byte[] encryptedPassword, [XmlElement(IsNullable=true)] string deviceId)
		{
			object[] results = this.Invoke("login2", new object[] {
						userName,
						encryptedPassword,
						deviceId});
			return ((WscUserLoginResponse)(results[0]));
		}
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscUserLoginResponse
	{
		public int resultCode;

		public bool userLoggedIn;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string correctCaseUserName;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string errorMessage;

		[System.Xml.Serialization.XmlElementAttribute("personalShortCuts", IsNullable=true)]
		public WscDestination[] personalShortCuts;
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscDestination : Galtarix.DES.Input.Common.WscCommon.WscDestinationData
	{
		[System.Xml.Serialization.XmlElementAttribute("indexFields", IsNullable=true)]
		public WscIndexField[] indexFields;
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscIndexField : Galtarix.DES.Input.Common.WscCommon.WscIndexFieldData
	{
	}
}
