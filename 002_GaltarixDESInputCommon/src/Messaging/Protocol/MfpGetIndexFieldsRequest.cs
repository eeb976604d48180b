using System;
using Galtarix.DES.Input.Common.Model.Shortcut;

namespace Galtarix.DES.Input.Common.Messaging.Protocol
{
	/// <summary> 
	/// Message to DES Server for getting the indexFields.
	/// </summary> 
	[Serializable] 
	public class MfpGetIndexFieldsRequest : MfpQueryRequest 
	{
		/// <summary>
		/// Defaults to the enum's zero value until set. The string fields default to empty rather
		/// than null, so an unset request sends empty values.
		/// </summary>
		private Shortcut.ShortcutTypeEnum shortcutType;
		private String formTypeId = "";
		private String dataStoreName = ""; 
		private String backendId = "";
		/// <summary>
		/// The setters accept null, which replaces the empty default.
		/// </summary>
		private String shortcutName = "";
		//---------------------------------------------------------------------

		/// <summary>
		/// Gets or sets the back end id
		/// </summary>
		public virtual String BackendId
		{
			get { return backendId; }
			set { this.backendId = value; }
		}

		/// <summary>
		/// Gets or sets the docStore name
		/// </summary>
		public virtual String DataStoreName
		{
			get { return dataStoreName; }
			set { this.dataStoreName = value; }
		}

        /// <summary>
		/// Gets or sets the formTypeId
		/// </summary>
		public virtual String FormTypeId
		{
			get { return formTypeId; }
			set { this.formTypeId = value; }
		}

		/// <summary>
		/// Gets or sets the shortcut type
		/// </summary>
		public virtual Shortcut.ShortcutTypeEnum ShortcutType
		{
			get { return shortcutType; }
			set { this.shortcutType = value; }
		}

		/// <summary>
		/// Gets or sets the shortcut name
		/// </summary>
		public virtual String ShortcutName
		{
			get { return shortcutName; }
			set { this.shortcutName = value; }
		}
	}
}
