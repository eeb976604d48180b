/*
 * Describes a shortcut to a backend destination: backend, data store, form type and id keys, a
 * value and display text, an icon type, a shortcut kind and a list of IndexField entries. The
 * constructors store the keys and pick the icon through the virtual DeriveShortcutIconType, which
 * subclasses override. VisibleIndexFields and RequiredDataSupplied read the field list.
 * equals(...) and Equals compare keys, and Comparator orders shortcuts by display text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Galtarix.DES.Input.Common.Model.Shortcut
{
	using Utils = Galtarix.DES.Input.Common.Util.Utils;


	[Serializable]
	public class Shortcut
	{
		public enum ShortcutIconType
		{
			SEND_TO_ME,
			COVERSHEET,
			IBM,
			DCMT,
			ASCENT_CAPTURE,
			SMB,
			GENERIC,
			SEND_TO_INBOX
		}

		public enum ShortcutTypeEnum
		{
			UNKNOWN,
			GLOBAL,
			GROUP,
			PERSONAL
		}

		public const sbyte EMAIL_TYPE = 0;
		public const sbyte OTHER_BACKEND_TYPE = 1;
		public const sbyte GENERIC_DESTINATION_TYPE = 2;
		public const sbyte SMB_TYPE = 3;
		public const sbyte SENDTOME_TYPE = 4;
		public const sbyte COVERSHEET_TYPE = 5;
		public const sbyte LOGIN_TYPE = 6;
		public const sbyte SENDTOINBOX_TYPE = 7;

		private const string NULL_STRING = "";

		private const long serialVersionUID = -7087439756316603496;

		private string backendId = null;
		/// <summary>
		/// Stored as a short, but only ever set from sbyte values, so the cast in the BackendType
		/// getter never truncates.
		/// </summary>
		private short backendType;
		private string dataStoreName = null;
		private string displayValue = null;
		private IList<IndexField> fields = null;
		private string formTypeId = null;
		private ShortcutIconType iconType;
		private string id = null;
		private ShortcutTypeEnum shortcutType = ShortcutTypeEnum.UNKNOWN;
		private string shortcutName;
		private string valueStr = null;

		/// <summary>
		/// Leaves every field null and iconType at its default, SEND_TO_ME, because
		/// DeriveShortcutIconType is not called here.
		/// </summary>
		public Shortcut()
		{
		}

		public Shortcut(sbyte backendType, string id, string backendId, string dataStoreName, string formTypeId, string valueStr, string displayValue, string shortcutName, ShortcutTypeEnum shortcutType)
		{
			this.backendType = backendType;
			this.id = id;
			this.backendId = backendId;
			this.dataStoreName = dataStoreName;
			this.formTypeId = formTypeId;
			this.valueStr = valueStr;
			this.displayValue = displayValue;
			// This virtual call runs a subclass override before the subclass's own constructor
			// body. An override must therefore not depend on fields that body sets, such as
			// GroupShortcut's credentials.
			this.iconType = DeriveShortcutIconType();
			this.shortcutName = shortcutName;
			this.shortcutType = shortcutType;
		}

		public Shortcut(sbyte backendType, string id, string backendId, string dataStoreName, string formTypeId, string valueStr, string displayValue) : this(backendType, id, backendId, dataStoreName, formTypeId, valueStr, displayValue, "", ShortcutTypeEnum.UNKNOWN)
		{
		}

		/// <summary>
		/// Each read calls Utils.CloneObject on this instance rather than returning a stored copy.
		/// </summary>
		public Shortcut Copy
		{
			get
			{
				return Utils.CloneObject(this);
			}
		}

		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				this.id = value;
			}
		}

		public sbyte BackendType
		{
			get
			{
				return (sbyte) backendType;
			}
			set
			{
				this.backendType = value;
			}
		}


		public string BackendId
		{
			get
			{
				return backendId;
			}
			set
			{
				this.backendId = value;
			}
		}


		public string DataStoreName
		{
			get
			{
				return dataStoreName;
			}
			set
			{
				this.dataStoreName = value;
			}
		}


		public string FormTypeId
		{
			get
			{
				return formTypeId;
			}
			set
			{
				this.formTypeId = value;
			}
		}


		public string Value
		{
			get
			{
				return valueStr;
			}
			set
			{
				this.valueStr = value;
			}
		}


		public string DisplayValue
		{
			get
			{
				return displayValue;
			}
			set
			{
				this.displayValue = value;
			}
		}


		public ShortcutIconType IconType
		{
			get
			{
				return iconType;
			}
			set
			{
				this.iconType = value;
			}
		}


		public IList<IndexField> IndexFields
		{
			get
			{
				return fields;
			}
			set
			{
				this.fields = value;
			}
		}


		public IList<IndexField> VisibleIndexFields
		{
			get
			{
				// Builds a fresh list on every read, so adding to or removing from it leaves
				// fields unchanged. With no field list, the result is empty.
				IList<IndexField> visibleFields = new List<IndexField>();
				if (fields != null)
				{
			   foreach (IndexField field in fields)
			   {
						if (!field.Hidden)
						{
							visibleFields.Add(field);
						}
			   }
				}
				return visibleFields;
			}
		}


		public bool RequiredDataSupplied
		{
			get
			{
			   if (fields != null)
			   {
						foreach (IndexField field in fields)
						{
							// A required field fails when its value is null or an empty string; a
							// non-string value only has to be non-null. For example, a required
							// field holding "" makes the property false, while one holding 0
							// passes.
							if (field.Required && (field.Value == null || field.Value is string && ((string) field.Value).Length == 0))
							{
								return false;
							}
						}
			   }
			   // Also reached when fields is null, so a shortcut with no field list counts as
			   // complete.
			   return true;
			}
		}


		public ShortcutTypeEnum ShortcutType
		{
			get
			{
				return shortcutType;
			}
			set
			{
				this.shortcutType = value;
			}
		}


		public string ShortcutName
		{
			get
			{
				return shortcutName;
			}
			set
			{
				this.shortcutName = value;
			}
		}


		protected virtual ShortcutIconType DeriveShortcutIconType()
		{
			return ShortcutIconType.GENERIC;
		}

		/// <summary>
		/// Matches on the three backend keys only, with null matching null. For example,
		/// equals("b", null, "f") is true when backendId is "b", dataStoreName is null and
		/// formTypeId is "f".
		/// </summary>
		public virtual bool equals(string backendId, string dataStoreName, string formTypeId)
		{
			if (this.backendId == null && backendId == null || (this.backendId != null && this.backendId.Equals(backendId)))
			{
			   if (this.dataStoreName == null && dataStoreName == null || (this.dataStoreName != null && this.dataStoreName.Equals(dataStoreName)))
			   {
						return this.formTypeId == null && formTypeId == null || (this.formTypeId != null && this.formTypeId.Equals(formTypeId));
			   }
			}
			return false;
		}

		/// <summary>
		/// Compares backendId, dataStoreName, formTypeId, id, value, display value and icon type.
		/// backendType, shortcutName, shortcutType and the index fields are ignored, and a subclass
		/// instance equals a base Shortcut with the same values.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj != null && obj is Shortcut)
			{
				Shortcut sc = (Shortcut) obj;
			   if (object.ReferenceEquals(backendId, sc.BackendId) || (backendId != null && backendId.Equals(sc.BackendId)))
			   {
						if (object.ReferenceEquals(dataStoreName, sc.DataStoreName) || (dataStoreName != null && dataStoreName.Equals(sc.DataStoreName)))
						{
							if (object.ReferenceEquals(formTypeId, sc.FormTypeId) || (formTypeId != null && formTypeId.Equals(sc.FormTypeId)))
							{
								if (object.ReferenceEquals(id, sc.Id) || (id != null && id.Equals(sc.Id)))
								{
									if (object.ReferenceEquals(valueStr, sc.Value) || (valueStr != null && valueStr.Equals(sc.Value)))
									{
										if (object.ReferenceEquals(displayValue, sc.DisplayValue) || (displayValue != null && displayValue.Equals(sc.DisplayValue)))
										{
											return object.ReferenceEquals(iconType, sc.IconType) || iconType.Equals(sc.IconType);
										}
									}
								}
							}
						}
			   }
			   return false;
			}
			return false;
		}

		public override int GetHashCode()
		{
			// formTypeId is left out of the hash. Equal objects still hash alike because every
			// hashed field is one that Equals also checks.
			return (backendId != null ? backendId.GetHashCode() : 0) ^ (dataStoreName != null ? dataStoreName.GetHashCode() : 0) ^ (id != null ? id.GetHashCode() : 0) ^ (valueStr != null ? valueStr.GetHashCode() : 0) ^ (displayValue != null ? displayValue.GetHashCode() : 0) ^ iconType.GetHashCode();
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("\n").Append(this.GetType().Name).Append(": {type=").Append(backendType).Append(", shortcutName='").Append(shortcutName).Append(", id='").Append(id).Append("', backendId='").Append(backendId).Append("', dataStoreName='").Append(dataStoreName).Append("', formTypeId='").Append(formTypeId).Append("', valueStr='").Append(valueStr).Append("', displayValue='").Append(displayValue).Append("', iconType='").Append(iconType).Append("', \n indexFields: {");
			// Writes each index field followed by a newline. A null list prints -empty-, while an
			// empty list prints nothing between the braces.
			if (fields != null)
			{
			   foreach (IndexField field in fields)
			   {
				sb.Append(field);
				sb.Append("\n");
			   }
			}
			else
			{
				sb.Append("-empty-");
			}
			sb.Append("}\n");
			sb.Append("}");
			return sb.ToString();
		}

		public class Comparator : IComparer<Shortcut>
		{

			public int Compare(Shortcut x, Shortcut y)
			{
				// Orders by DisplayValue using culture-sensitive string.Compare, under which a
				// null display value sorts before any non-null one.
				return string.Compare(x.DisplayValue, y.DisplayValue);
			}
		}
	}
}
