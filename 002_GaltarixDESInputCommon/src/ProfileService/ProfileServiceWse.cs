using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Microsoft.Web.Services3;
namespace Galtarix.DES.Input.Common.ProfileService
{
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[WebServiceBinding(Name="ProfileServiceSOAP11Binding", Namespace="http://job.wsc.des.galtarix.com")]
	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
	public class ProfileServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol
	{
		public ProfileServiceWse() {
			this.Url = Galtarix.DES.Input.Common.Properties.Settings.Default.Common_ProfileService_ProfileService;
		}

		[SoapDocumentMethod("urn:getProfile", RequestNamespace="http://job.wsc.des.galtarix.com", ResponseNamespace="http://job.wsc.des.galtarix.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: XmlElement("return", IsNullable=true)]
		public WscProfileResponse getProfile([XmlElement(IsNullable=true)] WscProfileRequest request)
		{
			object[] results = this.Invoke("getProfile", new object[] {
						request});
			return ((WscProfileResponse)(results[0]));
		}
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscProfileRequest
	{
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string wscClientId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string currentProfileId;

		public long currentProfileTimestamp;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool currentProfileTimestampSpecified;
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscProfileResponse
	{
		public int resultCode;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public bool? retryOk;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string errorMessage;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public long? profileTimestamp;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string profileId;

		[System.Xml.Serialization.XmlElementAttribute("shortcuts", IsNullable=true)]
		public WscDestination[] shortcuts;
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
