/*
 * Writes and reads whole object graphs as single BinaryFormatter files.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Galtarix.DES.Input.Common.Util
{
	/// <summary>Binary serialization of objects to and from files (queue and profile files).</summary>
	public static class FileUtil
	{
		public static void SerializeToFile(string path, object obj)
		{
			// FileMode.Create truncates an existing file, so each call replaces it.
			using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
			{
				new BinaryFormatter().Serialize(stream, obj);
			}
		}

		public static T DeserializeFromFile<T>(string path)
		{
			// This throws if the file is missing, and the cast throws if the stored object is not
			// a T.
			using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				return (T) new BinaryFormatter().Deserialize(stream);
			}
		}
	}
}
