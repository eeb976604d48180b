using System;
using System.Collections.Generic;
using System.IO;
using Galtarix.DES.Input.Common.Messaging.Protocol;
using Galtarix.DES.Input.Common.Model.Shortcut;
using log4net;
using Shortcut = Galtarix.DES.Input.Common.Model.Shortcut.Shortcut;

namespace Galtarix.DES.Input.Common.Scan
{
	/// <summary>
	/// Sends one scan job to the server through the request queue: a start request, then on
	/// completion one part per page and a last part marked done; on cancel or failure the pages
	/// are dropped and a last part marked cancelled or aborted is sent. The request kind follows
	/// the destination: send-to-me and send-to-inbox, coversheet, or a shortcut's backend.
	/// </summary>
	public class ScanJobEventHandler
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(ScanJobEventHandler));

		private readonly Shortcut destination;
		private readonly string userName;
		private readonly string password;
		private readonly List<FileInfo> pages = new List<FileInfo>();
		private string jobId;

		/// <summary>The credentials are those of the user logged in when the job is created.</summary>
		public ScanJobEventHandler(string jobId, Shortcut destination)
		{
			this.jobId = jobId;
			this.destination = destination;
			userName = ApplicationResources.Instance.CurrentlyLoggedInUserName;
			password = ApplicationResources.Instance.CurrentlyLoggedInUserPassword;
		}

		public string JobId
		{
			get { return jobId; }
			set { jobId = value; }
		}

		public void ScanStarted()
		{
			MfpStartScanJobRequest request = new MfpStartScanJobRequest();
			Queue(request);
		}

		/// <summary>
		/// Copies the page at once, because the host deletes its files right after handing them over.
		/// </summary>
		public void PageScanned(FileInfo page)
		{
			lock (pages)
			{
				Directory.CreateDirectory(JobDir);
				FileInfo copy = page.CopyTo(Path.Combine(JobDir, (pages.Count + 1) + "_" + page.Name), true);
				pages.Add(copy);
			}
		}

		public void ScanCompleted()
		{
			lock (pages)
			{
				for (int i = 0; i < pages.Count; i++)
				{
					MfpSubmitRequest part = NewSubmitRequest(i + 1);
					string ext = pages[i].Extension.ToLower();
					part.ImageType = (short) (ext == ".jpg" || ext == ".jpeg" ? 1 : 0);
					part.ImageFile = pages[i];
					Queue(part);
				}
				MfpSubmitRequest last = NewSubmitRequest(pages.Count + 1);
				last.IsDone = true;
				pages.Clear();
				Queue(last);
				RemoveJobDir();
			}
		}

		public void ScanCancelled()
		{
			MfpSubmitRequest last = NewSubmitRequest(DropPages() + 1);
			last.Cancelled = true;
			Queue(last);
		}

		public void ScanFailed(string reason)
		{
			MfpSubmitRequest last = NewSubmitRequest(DropPages() + 1);
			last.IsAborted = true;
			last.AbortedReason = reason ?? "";
			Queue(last);
		}

		private int DropPages()
		{
			lock (pages)
			{
				int count = pages.Count;
				foreach (FileInfo page in pages)
				{
					page.Delete();
				}
				pages.Clear();
				RemoveJobDir();
				return count;
			}
		}

		/// <summary>Where the pages wait until the job ends; the queue moves them on into its data folder.</summary>
		private string JobDir
		{
			get { return Path.Combine(Path.Combine(ApplicationResources.Instance.QueueBaseDir.FullName, "scan"), jobId); }
		}

		private void RemoveJobDir()
		{
			if (Directory.Exists(JobDir))
			{
				Directory.Delete(JobDir);
			}
		}

		private MfpSubmitRequest NewSubmitRequest(int partNumber)
		{
			MfpSubmitRequest request;
			if (destination is SendToMeShortcut || destination is SendToInboxShortcut)
			{
				string inboxUser = destination is SendToMeShortcut ? ((SendToMeShortcut) destination).InboxUserName : ((SendToInboxShortcut) destination).InboxUserName;
				MfpSendToMeRequest sendToMe = new MfpSendToMeRequest();
				sendToMe.InboxUser = string.IsNullOrEmpty(inboxUser) ? userName : inboxUser;
				request = sendToMe;
			}
			else if (destination is CoversheetShortcut)
			{
				request = new MfpSendWithCoversheetRequest();
			}
			else
			{
				MfpSendImagesRequest sendImages = new MfpSendImagesRequest();
				sendImages.Destinations = new Shortcut[] { destination };
				request = sendImages;
			}
			request.PartNumber = partNumber;
			return request;
		}

		private void Queue(MfpRequest request)
		{
			request.JobId = jobId;
			request.UserName = userName;
			request.Password = password;
			logger.Debug("Queueing " + request.GetType().Name + " for job " + jobId);
			ApplicationResources.Instance.RequestQueue.Add(request);
		}
	}

	public interface IScanJobEventHandlerFactory
	{
		ScanJobEventHandler NewScanJobEventHandler(string jobId, Shortcut shortcut);
	}

	public class ScanJobEventHandlerFactory : IScanJobEventHandlerFactory
	{
		private static readonly IScanJobEventHandlerFactory instance = new ScanJobEventHandlerFactory();

		public static IScanJobEventHandlerFactory Instance
		{
			get { return instance; }
		}

		public ScanJobEventHandler NewScanJobEventHandler(string jobId, Shortcut shortcut)
		{
			return new ScanJobEventHandler(jobId, shortcut);
		}
	}
}
