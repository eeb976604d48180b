/*
 * Checks that the text ciphers in Galtarix.Share.Tools round-trip with a password and that an
 * empty password leaves bytes unchanged. It also checks that EncryptFile lets a missing output
 * directory surface as DirectoryNotFoundException.
 */
using System;
using System.IO;
using System.Text;
using Galtarix.Share.Tools;
using Xunit;

namespace Galtarix.Tests.Share
{
	public class EncryptionTests
	{
		[Fact]
		public void EncryptionToolsRoundTripAText()
		{
			Encryption encryption = new Encryption { Password = "atlantis" };
			// EncryptExt writes the cipher as comma-separated decimal values, and DecryptExt
			// parses that same form back.
			Assert.Equal("18,101,255,114,185,116", encryption.EncryptExt("secret"));
			Assert.Equal("secret", encryption.DecryptExt("18,101,255,114,185,116"));

			BinaryEncryption binary = new BinaryEncryption { Password = "k3y" };
			byte[] cipher = binary.EncryptByte("hello");
			// This proves only that the bytes differ from the ASCII plaintext, not that they match
			// a particular cipher.
			Assert.NotEqual(Encoding.ASCII.GetBytes("hello"), cipher);
			Assert.Equal("hello", binary.DecryptByte(cipher));

			CombinedEncryption combined = new CombinedEncryption();
			combined.SetPassword("k3y");
			string encoded = combined.CombinedEncodeString("hello");
			Assert.Equal("hello", combined.CombinedDecodeString(encoded));

			Assert.Equal("secret", Encrypt.DecryptByteArray(Encrypt.EncryptString("secret")));
			Assert.Equal("7300", Encrypt.ConvertToString(Encrypt.EncryptString("s")));
		}

		[Fact]
		public void AnEmptyPasswordKeepsTheData()
		{
			BinaryEncryption binary = new BinaryEncryption { Password = "" };
			// With an empty password, EncryptByte returns exactly the ASCII bytes, and decryption
			// still returns the text.
			Assert.Equal(Encoding.ASCII.GetBytes("hello"), binary.EncryptByte("hello"));
			Assert.Equal("hello", binary.DecryptByte(binary.EncryptByte("hello")));

			Encryption encryption = new Encryption { Password = "" };
			Assert.Equal("secret", encryption.DecryptExt(encryption.EncryptExt("secret")));
		}

		[Fact]
		public void AFileThatCannotBeWrittenIsReported()
		{
			string input = Path.GetTempFileName();
			try
			{
				File.WriteAllText(input, "secret");
				// The GUID-named folder is never created, so writing the output fails.
				string output = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "secret.enc");
				Assert.Throws<DirectoryNotFoundException>(() => Encrypt.EncryptFile(input, output));
			}
			finally
			{
				// The temp input is deleted whether or not the assertion passes.
				File.Delete(input);
			}
		}
	}
}
