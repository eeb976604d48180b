/*
 * Scrambles byte arrays with a keystream built from the password's UTF-16 bytes. The keystream
 * never depends on the data, so the same operation both encrypts and decrypts. Every public method
 * funnels into EncryptByteArray, which resets the key state, and EncryptByte then consumes and
 * mutates that state one byte at a time.
 */
namespace Galtarix.Share.Tools
{
	/// <summary>
	/// Summary description for BinaryEncryption.
	/// </summary>
	public class BinaryEncryption
	{
		/// <summary>
		/// Password must be set before any call, since EncryptByteArray reads its Length. The index
		/// and key bytes are per-call state, so one instance must not run overlapping calls.
		/// </summary>
		private string m_sPassword;
		private int m_nPasswordIndex;
		private byte[] m_abtPassword;

		public BinaryEncryption()
		{
		}

		// Public writable property
		public string Password
		{
			set
			{
				m_sPassword = value;
			}
		}

		public byte[] Encrypt(byte[] arrSource)
		{
			return EncryptByteArray(arrSource);
		}

		public byte[] Decrypt(byte[] arrSource)
		{
			return EncryptByteArray(arrSource);
		}

		public byte[] EncryptByte(string strSource)
		{
			System.Text.Encoding enc = System.Text.Encoding.ASCII;
			byte[] arrBytes = enc.GetBytes(strSource);

			return EncryptByteArray(arrBytes);
		}

		public string DecryptByte(byte[] arrSource)
		{
			byte[] arrBytes = EncryptByteArray(arrSource);

			System.Text.Encoding enc = System.Text.Encoding.ASCII;
			string sResult = enc.GetString(arrBytes);

			return sResult;
		}

		private byte EncryptByte(byte bInput)
		{
			// At index 0 the product is 0, so the second XOR has no effect on the first byte.
			int nOutput = bInput ^ m_abtPassword[m_nPasswordIndex];
			nOutput = (nOutput ^ (m_abtPassword[m_nPasswordIndex] * m_nPasswordIndex)) & 255;
			if (m_nPasswordIndex < (m_abtPassword.Length - 1))
			{
				m_abtPassword[m_nPasswordIndex] = (byte)((m_abtPassword[m_nPasswordIndex] + m_abtPassword[m_nPasswordIndex + 1]) & 255);
				m_nPasswordIndex++;
			}
			else
			{
				// Wrapping goes to 1, not 0, so a 4-byte key is used at indexes 0,1,2,3,1,2,3 and
				// so on.
				m_abtPassword[m_nPasswordIndex] = (byte)((m_abtPassword[m_nPasswordIndex] + m_abtPassword[1]) & 255);
				m_nPasswordIndex = 1;
			}

			return (byte)nOutput;
		}

		private byte[] EncryptByteArray(byte[] arrInput)
		{
			// Without a password the data comes back as it is.
			byte[] arrResult = (byte[])arrInput.Clone();

			if (arrInput.Length != 0 && m_sPassword.Length != 0)
			{
				// The password is used as a Unicode (2 byte per char) string,
				// taken as an array of bytes.
				m_abtPassword = System.Text.Encoding.Unicode.GetBytes(m_sPassword);
				// Rebuilding the key bytes and index here makes each call start fresh, so a second
				// pass reproduces the same keystream and undoes the first.
				m_nPasswordIndex = 0;
				for (int i = 0; i < arrInput.Length; i++)
				{
					arrResult[i] = EncryptByte(arrInput[i]);
				}
			}

			return arrResult;
		}
	}
}
