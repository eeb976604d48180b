/*
 * Applies the same password keystream as a byte cipher to the chars of a string, so Encrypt and
 * Decrypt are one operation. The Ext variants wrap it in a text form of comma-separated decimal
 * char codes and return an empty string on any exception.
 */
using System;

namespace Galtarix.Share.Tools
{
	public class Encryption
	{
		private string m_sPassword;
		private int m_nPasswordIndex;
		private byte[] m_abtPassword;
			
		// Public writable property
		public string Password
		{
			set
			{
				m_sPassword = value;
			}
		}

		public string Encrypt(string sInput)
		{
			return EncryptStringAscii(sInput);
		}

		public string EncryptExt(string sInput)
		{
			string sTmp;
			string sResult = "";
			int i;

			try
			{
				sTmp = this.Encrypt(sInput);
				for (i = 0; i < sTmp.Length; i++)
				{
					// Each char becomes its decimal code, so chars 65 and 7 yield "65,7".
					sResult = sResult + ((int)sTmp[i]).ToString();
					if (i != sTmp.Length - 1)
						sResult += ",";
				}

				return sResult;
			}
			catch
			{
				return "";
			}
		}

		public string Decrypt(string sInput)
		{
			return EncryptStringAscii(sInput);
		}

		public string DecryptExt(string sInput)
		{
			string[] sNumbers;
			long i;
			string sTmp = "";
			string sResult = "";

			try
			{
				sNumbers = sInput.Split(',');
				for (i = 0; i < sNumbers.Length; i++)
					sTmp = sTmp + (char)System.Convert.ToByte(sNumbers[i]);

				sResult = Decrypt(sTmp);

				return sResult;
			}
			catch
			{
				return "";
			}
		}

		private char EncryptChar(char chrInput)
		{
			int nOutput = chrInput ^ m_abtPassword[m_nPasswordIndex];

			// The & 255 keeps only the low 8 bits, so round trips hold only for chars 0 to 255.
			nOutput = (nOutput ^ (m_abtPassword[m_nPasswordIndex] * m_nPasswordIndex)) & 255;
			if (m_nPasswordIndex < m_abtPassword.Length - 1)
			{
				m_abtPassword[m_nPasswordIndex] = (byte)((m_abtPassword[m_nPasswordIndex] + m_abtPassword[m_nPasswordIndex + 1]) & 255);
				m_nPasswordIndex++;
			}
			else
			{
				m_abtPassword[m_nPasswordIndex] = (byte)((m_abtPassword[m_nPasswordIndex] + m_abtPassword[1]) & 255);
				m_nPasswordIndex = 1;
			}
			
			return (char)nOutput;
		}

		private string EncryptStringAscii(string sInput)
		{
			// Password must be set before calling, since its Length is read here.
			if (sInput.Length == 0 || m_sPassword.Length == 0)
				return sInput;

			m_abtPassword = System.Text.Encoding.Unicode.GetBytes(m_sPassword);

			char[] chrInput = sInput.ToCharArray();

			m_nPasswordIndex = 0;
			for (int i = 0; i < chrInput.Length; i++)
			{
				chrInput[i] = EncryptChar(chrInput[i]);
			}

			return new string(chrInput);
		}
	}
}
