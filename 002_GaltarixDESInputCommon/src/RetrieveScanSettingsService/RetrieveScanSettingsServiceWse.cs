using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Microsoft.Web.Services3;
namespace Galtarix.DES.Input.Common.RetrieveScanSettingsService
{
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[WebServiceBinding(Name="RetrieveScanSettingsServiceSOAP11Binding", Namespace="http://job.wsc.des.galtarix.com")]
	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
	public class RetrieveScanSettingsServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol
	{
		public RetrieveScanSettingsServiceWse() {
			this.Url = Galtarix.DES.Input.Common.Properties.Settings.Default.Common_RetrieveScanSettingsService_RetrieveScanSettingsService;
		}

		[SoapDocumentMethod("urn:getScanSettings", RequestNamespace="http://job.wsc.des.galtarix.com", ResponseNamespace="http://job.wsc.des.galtarix.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: XmlElement("return", IsNullable=true)]
		public WscRetrieveScanSettingsResponse getScanSettings([XmlElement(IsNullable=true)] WscRetrieveScanSettingsRequest request)
		{
			object[] results = this.Invoke("getScanSettings", new object[] {
						request});
			return ((WscRetrieveScanSettingsResponse)(results[0]));
		}
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscRetrieveScanSettingsRequest
	{
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string wscClientId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string shortcutName;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string userName;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string shortcutTypeOrdinal;

		[System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)]
		public byte[] encryptedPassword;
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscRetrieveScanSettingsResponse
	{
		public int resultCode;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string errorMessage;

		[System.Xml.Serialization.XmlElementAttribute("settings", IsNullable=true)]
		public WscScanSetting[] settings;
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscScanSetting
	{
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string name;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string value;
	}
}
