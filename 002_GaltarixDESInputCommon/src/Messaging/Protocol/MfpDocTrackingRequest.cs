using System;
using System.Text;

namespace Galtarix.DES.Input.Common.Messaging.Protocol{
	/// <summary> 
	/// staging logs. 
	/// </summary> 
    [Serializable] 
    public class MfpDocTrackingRequest : MfpQueryRequest 
    {
        /// <summary>
        /// scan start event.
        /// </summary>
        public const String EVENT_SCANSTART = "SS";

        /// <summary>
        /// scan end event.
        /// </summary>
        public const String EVENT_SCANEND = "SE";

        /// <summary>
        /// job start event.
        /// </summary>
        public const String EVENT_JOBSTART = "JS";

        /// <summary>
        /// scan page start event.
        /// </summary>
        public const String EVENT_SCANPAGESTART = "SPS";

        /// <summary>
        /// scan page end event.
        /// </summary>
        public const String EVENT_SCANPAGEEND = "SPE";

		/// <summary>
		/// Minus one means the page count has not been set; ToString prints it as is.
		/// </summary>
		private int pageCount = -1; 
		private String description = ""; 
		private bool success = false; 
		/// <summary>
		/// Expected to hold one of the EVENT_ codes above, though the setter accepts any string.
		/// </summary>
		private String eventType = ""; 
		/// <summary>
		/// Defaults to the local time at construction unless EventTime is set.
		/// </summary>
		private DateTime eventTime = System.DateTime.Now; 
		private String name = ""; 
		private String formTypeId = ""; 
		private String dataStoreName = ""; 
		private String backendId = "";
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
        /// Gets or sets the name
        /// </summary>
        public virtual String Name
        {
            get { return name; }
            set { this.name = value; }
        }

		/// <summary>
		/// Gets or sets the event time
		/// </summary>
		public virtual DateTime EventTime
		{ 
			get {return eventTime; }
			set { this.eventTime = value; }
		}

		/// <summary>
		/// Gets or sets the event type
		/// </summary>
		public virtual String EventType
		{ 
			get {return eventType; }
			set { this.eventType = value; }
		}

		/// <summary>
		/// Gets or sets the Success flag value
		/// </summary>
		public virtual bool Success
		{ 
			get {return success; }
			set { this.success = value; }
		}

		/// <summary>
		/// Gets or sets the event description
		/// </summary>
		public virtual String Description
		{
			get { return description; }
			set { this.description = value; }
		}

		/// <summary>
		/// Gets or sets the page count
		/// </summary>
		public virtual int PageCount
		{
			get { return pageCount; }
			set { this.pageCount = value; }
		}

		/// <summary>
		/// toString method
		/// </summary>
		public override String ToString()
		{
			// Null strings print as empty. Each field starts on a new line, and the base fields
			// follow this class's fields.
			StringBuilder result = new StringBuilder();
			result.Append("\npageCount=" + pageCount);
			result.Append("\ndescription=" + (description != null ? description : ""));
			result.Append("\nsuccess=" + success);
			result.Append("\neventType=" +(eventType != null ? eventType : ""));
			// Uses the default culture-dependent DateTime format.
			result.Append("\neventTime=" + eventTime);
			result.Append("\nname=" + (name != null ? name : ""));
			result.Append("\nformTypeId=" + (formTypeId != null ? formTypeId : ""));
			result.Append("\ndataStoreName=" + (dataStoreName != null ? dataStoreName : ""));
			result.Append("\nbackendId=" + (backendId != null ? backendId : ""));
			result.Append(base.ToString());
			return result.ToString();
		}

	}
}
