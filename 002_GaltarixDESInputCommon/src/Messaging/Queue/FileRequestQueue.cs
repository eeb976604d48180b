/*
 * Durable first-in first-out queue of requests backed by files. Add serializes each request to a
 * numbered file in the queue directory, appends the file name to an in-memory list and pulses it.
 * A background ConsumerThread takes names from the front, reads each request back, hands it to the
 * consumer and deletes its files. The list's SyncRoot is the one lock and monitor shared by
 * adders, the consumer and the stop flag. On construction, files left from an earlier run are
 * reloaded in write-time order and the counter resumes after the last one. Consumer should be set
 * before Start, because the thread calls it for every request.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using Galtarix.DES.Input.Common.Messaging.Protocol;
using log4net;
namespace Galtarix.DES.Input.Common.Messaging.Queue
{
	public class FileRequestQueue : IRequestQueue
	{

		private static readonly ILog logger = LogManager.GetLogger(typeof(FileRequestQueue));

		private const string FILE_PREFIX = "MfpRequestQueue";
		private const string FILE_EXT = ".mrq";
		private IRequestConsumer consumer;
		private ConsumerThread consumerThread;
		/// <summary>
		/// Sequence number of the last issued file name. It stays 0 until NextFileName or
		/// RetrieveExistingMessages raises it.
		/// </summary>
		private int counter;
		private DirectoryInfo baseDir;
		private DirectoryInfo queueDir;
		private DirectoryInfo dataDir;
		/// <summary>
		/// File names, not paths, of pending requests in the order they will be consumed; guarded
		/// by its SyncRoot.
		/// </summary>
		private ArrayList queue = new ArrayList();


		public FileRequestQueue(DirectoryInfo baseDir)
		{
			consumerThread = new ConsumerThread(this);
			this.baseDir = baseDir;
			// Must run before RetrieveExistingMessages, which lists the queueDir that is set here.
			CreateDirectories(this.baseDir);
			RetrieveExistingMessages();
		}

		private void RetrieveExistingMessages()
		{
			FileInfo[] existingFiles = ListFiles(queueDir);
			if (existingFiles != null && existingFiles.Length > 0)
			{
				// Sorting by write time, then by number, restores the order in which the requests
				// were added.
				System.Array.Sort(existingFiles, new FileComparator());
				for (int i = 0; i < existingFiles.Length; i++)
				{
					String mfpRequestFileName = existingFiles[i].Name;
					logger.Debug("" + (i + 1) + ". adding " + mfpRequestFileName + " to the this.queue: " + existingFiles[i].LastWriteTime.Ticks);
					if (queue.Add(mfpRequestFileName) < 0)
					{
						logger.Error("Could not add " + mfpRequestFileName + " to the this.queue");
					}
				}
				/* set 'this.counter' so that new messages don't overlap
				* with existing messages in the queue
				*/
				String lastFile = existingFiles[existingFiles.Length - 1].Name;
				// If the last file's number can't be parsed, counter keeps its current value.
				// Example: a last file of MfpRequestQueue7.mrq sets counter to 7, so the next Add
				// writes MfpRequestQueue8.mrq.
				try
				{
					counter = ParseFileNo(lastFile);
					logger.Debug("setting counter = " + counter);
				}
				catch (FormatException e)
				{
					logger.Error("Could not parse " + lastFile, e);
				}
			}
		}

		/// <summary>
		/// Creates the base directory and its queue and data subdirectories when they are missing,
		/// wrapping any failure in RequestQueueException. It sets queueDir and dataDir even when
		/// they already exist.
		/// </summary>
		private void CreateDirectories(DirectoryInfo baseDir)
		{
			if (!Directory.Exists(baseDir.FullName))
			{
				try
				{
					Directory.CreateDirectory(baseDir.FullName);
				}
				catch (Exception x)
				{
					throw new RequestQueueException("Could not create dir = " + baseDir.FullName, x);
				}
			}
			queueDir = new DirectoryInfo(Path.Combine(baseDir.FullName, "queue"));
			dataDir = new DirectoryInfo(Path.Combine(baseDir.FullName, "data"));
			if (!Directory.Exists(queueDir.FullName))
			{
				try
				{
					Directory.CreateDirectory(queueDir.FullName);
				}
				catch (Exception x)
				{
					throw new RequestQueueException("Could not create dir = " + queueDir.FullName, x);
				}
			}
			if (!Directory.Exists(dataDir.FullName))
			{
				try
				{
					Directory.CreateDirectory(dataDir.FullName);
				}
				catch (Exception x)
				{
					throw new RequestQueueException("Could not create dir = " + dataDir.FullName, x);
				}
			}
		}

		public virtual bool Empty
		{
			get
			{
				return queue.Count == 0;
			}

		}
		public virtual bool Running
		{
			get
			{
				return consumerThread.Running;
			}
		}

		public virtual int Size
		{
			get
			{
				lock (queue.SyncRoot)
				{
					return queue.Count;
				}
			}
		}

		public virtual void Add(MfpRequest request)
		{
			// The file is written before its name is queued, so the consumer never picks up a name
			// whose file isn't written yet. A failed write has already used up a counter value and
			// leaves nothing queued. Only IOException is wrapped; other exceptions from
			// WriteRequest pass through unchanged.
			String requestFileName = NextFileName;
			try
			{
				WriteRequest(request, requestFileName);
			}
			catch (IOException e)
			{
				logger.Error("Could not persist the request: " + e.Message, e);
				throw new RequestQueueException("Could not persist the request: " + e.Message, e);
			}
			lock (queue.SyncRoot)
			{
				if (queue.Add(requestFileName) < 0)
				{
					throw new RequestQueueException("Could not add request to the this.queue");
				}
				// Wakes a ConsumerThread blocked in Monitor.Wait inside NextRequest.
				System.Threading.Monitor.PulseAll(queue.SyncRoot);
			}
		}

		public IRequestConsumer Consumer
		{
			set
			{
				this.consumer = value;
			}
		}

		public virtual void Start()
		{
			if (!consumerThread.Running)
			{
				consumerThread.Start();
			}
		}
		public virtual void Stop()
		{
			// Sets the stop flag, then polls every 100 ms for up to 10000 ms until the thread
			// reports it is done. It returns at the limit even if the consumer is still busy.
			// StopRunning doesn't pulse, so an idle consumer only notices when its 5 second wait
			// times out.
			consumerThread.StopRunning();
			long startTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
			while (Running && ((DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond) - startTime) < 10000)
			{
				try
				{
					System.Threading.Thread.Sleep(new TimeSpan(100 * TimeSpan.TicksPerMillisecond));
				}
				catch (System.Threading.ThreadInterruptedException)
				{
				}
			}
		}

		private String NextFileName
		{
			get
			{
				String name;
				lock (queue.SyncRoot)
				{
					// Pre-increments under the list lock, so concurrent Adds get distinct numbers.
					// With counter at 0, the first name is MfpRequestQueue1.mrq.
					name = FILE_PREFIX + (++counter) + FILE_EXT;
				}
				return name;
			}
		}

		private static int ParseFileNo(String filename)
		{
			// Takes the text between the prefix and the last dot. Example: MfpRequestQueue12.mrq
			// gives start 15 and end 17 and parses "12" to 12. Non-digit text throws
			// FormatException.
			int start = filename.IndexOf(FILE_PREFIX) + FILE_PREFIX.Length;
			int end = filename.LastIndexOf('.');
			return System.Int32.Parse(filename.Substring(start, (end) - (start)));
		}

		private void WriteRequest(MfpRequest request, String filename)
		{
			if (logger.IsDebugEnabled)
			{
				logger.Debug("BEGIN writeRequest[" + (request is MfpSubmitRequest ? Convert.ToString(((MfpSubmitRequest) request).PartNumber) : "") + ", " + request.MessageId + "] : " + request + " to file " + filename);
			}
			FileInfo requestFile = new FileInfo(Path.Combine(queueDir.FullName, filename));
			if (logger.IsDebugEnabled)
			{
				logger.Debug("request stored in " + requestFile.FullName);
			}
			long startTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
			try
			{
				logger.Debug("WriteRequest requestFile = " + requestFile.FullName + ", datadir = " + dataDir.FullName);
				// dataDir is passed so an overriding WriteTo can move data files there; the base
				// version ignores it.
				request.WriteTo(requestFile, dataDir);
			}
			catch (Exception e)
			{
				logger.Error("Could not write request: ", e);
				throw ;
			}
			finally
			{
				logger.Debug("END writeRequest in " + (((DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond) - startTime)) + " ms.");
			}
		}

		private static MfpRequest ReadRequest(FileInfo requestFile)
		{
			logger.Debug("BEGIN readRequest: from file " + requestFile.FullName);
			long startTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
			try
			{
				// ReadFrom returns an MfpMessage. If the file holds another message type, this
				// cast throws InvalidCastException, which is logged and rethrown like any read
				// error.
				MfpRequest request = (MfpRequest) MfpMessage.ReadFrom(requestFile);
				logger.Debug("request[" + (request is MfpSubmitRequest ? Convert.ToString(((MfpSubmitRequest) request).PartNumber) : "") + ", " + request.MessageId + "] : " + request);
				return request;
			}
			catch (Exception e)
			{
				logger.Error("Could not read request", e);
				throw ;
			}
			finally
			{
				logger.Debug("END readRequest in " + (((DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond) - startTime)) + " ms.");
			}
		}
		private static FileInfo[] ListFiles(DirectoryInfo dir)
		{
			FileInfo[] files = dir.GetFiles();
			ArrayList filteredFiles = new System.Collections.ArrayList();
			foreach (FileInfo file in files)
			{
				// Keeps only names that start with the prefix; the extension is not checked.
				if (FileFilter.Accept(file))
				{
					filteredFiles.Add(file);
				}
			}
			return (FileInfo[]) filteredFiles.ToArray(typeof(FileInfo));
		}

		private class FileFilter
		{
			public static bool Accept(FileInfo file)
			{
				if (File.Exists(file.FullName))
				{
					String name = file.Name;
					return name.StartsWith(FILE_PREFIX);
				}
				return false;
			}
		}

		private class FileComparator : IComparer
		{
			public virtual int Compare(Object x, Object y)
			{
				FileInfo file1 = (FileInfo) x;
				FileInfo file2 = (FileInfo) y;
				// Example of the tie-break: two files with equal write times numbered 3 and 10
				// sort 3 first, because the numbers are compared as integers rather than as names.
				long diff = (file1.LastWriteTime.Ticks - file2.LastWriteTime.Ticks);
				if (diff == 0)
				{
					// if they are in the same millisecond, compare sequnce no.
					logger.Debug("diff == 0");
					int number1 = ParseFileNo(file1.Name);
					int number2 = ParseFileNo(file2.Name);
					diff = (number1 < number2) ? - 1 : ((number1 == number2) ? 0 : 1);
				}
				return (diff < 0L) ? - 1 : ((diff == 0L) ? 0 : 1);
			}
		}


		/// <summary>
		/// Owns the background thread that drains the queue. keepRunning is the stop request, and
		/// isDone reports whether Run has exited.
		/// </summary>
		private class ConsumerThread
		{
			private Thread thread;
			private void  InitBlock(FileRequestQueue enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private FileRequestQueue enclosingInstance;
			private volatile bool keepRunning = true;
			/// <summary>
			/// Starts true and is cleared only when Run begins, so Running stays false from Start
			/// until the new thread actually executes.
			/// </summary>
			private volatile bool isDone = true;
			
			public ConsumerThread(FileRequestQueue enclosingInstance)
			{
				InitBlock(enclosingInstance);
				thread = new Thread(new ThreadStart(Run));
				// A background thread doesn't keep the process alive when it exits.
				thread.IsBackground = true;
				thread.Name = GetType().FullName;
			}

			public void Start()
			{
				thread.Start();
			}
			public virtual bool Running
			{
				get
				{
					return !isDone;
				}
			}

			/// <summary>
			/// Holds the list lock while looking; Monitor.Wait releases the lock during the wait so
			/// Add can enqueue and pulse. Returns null only after a stop was requested. A name
			/// whose file is missing is dropped, and the loop moves on to the next name.
			/// </summary>
			private FileInfo NextRequest
			{
				get
				{
					FileInfo requestFile = null;
					lock (enclosingInstance.queue.SyncRoot)
					{
						while (KeepRunning && (requestFile == null))
						{
							try
							{
								if (enclosingInstance.queue.Count == 0)
								{
									// empty queue, wait until items appears
									System.Threading.Monitor.Wait(enclosingInstance.queue.SyncRoot, TimeSpan.FromMilliseconds(5000)); // check isInterrupted every 5 sec
								}
								else
								{
									Object nextFile = enclosingInstance.queue[0];
									// The name is removed before the file is read. A request that
									// then fails stays on disk but is not retried until a new
									// FileRequestQueue reloads the directory.
									enclosingInstance.queue.RemoveAt(0);
									String mfpRequestFileName = (String) nextFile;
									requestFile = new FileInfo(Path.Combine(enclosingInstance.queueDir.FullName, mfpRequestFileName));
									if (!File.Exists(requestFile.FullName))
									{
										logger.Error("Request file " + requestFile.FullName + " does not exist");
										// reset request file because file not found
										requestFile = null;
									}
								}
							}
							catch (System.Threading.ThreadInterruptedException) // ok, continue
							{
							}
						}
					}
					return requestFile;
				}
			}

			private void Run()
			{
				isDone = false;
				logger.Info("BEGIN run ConsumerThread for the FileRequestQueue");
				while (KeepRunning)
				{
					FileInfo requestFile = NextRequest;
					if (requestFile != null)
					{
						try
						{
							MfpRequest mfpRequest = ReadRequest(requestFile);
							try
							{
								logger.Debug("sending request = " + mfpRequest + " to consumer...");
								// Success and RequestConsumerException both delete the data files
								// and then the request file. Any other exception only gets logged
								// and leaves the files on disk.
								enclosingInstance.consumer.Consume(mfpRequest);
								DeleteRequest(mfpRequest, requestFile);
							}
							catch (RequestConsumerException e)
							{
								DeleteRequest(mfpRequest, requestFile);
								logger.Error(e.Message, e);
							}
						}
						catch (Exception ex)
						{
							logger.Error(ex.Message, ex);
						}
					}
				}
				isDone = true;
				logger.Info("END run ConsumerThread for the FileRequestQueue");
			}
			private static void  DeleteRequest(MfpRequest request, FileInfo requestFile)
			{
				IList dataFiles = request.DataFiles;
				foreach (FileInfo file in dataFiles)
				{
					Delete(file);
				}
				Delete(requestFile);
			}

			/// <summary>
			/// Retries every 100 ms for up to 3000 ms while deletion fails with IOException, such
			/// as when the file is still open. A file that is already gone counts as deleted. A
			/// final failure is only logged.
			/// </summary>
			private static void  Delete(FileInfo file)
			{
				bool success = false;
				long deleteTimeout = 3000;
				long startTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
				while (!success && ((DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond) - startTime) < deleteTimeout)
				{
					if (File.Exists(file.FullName))
					{
						try
						{
							File.Delete(file.FullName);
						}
						catch (IOException) // still held open: try again
						{
						}
					}
					success = !File.Exists(file.FullName);
					if (!success)
					{
						try
						{
							System.Threading.Thread.Sleep(new TimeSpan(100 * TimeSpan.TicksPerMillisecond));
						}
						catch (System.Threading.ThreadInterruptedException)
						{
						}
					}
				}
				if (File.Exists(file.FullName))
				{
					logger.Error("Unable to delete " + file.FullName);
				}
			}

			/// <summary>
			/// Sets the flag under the same lock that KeepRunning uses to read it.
			/// </summary>
			public virtual void  StopRunning()
			{
				lock (enclosingInstance.queue.SyncRoot)
				{
					logger.Debug("stopRunning invoked");
					keepRunning = false;
				}
			}

			private bool KeepRunning
			{
				get
				{
					lock (enclosingInstance.queue.SyncRoot)
					{
						return keepRunning;
					}
				}
			}
		}
	}
}
