/*
 * Sends requests to the server through a SendRequest that subclasses supply, and wraps it with
 * stamping, retries and response checks. Send fills in the device id, a numbered message id and,
 * for submit requests, the device type, then records in ApplicationResources whether the server
 * was reached. SendWithRetryOnFail calls Send in a loop, sleeping between attempts, until a
 * response or exception says not to retry. CheckResponse turns error result codes into exceptions
 * for subclasses that call it.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using Galtarix.DES.Input.Common.Messaging.Protocol;
using Galtarix.DES.Input.Common.Model;
using log4net;
namespace Galtarix.DES.Input.Common.Messaging
{
	public abstract class BaseRequestSender:IRequestSender
	{
		private static ILog logger = LogManager.GetLogger(typeof(BaseRequestSender));
		/// <summary>
		/// Limits consecutive WebServiceException failures; any other outcome resets the count.
		/// </summary>
		private const int retryLimit = 50;
		/// <summary>
		/// Shared by all senders and incremented with Interlocked, so concurrent sends get distinct
		/// numbers.
		/// </summary>
		private static volatile int msgCounter = 0;
		protected internal abstract MfpServerResponse SendRequest(MfpRequest request);

		public MfpServerResponse SendWithRetryOnFail(MfpRequest request)
		{
			MfpServerResponse response = null;

			int connectionFailSleepIntervalMs = 30000;	// 30 seconds
			if (ApplicationResources.Instance.MessageRetryIntervalSecs > 
				0)
			{	// use setting if set
				// A setting of 5 gives a 5000 ms sleep; zero or a negative value keeps the 30
				// second default.
				connectionFailSleepIntervalMs =
					1000*
					ApplicationResources.Instance.MessageRetryIntervalSecs;
			}

			// Exception types not caught in this loop leave the method at once.
			int nWSExceptionRetries = 0;
			bool retry = true;
			while (retry)
			{
				try
				{
					response = Send(request);
					if (response != null)
					{
						if (response.isError())
						{
							// An error response is retried unless RetryOk is explicitly false, so
							// a missing RetryOk counts as allowed.
							retry = response.RetryOk == null || (System.Boolean) response.RetryOk;
							logger.Debug("Response with error = " + response.RetryOk ?? "<null>");
							logger.Debug("Retry with error = " + retry);
						}
						else
						{
							retry = false;
						}
					}
					else
					{
						logger.Error("Got a null or empty response for " + request);
						retry = true;
					}
				}
				catch (IOException e)
				{
					/* There is a server problem
					* show error message for this request
					* continue with this request
					*/
					retry = true;
					// Connection failures retry without limit and reset the WebServiceException
					// count, so the limit only applies to an unbroken run of those exceptions.
					nWSExceptionRetries = 0;
					ApplicationResources.Instance.ServerConnectionOk = false;
					logger.Warn("Server connection failure", e);
				}
				catch (WebException e)
				{
					/* There is a server problem
					* show error message for this request
					* continue with this request
					*/
					retry = true;
					nWSExceptionRetries = 0;
					ApplicationResources.Instance.ServerConnectionOk = false;
					logger.Warn("Server connection failure", e);
				}
				catch (WebServiceException e)
				{
					handleWebServiceException(request,
						ref nWSExceptionRetries,
						ref retry,
						e);
				}
				catch (ServerOperationException e)
				{
					nWSExceptionRetries = 0;
					retry = e.RetryOk;
					logger.Debug("Retry for ServerOperationException = " + retry);
					logger.Warn("Request failed: " + request, e);
				}
				if (retry)
				{
					ApplicationResources.Instance.CookieJar = null;
					try
					{
						System.Threading.Thread.Sleep(connectionFailSleepIntervalMs);
					}
					catch (System.Threading.ThreadInterruptedException)
					{
					}
				}
			}
			// This is the last value Send returned. It can be an error response that may not be
			// retried, or null if every attempt threw.
			return response;
		}

		private static void  handleWebServiceException(MfpRequest request, ref int nWSExceptionRetries, ref bool retry, WebServiceException e)
		{
 logger.Debug("Retries for WebServiceException = " + nWSExceptionRetries);
			logger.Warn("Request failed: " + request, e);
			nWSExceptionRetries++;
			// The count rises before the check, so failures 1 through 50 retry and the 51st stops,
			// giving 51 attempts in a row.
			retry = nWSExceptionRetries <= retryLimit;
			if (!retry)
			{
				logger.Error("Request failed after " + retryLimit + " retries with WebServiceException");
			}
		}

		public MfpServerResponse Send(MfpRequest request)
		{
			request.DeviceId = ApplicationResources.Instance.DeviceId;
			// Example: the seventh message gets "7_" followed by the milliseconds elapsed since
			// 1970-01-01, computed from local time.
			request.MessageId = Convert.ToString(Interlocked.Increment(ref msgCounter)) + "_" + ((DateTime.Now.Ticks - 621355968000000000L) / TimeSpan.TicksPerMillisecond);
			if (request is MfpSubmitRequest)
				((MfpSubmitRequest) request).DeviceType = ApplicationResources.Instance.DeviceType;
			// Profile and all-users requests are never logged here, even at debug level.
			if (logger.IsDebugEnabled && !(request is MfpGetProfileRequest) && 
				!(request is MfpGetAllUsersRequest))
			{
				logger.Debug("Sending: " + request);
			}
			try
			{
				MfpServerResponse response = SendRequest(request);
				// Set only after SendRequest returns; the retry loop sets it back to false on IO
				// or web failures.
				ApplicationResources.Instance.ServerConnectionOk = true;
				if (logger.IsDebugEnabled && !(request is MfpGetProfileRequest) && !(request is MfpGetAllUsersRequest))
				{
					logger.Debug("Received: " + response);
				}
				return response;
			}
			catch (IOException e)
			{
				// Each catch logs only the message and rethrows the exception unchanged; other
				// exception types pass through without being logged.
				logger.Debug(e.Message ?? "");
				throw;
			}
			catch (WebException e)
			{
				logger.Debug(e.Message ?? "");
				throw;
			}
			catch (DeviceNotLicensedException e)
			{
				logger.Debug(e.Message ?? "");
				throw;
			}
		}

		protected internal virtual MfpServerResponse CheckResponse(MfpServerResponse response)
		{
			int resultCode = response.ResultCode;
			// Code 5 is checked first, so it throws DeviceNotLicensedException even though isError
			// only covers codes 2 and 3.
			if (5 == resultCode)
			{
				throw new DeviceNotLicensedException("Device is not licensed");
			}
			if (response.isError())
			{
				ServerOperationException exception = new ServerOperationException(response.ErrorMessage);
				// Here a null RetryOk means no retry, which is the opposite of how the retry loop
				// reads an error response.
				exception.RetryOk = response.RetryOk != null && (System.Boolean) response.RetryOk;
				throw exception;
			}
			return response;
		}
		}
}
