/*
 * Turns each tracking event of a scan job into an MfpDocTrackingRequest and adds it to the
 * application's request queue. Each request carries the job id and user name and, when a
 * destination is given, its backend, data store, form type and display name. Page-end and scan-end
 * events carry the running page count, while start events send -1.
 */
using System;
using Galtarix.DES.Input.Common.Messaging.Protocol;
using Shortcut = Galtarix.DES.Input.Common.Model.Shortcut.Shortcut;

namespace Galtarix.DES.Input.Common.Scan
{
	/// <summary>
	/// Queues the document-tracking events of one scan job: job start, scan start and end, and the
	/// start and end of each page.
	/// </summary>
	public class ScanJobTracker
	{
		private readonly string scanJobId;
		private readonly string userName;
		private readonly Shortcut destination;
		/// <summary>
		/// TrackScanStart sets this to zero and each page end pre-increments it, so the first page
		/// reports 1, and after three pages the scan end reports 3.
		/// </summary>
		private int pageCount;

		public ScanJobTracker(string scanJobId, string userName, Shortcut destination)
		{
			this.scanJobId = scanJobId;
			this.userName = userName;
			this.destination = destination;
		}

		public void TrackScanJobStart()
		{
			Track(MfpDocTrackingRequest.EVENT_JOBSTART, true, null, -1, null);
		}

		public void TrackScanStart()
		{
			pageCount = 0;
			Track(MfpDocTrackingRequest.EVENT_SCANSTART, true, null, -1, null);
		}

		public void TrackScanEnd(bool ok, string reason)
		{
			Track(MfpDocTrackingRequest.EVENT_SCANEND, ok, reason, pageCount, null);
		}

		public void TrackScanCancelled()
		{
			TrackScanEnd(false, "Scan cancelled");
		}

		public void TrackScanFailed(string reason)
		{
			TrackScanEnd(false, reason);
		}

		public void TrackPageScanStart(DateTime? time)
		{
			Track(MfpDocTrackingRequest.EVENT_SCANPAGESTART, true, null, -1, time);
		}

		public void TrackPageScanEnd(bool ok, string reason, DateTime? time)
		{
			// The pre-increment counts this page even when ok is false.
			Track(MfpDocTrackingRequest.EVENT_SCANPAGEEND, ok, reason, ++pageCount, time);
		}

		private void Track(string eventType, bool ok, string reason, int pages, DateTime? time)
		{
			MfpDocTrackingRequest request = new MfpDocTrackingRequest();
			request.JobId = scanJobId;
			request.UserName = userName;
			request.EventType = eventType;
			request.Success = ok;
			request.Description = reason ?? "";
			request.PageCount = pages;
			// A null time falls back to the local clock at the moment of queueing.
			request.EventTime = time ?? DateTime.Now;
			if (destination != null)
			{
				// Null destination fields become empty strings rather than null.
				request.BackendId = destination.BackendId ?? "";
				request.DataStoreName = destination.DataStoreName ?? "";
				request.FormTypeId = destination.FormTypeId ?? "";
				request.Name = destination.DisplayValue ?? "";
			}
			ApplicationResources.Instance.RequestQueue.Add(request);
		}
	}
}
