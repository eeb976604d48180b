using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Microsoft.Web.Services3;
namespace Galtarix.DES.Input.Common.GetIndexFieldsService
{
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[WebServiceBinding(Name="GetIndexFieldsServiceSOAP11Binding", Namespace="http://job.wsc.des.galtarix.com")]
	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
	public class GetIndexFieldsServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol
	{
		public GetIndexFieldsServiceWse() {
			this.Url = Galtarix.DES.Input.Common.Properties.Settings.Default.Common_GetIndexFieldsService_GetIndexFieldsService;
		}

		[SoapDocumentMethod("urn:getIndexFields", RequestNamespace="http://job.wsc.des.galtarix.com", ResponseNamespace="http://job.wsc.des.galtarix.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: XmlElement("return", IsNullable=true)]
		public WscIndexFieldsResponse getIndexFields([XmlElement(IsNullable=true)] WscIndexFieldsRequest request)
		{
			object[] results = this.Invoke("getIndexFields", new object[] {
						request});
			return ((WscIndexFieldsResponse)(results[0]));
		}
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscIndexFieldsRequest
	{
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string jobId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string wscClientId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string wscClientIp;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string userName;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string backendId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string dataStoreName;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string formTypeId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string shortcutName;

		[System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)]
		public byte[] encryptedPassword;

		public int shortcutTypeOrdinal;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool shortcutTypeOrdinalSpecified;
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscIndexFieldsResponse
	{
		public int resultCode;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string errorMessage;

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
