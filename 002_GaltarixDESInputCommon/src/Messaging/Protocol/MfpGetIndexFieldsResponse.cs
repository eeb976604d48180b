using System;
using System.Collections.Generic;
using System.Text;
using Galtarix.DES.Input.Common.Model.Shortcut;

namespace Galtarix.DES.Input.Common.Messaging.Protocol{

	/// <summary> 
	/// Message from DES Server for given IndexFields. 
	/// </summary> 
	[Serializable] 
	public class MfpGetIndexFieldsResponse : MfpServerResponse 
	{ 
		/// <summary>
		/// Starts as an empty list; the setter accepts null, and ToString skips a null list.
		/// </summary>
		private IList<IndexField> indexFields = new List<IndexField>();

		/// <summary>
		/// Gets or sets the index fields. 
		/// </summary>
		public virtual IList<IndexField> IndexFields
		{
			get {return indexFields;}
			set {this.indexFields = value;}
		}

		/// <summary>
		/// toString method
		/// </summary>
		public override string ToString() 
		{ 
			StringBuilder result = new StringBuilder();
			if (indexFields != null) 
			{
				for (int i = 0; i < indexFields.Count; i++) 
				{
					// Each entry goes on its own line as indexFields[i]=value, starting at index
					// 0.
					result.Append("\nindexFields[" + i + "]=").Append(indexFields[i]);
				}
			}
			result.Append(base.ToString());
			return result.ToString();
		}
	}
}
