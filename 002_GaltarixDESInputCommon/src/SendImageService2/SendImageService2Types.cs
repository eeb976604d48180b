/*
 * Request, response and event types for the sendImage call, shaped for XmlSerializer in the shared
 * job namespace. WscRequest and WscResponse add nothing to the shared base types.
 * WscSendImageRequest adds one destination, which carries its own index fields. Unlike the login
 * service's destination, these two types stand alone and hold only part of the shared destination
 * and index field members.
 */
using System;
using System.ComponentModel;

namespace Galtarix.DES.Input.Common.SendImageService2
{
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscRequest : Galtarix.DES.Input.Common.WscCommon.WscRequestData
	{
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscResponse : Galtarix.DES.Input.Common.WscCommon.WscResponseData
	{
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscSendImageRequest : Galtarix.DES.Input.Common.WscCommon.WscJobRequestData
	{
		/// <summary>
		/// A null destination is still written, as an element marked xsi:nil, rather than left out.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public WscDestination destination;
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscDestination
	{
		/// <summary>
		/// This is a value type with no Specified partner, so it is always written, as 0 when
		/// unset.
		/// </summary>
		public sbyte backendType;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string backendId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string dataStoreName;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string formTypeId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string id;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string shortcutName;

		/// <summary>
		/// This value is written only when shortcutTypeOrdinalSpecified is true; otherwise the
		/// element is omitted.
		/// </summary>
		public int shortcutTypeOrdinal;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool shortcutTypeOrdinalSpecified;

		/// <summary>
		/// Each entry becomes its own indexFields element, with no wrapping element around the
		/// array.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("indexFields", IsNullable=true)]
		public WscIndexField[] indexFields;
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscIndexField
	{
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string dataType;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string name;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string value;
	}

	public delegate void sendImageCompletedEventHandler(object sender, sendImageCompletedEventArgs e);

	public class sendImageCompletedEventArgs : Galtarix.DES.Input.Common.WscCommon.WscCompletedEventArgs
	{
		/// <summary>
		/// The constructor is internal, so only this assembly builds these args; all four values
		/// pass unchanged to the shared base.
		/// </summary>
		internal sendImageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
				base(results, exception, cancelled, userState) {
		}
	}
}
