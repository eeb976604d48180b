// This file was borrowed from a shared location (Galtarix.VelmeNix.Share) and is meant to be a shared
// library between our tools and the VelmeNix. We changed the namespace (Galtarix.VelmeNix.Security) to
// be conforming with the rest of the VelmeNix namespaces since we have trouble adding references
// to DLLs that use /clr to true in the project properties. Changing the namespace seemed like a
// small enough change to make for now, hope it does not sign-bite us later.

namespace Galtarix.VelmeNix.Security
{
    using System;
    using System.Text;

    /// <summary>Implements an batchcat file encryption algorithm </summary>
    /// <remarks>
    /// For batchcat.exe files, this class implements a custom symmetric key encryption/decryption 
    /// algorithm.  Since the "batchcat.exe" file is a plain text (ASCII) file, each two 
    /// bytes of data is encrypted (or decrypted) by EXCLUSIVE ORing them with another set of 
    /// two bytes of data (the key).  Plain text data is then written as a comma delimited 
    /// line of short numbers in unicode "batchcat.exe".
    /// </remarks>
    internal static class BatchCatEncryptor
    {
        /// <summary>
        /// Changing this key makes previously written output undecodable.
        /// </summary>
        private const string EncryptionKey = "atlantis";

        /// <summary>Encrypt an ASCII string</summary>
        /// <remarks>Takes in a plain text ASCII string, encrypts it and returns encrypted string.</remarks>
        internal static string Encrypt(string plaintext)
        {
            string internalEncryption = BatchCatEncryptor.InternalEncrypt(plaintext);
            internalEncryption = internalEncryption.Replace('Ā', '\0');
            string separator = "";
            StringBuilder sb = new StringBuilder();
            foreach (char c in internalEncryption)
            {
                // Chars above 0x7FFF print as negative numbers, e.g. U+8000 as -32768; Decrypt's
                // cast back to char restores them.
                sb.AppendFormat("{0}{1}", separator, (short)c);
                separator = ",";
            }

            return sb.ToString();
        }

        /// <summary> Encrypt/Decrypt operation. </summary>
        private static string InternalEncrypt(string text)
        {
            // Null and empty input both produce an empty string.
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            // This char is used to keep track of the place holder in the table
            int arrayIndexer = 0;
            // Initialize encryption/decryption table
            byte[] encryptionTable = Encoding.Unicode.GetBytes(EncryptionKey);
            // UTF-16 little-endian, so the even indices visited below are the low byte of each
            // char; high bytes pass through unchanged.
            byte[] cipher = Encoding.Unicode.GetBytes(text);
            // Encryption/Decryption loop.
            for (int i = 0; i < cipher.Length; i += 2)
            {
                cipher[i] = (byte)(cipher[i] ^ encryptionTable[arrayIndexer]);
                // At index 0 the product is zero, so the first char gets only the plain XOR; the
                // product wraps to a byte.
                cipher[i] = (byte)(cipher[i] ^ (encryptionTable[arrayIndexer] * arrayIndexer));
                // Increment indexer or cycle around after it reaches the end of the array
                if (arrayIndexer < encryptionTable.Length - 1)
                {
                    // The keystream depends only on the table and never on the data, so running
                    // this routine twice restores the input. Decrypt relies on that.
                    encryptionTable[arrayIndexer] = (byte)(encryptionTable[arrayIndexer] + encryptionTable[arrayIndexer + 1]);
                    arrayIndexer++;
                }
                else
                {
                    // After the last entry the walk resumes at index 1, so index 0 is used only
                    // for the first char.
                    encryptionTable[arrayIndexer] = (byte)(encryptionTable[arrayIndexer] + encryptionTable[1]);
                    // Skip the first character since its a seed character
                    arrayIndexer = 1;
                }
            }

            string cipherText = Encoding.Unicode.GetString(cipher);
            return cipherText;
        }

        /// <summary>Decrypt ASCII string</summary>
        ///  <remarks>Takes in an encrypted ASCII string, decrypts it and returns decrypted string.</remarks>
        internal static string Decrypt(string encrypted)
        {
            if (string.IsNullOrEmpty(encrypted))
            {
                return string.Empty;
            }

            // Input string must be in the form of 1,32534,2234,<etc>
            string[] codes = encrypted.Split(',');
            string cipher = string.Empty;
            foreach (string code in codes)
            {
                // short.Parse throws on any part that is not a number in the short range,
                // including empty parts from stray commas.
                char c = (char)short.Parse(code);
                cipher += c;
            }

            // Decrypt
            string decrypted = InternalEncrypt(cipher);
            decrypted = decrypted.Replace('\0', (char)0x0100);

            return decrypted;
        }
    }
}
