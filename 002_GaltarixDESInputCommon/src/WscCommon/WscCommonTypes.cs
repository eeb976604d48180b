/*
 * Base types that several service proxies derive from, so the shared request, job, response,
 * destination and index field members are declared once. Each service's WscRequest and WscResponse
 * inherit WscRequestData and WscResponseData, and job requests such as sendImage extend
 * WscJobRequestData. XmlSerializer writes base members before derived ones, all in the one job
 * namespace. WscCompletedEventArgs is the common base for each service's completed-event args.
 */
using System;
using System.ComponentModel;

namespace Galtarix.DES.Input.Common.WscCommon
{
	// Members that the web-service data types of several services share (generated proxy code).
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscIndexFieldData
	{
		/// <summary>
		/// Because it is marked nullable, a null string is written as an xsi:nil element instead of
		/// being dropped; the same holds for each nullable member below.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string dataType;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string name;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string value;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string min;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string max;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string displayName;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string width;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string scale;

		/// <summary>
		/// Plain bools with no Specified partner are always written, as false when unset.
		/// </summary>
		public bool required;

		public bool hidden;

		public bool forceMatch;

		public bool batchClassIndexField;

		public bool documentClassIndexField;

		/// <summary>
		/// Each option becomes its own options element, with no wrapper element.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("options", IsNullable=true)]
		public string[] options;
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscDestinationData
	{
		public sbyte backendType;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string backendId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string dataStoreName;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string displayValue;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string formTypeId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string id;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string value;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string shortcutName;

		/// <summary>
		/// This is always serialized; unlike WscDestination in the image service, there is no
		/// shortcutTypeOrdinalSpecified to suppress it.
		/// </summary>
		public int shortcutTypeOrdinal;
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscRequestData
	{
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string wscClientId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string wscClientIp;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string jobId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string userName;

		/// <summary>
		/// The bytes are sent as base64 text; no encryption happens here, and the value goes out as
		/// the caller set it.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)]
		public byte[] encryptedPassword;
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscJobRequestData : WscRequestData
	{
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string wscClientType;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string abortedReason;

		/// <summary>
		/// Each value field from here on is written only when its Specified partner is true, so a
		/// request can leave out imageType, partNumber and the flags entirely.
		/// </summary>
		public short imageType;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool imageTypeSpecified;

		public int partNumber;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool partNumberSpecified;

		public bool done;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool doneSpecified;

		public bool cancelled;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool cancelledSpecified;

		public bool aborted;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool abortedSpecified;
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscResponseData
	{
		public int resultCode;

		/// <summary>
		/// This is nullable so the reply can say nothing about retrying: null is written as xsi:nil
		/// and read back as null.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public bool? retryOk;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string errorMessage;
	}

	/// <summary>
	/// Keeps the raw results array next to the error, cancel flag and user state that
	/// AsyncCompletedEventArgs stores.
	/// </summary>
	public class WscCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		/// <summary>
		/// The constructor is internal, so these args are built only within this assembly, by the
		/// subclasses' constructors.
		/// </summary>
		internal WscCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
				base(exception, cancelled, userState) {
			this.results = results;
		}
	}
}
