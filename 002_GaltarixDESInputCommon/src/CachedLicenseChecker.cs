/*
 * Caches the server's licence answer for a time span fixed at construction. IsLicensed returns the
 * cached value while it is younger than the interval; otherwise it sends a licence check request,
 * treats result code 0 as licensed and stores the reported device address. Reset clears the cache
 * so the next read queries the server.
 */
using System;
using System.IO;
using System.Net;
using Galtarix.DES.Input.Common.Messaging;
using Galtarix.DES.Input.Common.Messaging.Protocol;
using log4net;

namespace Galtarix.DES.Input.Common
{
	/// <summary>
	/// Asks the server whether this device is licensed and keeps the answer for
	/// LicenseCheckIntervalSecs. A failure to reach the server raises ServerOperationException.
	/// </summary>
	public class CachedLicenseChecker
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(CachedLicenseChecker));

		private readonly TimeSpan interval;
		private DateTime checkedAt = DateTime.MinValue;
		private bool isLicensed;
		private string licensedIpAddress;

		public CachedLicenseChecker()
		{
			// The setting is read once, so a later change does not affect this instance. A
			// negative value becomes zero, which makes every read ask the server.
			interval = TimeSpan.FromSeconds(Math.Max(0, ApplicationResources.Instance.LicenseCheckIntervalSecs));
		}

		public bool IsLicensed
		{
			get
			{
				lock (this)
				{
					// MinValue marks that there is no answer yet. With a 60-second interval, a
					// read 30 seconds after a check returns the cached value, and a read 61
					// seconds after asks the server again.
					if (checkedAt != DateTime.MinValue && DateTime.Now - checkedAt < interval)
					{
						return isLicensed;
					}
					try
					{
						MfpServerResponse response = ApplicationResources.Instance.RequestSender.Send(new MfpLicenseCheckRequest());
						isLicensed = response.ResultCode == 0;
						if (isLicensed)
						{
							licensedIpAddress = response.DeviceIp;
						}
					}
					catch (DeviceNotLicensedException e)
					{
						logger.Warn("Device not licensed: " + e.Message);
						// A not-licensed exception is cached as false, the same as a nonzero
						// result code.
						isLicensed = false;
					}
					catch (IOException e)
					{
						// Transport failures throw without updating checkedAt, so the next read
						// tries the server again.
						throw new ServerOperationException("Licence check failed: " + e.Message);
					}
					catch (WebException e)
					{
						throw new ServerOperationException("Licence check failed: " + e.Message);
					}
					catch (WebServiceException e)
					{
						throw new ServerOperationException("Licence check failed: " + e.Message);
					}
					// The timestamp is set only after an answer, either a response or the
					// not-licensed exception.
					checkedAt = DateTime.Now;
					return isLicensed;
				}
			}
		}

		/// <summary>The address the server saw in the last licensed answer; null before one.</summary>
		public string LicensedIpAddress
		{
			get { lock (this) { return licensedIpAddress; } }
		}

		public void Reset()
		{
			lock (this)
			{
				checkedAt = DateTime.MinValue;
				isLicensed = false;
				licensedIpAddress = null;
			}
		}
	}
}
