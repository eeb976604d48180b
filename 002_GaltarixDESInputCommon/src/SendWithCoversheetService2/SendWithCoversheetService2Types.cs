using System;
using System.ComponentModel;

namespace Galtarix.DES.Input.Common.SendWithCoversheetService2
{
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscRequest
	{
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string wscClientId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string wscClientIp;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string jobId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string userName;

		[System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)]
		public byte[] encryptedPassword;
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscResponse
	{
		public int resultCode;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public bool? retryOk;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string errorMessage;
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscSendWithCoversheetRequest : WscRequest
	{
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string wscClientType;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string abortedReason;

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

	public delegate void submitRequestCompletedEventHandler(object sender, submitRequestCompletedEventArgs e);

	public partial class submitRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal submitRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
				base(exception, cancelled, userState) {
			this.results = results;
		}
	}
}
