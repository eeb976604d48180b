using Galtarix.DES.Input.Common.Model.Shortcut;

namespace Galtarix.DES.Input.Common.Messaging.Protocol
{
    /// <summary>
    /// Message from DES Server for given ScanSettingVO.
    /// </summary> 
	internal class MfpGetScanSettingsResponse : MfpServerResponse 
	{
		/// <summary>
		/// Always filled by RetrieveScanSettingsWSRequestSender, with an empty array when the
		/// service returns none.
		/// </summary>
		private ScanSettingVO[] scanSettings;

		/// <summary>
		/// Gets or sets the ScanSettingVO. 
		/// </summary>
		public ScanSettingVO[] ScanSettings
		{
			get {return scanSettings;}
			set {this.scanSettings = value;}
		}
	}
}
