/*
 * Request, response and event types for the submitRequest call, shaped for XmlSerializer. None of
 * them adds a member: the coversheet request sends only the shared job request fields, and the
 * response carries only the shared result code, retry flag and error message.
 */
using System;
using System.ComponentModel;

namespace Galtarix.DES.Input.Common.SendWithCoversheetService2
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
	public partial class WscSendWithCoversheetRequest : Galtarix.DES.Input.Common.WscCommon.WscJobRequestData
	{
	}

	public delegate void submitRequestCompletedEventHandler(object sender, submitRequestCompletedEventArgs e);

	public class submitRequestCompletedEventArgs : Galtarix.DES.Input.Common.WscCommon.WscCompletedEventArgs
	{
		/// <summary>
		/// The constructor is internal, so only this assembly creates these; the results array and
		/// status pass straight to the shared base.
		/// </summary>
		internal submitRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
				base(results, exception, cancelled, userState) {
		}
	}
}
