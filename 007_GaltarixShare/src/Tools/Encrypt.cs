using System;
using System.Text;
using System.IO;

namespace Galtarix.Share.Tools
{
	// ------------------------------------------------------------
		// Class Encrypt
		// Description: shall implement supporting encryption
		// methods.
		// ------------------------------------------------------------
	class Encrypt
	{
		#region KEY_ARRAY
		/*** Define default encryption key. */
		private static sbyte[] bKEY_ARRAY = 
			{
				0, 
				0, 
				0, 0, 
				0, 0, 
				0, 0
			};
		#endregion
		
		/*** Define array size of encyrption key. */
		private static int nKEY_ARRAY_SIZE = bKEY_ARRAY.Length;

		// Boolean value for encryption and decryption.
		private const bool bENCRYPT = true;
		private const bool bDECRYPT = false;
	    
		#region METHODS
		public static void EncryptFile(string strInputFilePath, string strOutputFilePath)
		{
			ProcessFile(strInputFilePath, strOutputFilePath, bENCRYPT);
		}

		public static void DecryptFile(string strInputFilePath, string strOutputFilePath)
		{
			ProcessFile(strInputFilePath, strOutputFilePath, bDECRYPT);
		}

		#region EncryptString and DecryptByteArray
		/// <summary>
		/// EncryptString
		/// </summary>
		/// <param name="strText">string to Encrypt</param>
		/// <returns>array of bytes</returns>
		public static sbyte[] EncryptString(string strText)
		{
			// A null strText makes GetBytes throw, and null is returned.
			sbyte[] byCipher = null;

			try
			{
				byCipher = ConvertToSByteArray(Encoding.Unicode.GetBytes(strText));
			}
			catch (Exception)
			{
				return null;
			}

			return ProcessByteArray(byCipher, bENCRYPT);
		}
		
		/// <summary>
		/// DecryptByteArray
		/// </summary>
		/// <param name="byCipher">array of bytes</param>
		/// <returns>decrypted string</returns>
		public static string DecryptByteArray(sbyte[] byCipher)
		{
			// This runs outside the try, so a null byCipher throws instead of returning null.
			sbyte[] byPlain = ProcessByteArray(byCipher, bDECRYPT);

			string strPlain = null;

			try
			{
				strPlain = Encoding.Unicode.GetString(ConvertToByteArray(byPlain));
			}
			catch (Exception)
			{
				return null;
			}

			return strPlain;
		}
		#endregion

		/// <summary>
		/// Nothing is caught here, unlike EncryptString, so a null array throws.
		/// </summary>
		public static byte[] EncryptByteArray(byte[] byInputArray)
		{
			sbyte[] bycipher = null;
			bycipher = ConvertToSByteArray(byInputArray);
			return ConvertToByteArray(ProcessByteArray(bycipher, bENCRYPT));
		}

		/// <summary>
		/// Stringify the encrypted password.
		/// (mainly useful for Client/Server password communication)
		/// </summary>
		/// <param name="sbyValueArray"></param>
		/// <returns></returns>
		public static string ConvertToString(sbyte[] sbyValueArray)
		{
			StringBuilder buf = new StringBuilder();
			for (int i = 0, len = sbyValueArray.Length; i < len; i++) 
			{
				// convert byte to hexadecimal int
				int intValue = sbyValueArray[i] & 0xff;
				// convert int value to hexadecimal string
				string hexString = intValue.ToString("X2");
				if(hexString.Length == 1)
				{
					hexString = "0"+hexString;
				}
				buf.Append(hexString);
			}
			return buf.ToString();
		}
		
		/// <summary>
		/// Process the contents of a file.
		/// </summary>
		/// <param name="strInputFilePath">Source file</param>
		/// <param name="strOutputFilePath">Result file</param>
		/// <param name="bEncrypt">Encyrpt (true) or decrypt (false)</param>
		private static void ProcessFile(string strInputFilePath, string strOutputFilePath, bool bEncrypt)
		{
			sbyte[] bycipher;

			// The input is read fully and closed before the output is created, so the same path
			// can serve as both.
			sbyte[] bySource = ConvertToSByteArray(GetFile(strInputFilePath));
			bycipher = ProcessByteArray(bySource, bEncrypt);
			WriteToFile(strOutputFilePath, ConvertToByteArray(bycipher));
		}

		/// <summary>
		/// Process the symbols of an array. Does not affect the input array.
		/// </summary>
		/// <param name="byArray">sbyte array</param>
		/// <param name="bEncrypt">Encyrpt (true) or decrypt (false)</param>
		/// <returns>The encrypted/decrypted array</returns>
		public static sbyte[] ProcessByteArray(sbyte[] byArray, bool bEncrypt)
		{
			// Byte i uses key entry i % nKEY_ARRAY_SIZE, so the key repeats. With 8 entries, byte
			// 9 uses entry 1.
			int nArraySize = byArray.Length;
			sbyte[] byResult = new sbyte[nArraySize];

			// Read the input array, and process its symbols with the
			// current key array symbol or encoding code in a for-loop. 
			// The result is written into the secured array.
			if (!bEncrypt)
			{ // Decyrpt.
				for (int i = 0; i < nArraySize; i++)
				{
					sbyte byKeySymbol = bKEY_ARRAY[i % nKEY_ARRAY_SIZE];
					// In the default unchecked context, the sbyte cast keeps the low 8 bits, so
					// subtracting undoes the add for every value. For example, 100 + 50 = 150 is
					// stored as -106, and -106 - 50 = -156 is cast back to 100.
					byResult[i] = (sbyte) (byArray[i] - byKeySymbol);
				}
			}
			else
			{ // Encrypt.
				for (int i = 0; i < nArraySize; i++)
				{
					sbyte byKeySymbol = bKEY_ARRAY[i % nKEY_ARRAY_SIZE];
					byResult[i] = (sbyte) (byArray[i] + byKeySymbol);
				}
			}
			return byResult;
		}

		/// <summary>
		/// Encrypt/Decrypt a single symbol.
		/// </summary>
		/// <param name="byByte">sbyte</param>
		/// <param name="bEncrypt">Encyrpt (true) or decrypt (false)</param>
		/// <param name="nIndex">array index</param>
		/// <returns></returns>
		private static sbyte ProcessByte(sbyte byByte, bool bEncrypt, int nIndex)
		{
			// This is the same per-position key as ProcessByteArray. Adding the negated symbol
			// equals subtracting it modulo 256, even for -128.
			sbyte byKeySymbol = bKEY_ARRAY[nIndex % nKEY_ARRAY_SIZE];

			if (!bEncrypt)
			{ // Decyrpt.
				byKeySymbol = (sbyte) -byKeySymbol;
			}

			return (sbyte) (byByte + byKeySymbol);
		}
		
		/// <summary>
		/// Convert assuming strict 1:1 byte repr
		/// </summary>
		/// <param name="sbyArray">sbyte array</param>
		/// <returns>byte array</returns>
		private static byte[] ConvertToByteArray(sbyte[] sbyArray)
		{
			// The cast reinterprets the two's-complement bits, e.g. -1 becomes 255, so a round
			// trip with ConvertToSByteArray is lossless.
			byte[] byCipher = new byte[sbyArray.Length];
			for (int i = 0; i < sbyArray.Length; i++)
				byCipher[i] = (byte) sbyArray[i];

			return byCipher;
		}

		/// <summary>
		/// Convert assuming strict 1:1 byte repr
		/// </summary>
		/// <param name="byArray">byte array</param>
		/// <returns>sbyte array</returns>
		private static sbyte[] ConvertToSByteArray(byte[] byArray)
		{
			sbyte[] byCipher = new sbyte[byArray.Length];
			for (int i = 0; i < byArray.Length; i++)
				byCipher[i] = (sbyte) byArray[i];

			return byCipher;
		}

		/// <summary>
		/// Read the contents of a file, and put into a byte array.
		/// </summary>
		/// <param name="strFileName">Source file</param>
		/// <returns>byte[]</returns>
		public static byte[] GetFile(string strFileName)
		{
			// Read file contents
			FileStream fsIn = new FileStream(strFileName, FileMode.Open, FileAccess.Read);
			// The length is cast to int, so the whole file must fit in one array.
			byte [] byFileContents = new byte[fsIn.Length];
			fsIn.Read(byFileContents, 0, (int)fsIn.Length);
			fsIn.Close();
			return byFileContents;
		}

		/// <summary>
		/// Write a byte array into a file.
		/// </summary>
		/// <param name="strOutputFileName">Target file</param>
		/// <param name="byFileContent">Array of bytes to write</param>
		public static void WriteToFile(string strOutputFileName, byte[] byFileContent)
		{
			// File.Create truncates an existing file, so the output is fully replaced.
			FileStream fsOut = File.Create(strOutputFileName);
			fsOut.Write(byFileContent, 0, byFileContent.Length);
			fsOut.Close();
		}
		#endregion
	}
}
