/*
 * Holds one name/value setting pair with value equality: two instances are equal when both their
 * names and their values match, with null matching only null.
 */
using System;

namespace Galtarix.DES.Input.Common.Model.Shortcut
{

	[Serializable]
	public class ScanSettingVO
	{
		private string name;
		private string value;

		public virtual string Name
		{
			get
			{
				return name;
			}
			set
			{
				this.name = value;
			}
		}


		public virtual string Value
		{
			get
			{
				return value;
			}
			set
			{
				this.value = value;
			}
		}


		public ScanSettingVO(string name, string value)
		{
			this.name = name;
			this.value = value;
		}

		public override bool Equals(object obj)
		{
			if (obj != null && obj is ScanSettingVO)
			{
				ScanSettingVO rhs = (ScanSettingVO)obj;
				return  ((object.ReferenceEquals(name, rhs.Name)) || (name != null && name.Equals(rhs.Name))) && ((object.ReferenceEquals(value, rhs.Value)) || (value != null && value.Equals(rhs.Value)));
			}
			return false;
		}
		public override int GetHashCode()
		{
			// XORs the two string hashes, with null counting as 0, so swapped pairs such as (a, b)
			// and (b, a) get the same hash.
			return (name != null ? name.GetHashCode() : 0) ^ (value != null ? value.GetHashCode() : 0);
		}
	}
}
