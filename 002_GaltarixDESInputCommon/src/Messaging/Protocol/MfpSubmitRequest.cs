using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Galtarix.DES.Input.Common.Messaging.Protocol
{
	/// <summary> 
	/// Base message to DES Server for submitting an image.
	/// </summary> 
	[Serializable] 
	public abstract class MfpSubmitRequest : MfpRequest 
	{
		private bool cancelled;
		private FileInfo imageFile;
		private short imageType;
		private bool isAborted;
		private bool isDone;
		private int partNumber;
		private String imageCheckSum;
		/// <summary>
		/// abortedReason and deviceType default to empty; imageCheckSum and imageFile default to
		/// null.
		/// </summary>
		private String abortedReason = "";
		private String deviceType = "";
		//---------------------------------------------------------------------

		/// <summary>
		/// Gets or sets the part number
		/// </summary>
		public int PartNumber
		{
			get { return partNumber; }
			set { this.partNumber = value; }
		}

		/// <summary>
		/// Gets or sets the image type
		/// </summary>
		public virtual short ImageType
		{
			get { return imageType; }
			set { this.imageType = value; }
		}

		/// <summary>
		/// Gets the file extension for the image type
		/// </summary>
		public virtual String ImageFileExt
		{
			get 
			{
				// Mapping: 0 gives ".tiff", 1 gives ".jpeg", and any other value gives null, so
				// callers must handle a null extension.
				String ext;
				if (imageType == 0) 
				{
					ext = ".tiff";
				} 
				else if (imageType == 1) 
				{
					ext = ".jpeg";
				} 
				else 
				{
					ext = null;
				}
				return ext;
			}
		}

		/// <summary>
		/// Gets or sets the device type
		/// </summary>
		public virtual String DeviceType
		{
			get { return deviceType; }
			set { this.deviceType = value; }
		}

		/// <summary>
		/// Gets or sets the aborted reason
		/// </summary>
		public virtual String AbortedReason
		{
			get { return abortedReason; }
			set { this.abortedReason = value; }
		}

		/// <summary>
		/// Gets or sets the image file
		/// </summary>
		public virtual FileInfo ImageFile
		{
			get { return imageFile; }
			set { this.imageFile = value; }
		}

		/// <summary>
		/// Gets or sets the aborted flag
		/// </summary>
		public virtual bool IsAborted
		{
			get { return isAborted; }
			set { this.isAborted = value; }
		}

		/// <summary>
		/// Gets or sets the done flag
		/// </summary>
		public virtual bool IsDone
		{
			get { return isDone; }
			set { this.isDone = value; }
		}

		/// <summary>
		/// Gets whether an image file is attached
		/// </summary>
		public virtual bool HasImage
		{
			// True whenever a file is set; whether the file exists on disk is not checked.
			get { return imageFile != null; }
		}

		/// <summary>
		/// Gets or sets the cancelled flag
		/// </summary>
		public virtual bool Cancelled
		{
			get { return cancelled; }
			set { this.cancelled = value; }
		}

		/// <summary>
		/// Gets or sets the image checksum
		/// </summary>
		public virtual String ImageCheckSum
		{
			get { return imageCheckSum; }
			set { this.imageCheckSum = value; }
		}

		/// <summary>
		/// Gets the data files, including the image file
		/// </summary>
		public override IList DataFiles
		{
			get 
			{
				// Adds the image file, when present, to the list returned by the base property.
				IList files = base.DataFiles;
				if (imageFile != null) 
				{
					files.Add(imageFile);
				}
				return files;
			}
		}

		/// <summary>
		/// Writes the request and its image file to the data directory
		/// </summary>
		public override void WriteTo(FileInfo file, DirectoryInfo dataDir)
		{
			if (imageFile != null) 
			{
				// imageFile is replaced with the written copy before base.WriteTo runs, so the
				// base write and later reads see the file in dataDir, not the source file.
				FileInfo[] written = WriteDataFilesToDataDir(file, new FileInfo[] { imageFile }, dataDir);
				imageFile = written[0];
			}
			base.WriteTo(file, dataDir);
		}

		/// <summary>
		/// toString method
		/// </summary>
		public override String ToString() 
		{ 
			StringBuilder result = new StringBuilder();
			result.Append("\npartNumber=" + partNumber);
			result.Append("\nimageType=" + imageType);
			// Null strings are left out and empty ones are printed; imageCheckSum is never
			// printed.
			if (deviceType != null) 
			{
				result.Append("\ndeviceType=" + deviceType);
			}
			if (abortedReason != null) 
			{
				result.Append("\nabortedReason=" + abortedReason);
			}
			if (imageFile != null) 
			{
				result.Append("\nimageFile=" + imageFile.FullName);
			}
			result.Append("\nisAborted=" + isAborted);
			result.Append("\nisDone=" + isDone);
			result.Append("\ncancelled=" + cancelled);
			result.Append(base.ToString());
			return result.ToString();
		}
	}
}
