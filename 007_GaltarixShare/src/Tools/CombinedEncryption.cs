using System;

namespace Galtarix.Share.Tools
{
	/// <summary>
	/// Summary description for CombinedEncryption.
	/// </summary>
	public class CombinedEncryption
	{
		private BinaryEncryption oEncryption;

		//--------------------------------------------------------------
		// constructor
		//--------------------------------------------------------------
		public CombinedEncryption()
		{
			this.oEncryption = new BinaryEncryption();
		}

		//--------------------------------------------------------------
		// set password
		//	input - new password key
		//	output - void
		//--------------------------------------------------------------
		public void SetPassword(string strPassword)
		{
			// The password is read on every encode and decode, so a new one affects only later
			// calls.
			this.oEncryption.Password = strPassword;
		}

		//--------------------------------------------------------------
		// combined encode string
		//
		// input - Plain ascii sting
		// output - base64 encoded encryption string
		//--------------------------------------------------------------
		public string CombinedEncodeString(string strInput)
		{
			string strResult = string.Empty;

			try
			{
				// A null input throws inside the try and comes back empty, like an empty input.
				// Callers cannot tell a failure from empty input.
				if (strInput.Length == 0)
				{
					return strResult;
				}

				byte[] bytEncrInput = this.oEncryption.EncryptByte(strInput);
				strResult = Convert.ToBase64String(bytEncrInput);
			}
			catch
			{
				// We don't want failure cases to make non-optimal behavior worse. Just return an empty string.
			}
			return strResult;
		}

		//--------------------------------------------------------------
		// combined decode string
		//
		// input - base64 encoded encryption string
		// output - Plain ascii sting
		//--------------------------------------------------------------
		public string CombinedDecodeString(string strInput)
		{
			string strResult = string.Empty;

			try
			{
				if (strInput.Length == 0)
				{
					return strResult;
				}

				// Malformed base64 throws FormatException, which is caught below and gives an
				// empty result.
				byte[] bytEncrInput = Convert.FromBase64String(strInput);
				strResult = this.oEncryption.DecryptByte(bytEncrInput);
			}
			catch
			{
				// We don't want failure cases to make non-optimal behavior worse. Just return an empty string.
			}
			return strResult;
		}
	}
}
