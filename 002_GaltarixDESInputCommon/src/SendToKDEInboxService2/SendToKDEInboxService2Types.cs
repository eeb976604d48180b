/*
 * Request, response and event types for the sendToInbox call, shaped for XmlSerializer in the same
 * job namespace as the other services. Only WscSendToKDEInboxRequest adds a member to the shared
 * job request: the inbox user.
 */
using System;
using System.ComponentModel;

namespace Galtarix.DES.Input.Common.SendToKDEInboxService2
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
	public partial class WscSendToKDEInboxRequest : Galtarix.DES.Input.Common.WscCommon.WscJobRequestData
	{
		/// <summary>
		/// A null user is sent as an xsi:nil element rather than omitted.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string inboxUser;
	}

	public delegate void sendToInboxCompletedEventHandler(object sender, sendToInboxCompletedEventArgs e);

	public class sendToInboxCompletedEventArgs : Galtarix.DES.Input.Common.WscCommon.WscCompletedEventArgs
	{
		/// <summary>
		/// The constructor is internal, so only this assembly creates these; all four values pass
		/// straight to WscCompletedEventArgs.
		/// </summary>
		internal sendToInboxCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
				base(results, exception, cancelled, userState) {
		}
	}
}
