using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Galtarix.DES.Input.Common.Util
{
	public static class Utils
	{
		private static int jobCounter;

		/// <summary>
		/// AES-256 over the data, with the cipher key derived (SHA-256) from the key text given and a
		/// zero IV, so equal input gives equal output and the holder of the same key text can check it.
		/// </summary>
		public static byte[] Encrypt(byte[] data, string keyInHex)
		{
			using (Aes aes = Aes.Create())
			using (SHA256 sha = SHA256.Create())
			{
				aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(keyInHex ?? ""));
				aes.IV = new byte[16];
				using (ICryptoTransform encryptor = aes.CreateEncryptor())
				{
					return encryptor.TransformFinalBlock(data, 0, data.Length);
				}
			}
		}

		/// <summary>The MD5 checksum of the data.</summary>
		public static byte[] GetCheckSum(byte[] data)
		{
			using (MD5 md5 = MD5.Create())
			{
				return md5.ComputeHash(data);
			}
		}

		/// <summary>A deep copy through binary serialization.</summary>
		public static T CloneObject<T>(T obj)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(stream, obj);
				stream.Position = 0;
				return (T) formatter.Deserialize(stream);
			}
		}

		/// <summary>A new job id, unique on this device: time stamp plus a counter.</summary>
		public static string GenerateJobId()
		{
			return DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Interlocked.Increment(ref jobCounter);
		}

		/// <summary>Free space in MB on the given drive, or -1 when it cannot be read.</summary>
		public static long GetAvailableDiskSpace_MB(string drive)
		{
			try
			{
				DriveInfo info = new DriveInfo(drive);
				return info.IsReady ? info.AvailableFreeSpace / (1024 * 1024) : -1;
			}
			catch (Exception)
			{
				return -1;
			}
		}
	}
}
