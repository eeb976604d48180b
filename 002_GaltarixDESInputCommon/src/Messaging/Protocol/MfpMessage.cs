/*
 * Serializable base class for messages such as MfpRequest, with file persistence through FileUtil.
 * WriteTo serializes the whole object to one file. WriteDataFilesToDataDir is a helper for
 * messages that carry data files. ReadFrom restores a message whose concrete type callers then
 * cast to.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Galtarix.DES.Input.Common.Util;
using log4net;

namespace Galtarix.DES.Input.Common.Messaging.Protocol 
{
    [Serializable]
	public class MfpMessage 
	{
		[NonSerialized]
		private static readonly ILog logger = LogManager.GetLogger(typeof(MfpMessage));

	    public const String ProtocolVer = "1.0.1_20071226";
	    private String messageId;

	    public string MessageId {
	       get { return messageId; }
	       set { this.messageId = value; }
	    }

	    public virtual string ProtocolVersion 
	    {
	        get { return MfpMessage.ProtocolVer; }
	    }

		public virtual void WriteTo(FileInfo file, DirectoryInfo dataDir)
		{
			// dataDir is not used here; the whole object goes into the one file.
			FileUtil.SerializeToFile(file.FullName, this);
		}

		public virtual FileInfo[] WriteDataFilesToDataDir(FileInfo msgFile, FileInfo[] dataFile, DirectoryInfo dataDir) 
		{
			ArrayList dataDest = new ArrayList();
			if (dataFile != null) 
			{
				foreach (FileInfo dataf in dataFile)
				{
					// Example: message file MfpRequestQueue3.mrq and data file scan.pdf give
					// MfpRequestQueue3.mrq_scan.pdf in dataDir.
					String destFilename = Path.Combine(dataDir.FullName, msgFile.Name + "_" + dataf.Name);
					if (File.Exists(destFilename)) 
					{
						logger.Error("Found existing identical file in data directory: " + destFilename);
						// An existing file with that name is replaced, because MoveTo throws if
						// the destination exists.
						File.Delete(destFilename);
					}
					// A fresh FileInfo is moved, so the caller's array keeps the old paths while
					// the returned objects point to the new location.
					FileInfo fileDest = new FileInfo(dataf.FullName);
					fileDest.MoveTo(destFilename);
					dataDest.Add(fileDest);
				}
			}
			return (FileInfo[]) dataDest.ToArray(typeof (FileInfo));
		}

	    public static MfpMessage ReadFrom(FileInfo file) 
	    {
	        return FileUtil.DeserializeFromFile<MfpMessage>(file.FullName);
	    }

	    public override String ToString() 
	    {
	        StringBuilder sb = new StringBuilder();
	        sb.Append(GetType().Name+"\n");
	        if (messageId != null) sb.Append("\nmessageId=" + messageId);
	        sb.Append("\nProtocolVersion="+ProtocolVersion + "\n");
	        return sb.ToString();
	    }
	}
}
