using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Microsoft.Web.Services3;
namespace Galtarix.DES.Input.Common.RetrieveAllUsersService
{
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[WebServiceBinding(Name="RetrieveAllUsersServiceSOAP11Binding", Namespace="http://job.wsc.des.galtarix.com")]
	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
	public class RetrieveAllUsersService : System.Web.Services.Protocols.SoapHttpClientProtocol
	{
		public RetrieveAllUsersService() {
			this.Url = Galtarix.DES.Input.Common.Properties.Settings.Default.Common_RetrieveAllUsersService_RetrieveAllUsersService;
		}

		[SoapDocumentMethod("urn:getAllUsers2", RequestNamespace="http://job.wsc.des.galtarix.com", ResponseNamespace="http://job.wsc.des.galtarix.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: XmlElement("return", IsNullable=true)]
		public WscRetrieveAllUsersResponse getAllUsers2([XmlElement(IsNullable=true)] string deviceId, [XmlElement(IsNullable=true)] string afterThisUser, int numberLimit, [XmlIgnore] bool numberLimitSpecified)
		{
			object[] results = this.Invoke("getAllUsers2", new object[] {
						deviceId,
						afterThisUser,
						numberLimit,
						numberLimitSpecified});
			return ((WscRetrieveAllUsersResponse)(results[0]));
		}
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscRetrieveAllUsersResponse : Galtarix.DES.Input.Common.WscCommon.WscResponseData
	{
		[System.Xml.Serialization.XmlElementAttribute("usersArray", IsNullable=true)]
		public string[] usersArray;
	}
}
