/*
 * Loads an administrative catalog from BatchCat.xml into memory and answers queries about its
 * batch classes, processes, document classes, functions, users, groups and relationships.
 * RefreshData must run first, because every query reads m_oCatalog and only RefreshData sets it.
 * RefreshData takes the writer lock, clears every cache, deserializes the catalog, builds rights
 * data for each group, then loads a setup for each active, published batch class from its own
 * publish XML file. Each public query takes the reader lock, turns a lock timeout into
 * TimeOutException, and wraps other non-MetadataException errors in MetadataException. Per-user
 * rights and document classes are filled lazily on first use and kept until the next refresh
 * clears them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Threading;
using Galtarix.Share.AscentCaptureData;

namespace Galtarix.Share.ACPublishedMetadata
{
	/// <summary>
	/// PublishedMetadataViaXML class implements the interface IPublishedMetadata.
	/// It fills the AscenCaptureAdministrativeCatalog structure and then uses the data in the structure to provide data to the caller.
	/// </summary>
	internal class PublishedMetadataViaXML : IPublishedMetadata
	{
		/// <summary>
		/// Reader-lock wait for every query, in milliseconds (60 seconds). RefreshData waits longer
		/// for the writer lock.
		/// </summary>
		private const int cm_locktimeout = 60000;

		private const string cm_ACPassword = "<password>";

		// Lock
		private System.Threading.ReaderWriterLock m_oLock;

		/// <summary>The catalog</summary>
		public AscentCaptureAdministrativeCatalog m_oCatalog;

		// BatchClassSetup Dictionary:
		// Key: BatchClassName
		// Value: BatchClassSetup
		private System.Collections.Hashtable m_colBatchClassSetup;

		// DocClass Image: 
		// Key: DocClassName
		// Value: DocClass
		private System.Collections.Hashtable m_colDocClass;

		// group user data collection
		// Key: user name
		// Value: user data
		private System.Collections.Hashtable m_colUserData;

		//group data collection
		// Key: group primary key
		// Value: UserData
		private Dictionary<string, UserData> m_colGroupData;

		/// <summary>
		/// Root path used by the last RefreshData. Together with m_dtLastAccess it decides whether
		/// a reload can be skipped, and GetPubTypeFilePath builds every publish-file path from it.
		/// It is assigned before the load starts, so it holds the new path even when that load then
		/// fails.
		/// </summary>
		private string m_strACPath;

		/// <summary>
		/// Last write time of BatchCat.xml at the last load that completed. It is only set at the
		/// very end of RefreshData.
		/// </summary>
		private DateTime m_dtLastAccess;

		/// <summary>
		/// Only creates empty caches and the lock. No catalog exists until RefreshData succeeds, so
		/// queries made before that reach a null m_oCatalog and surface as MetadataException.
		/// </summary>
		public PublishedMetadataViaXML()
		{
			// data collection initialization
			this.m_colBatchClassSetup = new Hashtable();
			this.m_colDocClass = new Hashtable();
			this.m_colUserData = new Hashtable();
			this.m_colGroupData = new Dictionary<string, UserData>();
			this.m_oLock = new ReaderWriterLock();
		}

		/// <summary>
		/// Returns false when strPath equals the last path and BatchCat.xml has the same last write
		/// time as at the last completed load. Otherwise it reloads everything and returns true.
		/// For strPath "C:\AC", the catalog read is "C:\AC\BatchDB\Catalog\BatchCat.xml". The
		/// signal-file and missing-file checks run before any lock is taken.
		/// </summary>
		public bool RefreshData(string strPath, string strSignalFile)
		{
			string strCatalogXMLName;

			strCatalogXMLName = Path.Combine(strPath, "BatchDB", "Catalog", "BatchCat.xml");

			// check signal file
			if (File.Exists(strSignalFile))
			{
				// The signal file's presence is taken to mean the catalog is being rewritten, so
				// no read is attempted.
				throw new BatchCatRefreshingInProgressException();
			}

			// check metadata file
			if (!File.Exists(strCatalogXMLName))
			{
				throw new MissingCatalogException(strCatalogXMLName);
			}

			FileInfo info = new FileInfo(strCatalogXMLName);
			// The timestamp comparison only applies to the same root path. A different path always
			// reloads.
			if (strPath.Equals(this.m_strACPath))
			{
				if (info.LastWriteTime.Equals(this.m_dtLastAccess))
				{
					return false;
				}
			}

			this.m_strACPath = strPath;

			FileStream inStream = null;

			XmlSerializer serializer;
			BatchClassSetup oBatchClassSetup;

			try
			{
				// exclusive rights
				try
				{
					// Waits up to 180000 ms (3 minutes). Because the writer lock excludes every
					// reader, no query can see the caches half-cleared or half-filled. Any failure
					// to acquire the lock becomes TimeOutException.
					this.m_oLock.AcquireWriterLock(180000);
				}
				catch (System.Exception)
				{
					// time out
					throw new TimeOutException();
				}

				//clear all hashtables
				this.m_colBatchClassSetup.Clear();
				// The lazily filled user and document-class caches are cleared as well, so they
				// are rebuilt against the new catalog on their next use.
				this.m_colDocClass.Clear();
				this.m_colUserData.Clear();
				this.m_colGroupData.Clear();

				// load metadata
				serializer = new XmlSerializer(typeof(AscentCaptureAdministrativeCatalog));
				// Call the Deserialize method to restore the object's state.
				inStream = File.Open(strCatalogXMLName, FileMode.Open, FileAccess.Read);
				// Assigns a new catalog object rather than changing the old one in place, so
				// callers that already got arrays or objects from the old catalog keep them
				// unchanged.
				this.m_oCatalog = (AscentCaptureAdministrativeCatalog)serializer.Deserialize(inStream);

				//If there are not batchclasss, assign empty array to the object
				if (null == this.m_oCatalog.BatchClassIDs)
				{
					// Only BatchClassIDs is given an empty array here. The loop below and later
					// query loops enumerate it directly. Group data is loaded next, before any
					// batch class, because every user's rights are later merged from
					// m_colGroupData.
					this.m_oCatalog.BatchClassIDs = new BatchClassID[0];
				}
				//Load data for all groups
				LoadAllGroupData();

				//Load all batchclasses
				foreach (BatchClassID oBatchClassID in this.m_oCatalog.BatchClassIDs)
				{
					//only active&published batch classes are loaded.
					if (IsActiveAndPublished(oBatchClassID))
					{
						// Each setup is read from its PubTypes file and stored under the
						// upper-cased batch class name, so name lookups ignore case. Two names
						// that differ only in case would make Add throw, and that error ends as
						// InvalidXMLDataException.
						oBatchClassSetup = LoadABatchClassSetup(oBatchClassID.BatchDefID);
						this.m_colBatchClassSetup.Add(oBatchClassID.Name.ToUpper(), oBatchClassSetup);
					}
				}
				// Stored only after every setup has loaded. A load that fails part-way therefore
				// does not mark this file version as done.
				this.m_dtLastAccess = info.LastWriteTime;
				return true;

			}
			catch (System.Exception caughtException)
			{
				// MetadataException types, such as those raised by LoadABatchClassSetup or the
				// catalog checks, pass through unchanged. Any other error, including a
				// deserialization failure, becomes InvalidXMLDataException carrying the original
				// message.
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new InvalidXMLDataException(caughtException.Message);
			}
			finally
			{
				// close the stream
				if (inStream != null)
				{
					inStream.Close();
				}

				// The release only happens when the lock is held, so a timed-out acquire releases
				// nothing. ReleaseLock frees the writer lock however many times it was taken. This
				// matters because the group loading above nests reader-lock requests, which
				// ReaderWriterLock grants against the writer lock this thread already holds.
				if (this.m_oLock.IsWriterLockHeld)
				{
					this.m_oLock.ReleaseLock();
				}
			}
		}

		/// <summary>
		/// Compares KGlobal.EnableUserProfiles with ACConstant.cm_True. LoadUserGroupData uses the
		/// result to choose between rights built per profile and full access to everything.
		/// </summary>
		public bool IsUserProfileEnable()
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}

				// check value of EnableUserProfiles
				return ACConstant.cm_True.Equals(this.m_oCatalog.KGlobal.EnableUserProfiles);
			}
			catch (System.Exception caughtException)
			{
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// Looks up by profile primary key, not by user ID. It rebuilds the rights on every call
		/// and never reads or fills the m_colUserData cache.
		/// </summary>
		public bool IsUserAdmin(string profileID)
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}

				UserData oUserData = this.LoadUserGroupData(profileID);
				return oUserData.IsAdmin();

			}
			catch (System.Exception caughtException)
			{
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// Same path as IsUserAdmin, but the answer comes from UserData.IsAdminUtil.
		/// </summary>
		public bool IsUserAdminUtil(string profileID)
		{

			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}

				UserData oUserData = this.LoadUserGroupData(profileID);
				return oUserData.IsAdminUtil();

			}
			catch (System.Exception caughtException)
			{
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// Same lookup and result as IsUserAdmin. The rethrow here keeps the original stack trace
		/// of a MetadataException.
		/// </summary>
		public bool IsGroupAdmin(string profileID)
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}

				UserData oUserData = this.LoadUserGroupData(profileID);
				return oUserData.IsAdmin();
			}
			catch (MetadataException)
			{
				throw;
			}
			catch (System.Exception caughtException)
			{
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// Same lookup and result as IsUserAdminUtil, with the same rethrow as IsGroupAdmin.
		/// </summary>
		public bool IsGroupAdminUtil(string profileID)
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}

				UserData oUserData = this.LoadUserGroupData(profileID);
				return oUserData.IsAdminUtil();
			}
			catch (MetadataException)
			{
				throw;
			}
			catch (System.Exception caughtException)
			{
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// User IDs are upper-cased, so "jdoe" and "JDOE" share one cache entry. FindUserByID runs
		/// even on a cache hit, so an unknown ID throws InvalidUserException whether or not
		/// something is cached. The rights are built from the user's ProfilePrimaryKey and then
		/// kept under the user ID.
		/// </summary>
		public bool HasUserScanRight(string strUserID)
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}

				strUserID = strUserID.ToUpper();

				UserData oUserData;
				User oUser = FindUserByID(strUserID);

				// The read is done without the lock. The Hashtable supports many readers alongside
				// one writer at a time, and the lock below provides that single writer.
				if (this.m_colUserData[strUserID] != null)
				{
					// cached data
					oUserData = (UserData)this.m_colUserData[strUserID];
				}
				else
				{
					// load data
					oUserData = LoadUserGroupData(oUser.ProfilePrimaryKey);
					// The cached entry lasts until the next successful RefreshData clears
					// m_colUserData.
					// Requests share the reader lock, so two may load the same user at once: their
					// writes are taken one at a time, and the later one replaces the earlier.
					lock (this.m_colUserData)
					{
						this.m_colUserData[strUserID] = oUserData;
					}
				}

				// check rights
				return oUserData.HasScanRight();

			}
			catch (System.Exception caughtException)
			{
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// Follows the same find-then-cache path as HasUserScanRight and returns the cached array
		/// itself. With profiles disabled that array is every active, published batch class.
		/// </summary>
		public BatchClassItem[] GetAllPublishedBatchClassesAssignedToUser(string strUserID)
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}

				strUserID = strUserID.ToUpper();

				UserData oUserData;
				User oUser = FindUserByID(strUserID);

				// A cache hit skips LoadUserGroupData entirely, so the result reflects the catalog
				// as it was at the first call since the last refresh.
				if (this.m_colUserData[strUserID] != null)
				{
					// cached data
					oUserData = (UserData)this.m_colUserData[strUserID];
				}
				else
				{
					// load data
					oUserData = LoadUserGroupData(oUser.ProfilePrimaryKey);
					lock (this.m_colUserData)
					{
						this.m_colUserData[strUserID] = oUserData;
					}
				}

				// return the assigned batch classes
				return oUserData.BatchClassItems;

			}
			catch (System.Exception caughtException)
			{
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// Builds new items on each call, in catalog order, using the same active-and-published
		/// filter as RefreshData. Example: a class with LastPublished set, Deleted not true and no
		/// compatibility level comes back with level "1".
		/// </summary>
		public BatchClassItem[] GetAllPublishedBatchClasses()
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}

				ArrayList oResultList = new ArrayList();
				BatchClassItem oBatchClassItem;

				foreach (BatchClassID oBatchClassID in this.m_oCatalog.BatchClassIDs)
				{
					// Same published filter as the load.
					if (IsActiveAndPublished(oBatchClassID))
					{
						oBatchClassItem = new BatchClassItem();
						oBatchClassItem.ID = oBatchClassID.BatchDefID;
						oBatchClassItem.Name = oBatchClassID.Name;
						oBatchClassItem.LastPublishedDate = oBatchClassID.LastPublished;
						oBatchClassItem.AscentCollectionServerCompatibilityLevel = oBatchClassID.AscentCollectionServerCompatibilityLevel;
						if (oBatchClassItem.AscentCollectionServerCompatibilityLevel == null)
						{
							oBatchClassItem.AscentCollectionServerCompatibilityLevel = "1";
						}
						oResultList.Add(oBatchClassItem);
					}
				}
				// The ArrayList is copied into a typed array so callers get BatchClassItem[]
				// rather than object[]. An empty catalog gives an empty array.
				return (BatchClassItem[])oResultList.ToArray(typeof(BatchClassItem));
			}
			catch (System.Exception caughtException)
			{
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// The name is upper-cased to match the keys written by RefreshData, so "Invoices" finds
		/// the setup stored as "INVOICES". A name with no loaded setup, including one for a deleted
		/// or unpublished class, throws NotExistBatchClassNameException.
		/// </summary>
		public BatchClassSetup GetPublishedBatchClassSetupByName(string strBatchClassName)
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}

				strBatchClassName = strBatchClassName.ToUpper();
				BatchClassSetup oSetup = (BatchClassSetup)this.m_colBatchClassSetup[strBatchClassName];
				if (oSetup != null)
				{
					return oSetup;
				}
				throw new NotExistBatchClassNameException(strBatchClassName);

			}
			catch (System.Exception caughtException)
			{
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// Returns each process's UniqueID in catalog order, one entry per process, with no
		/// filtering.
		/// </summary>
		public string[] GetAllProcessUniqueIDs()
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}

				string[] strArray = new string[this.m_oCatalog.Processes.Length];
				for (int i = 0; i < this.m_oCatalog.Processes.Length; i++)
				{
					strArray[i] = this.m_oCatalog.Processes[i].UniqueID;
				}
				return strArray;

			}
			catch (System.Exception caughtException)
			{
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}
		/// <summary>
		/// Takes the profile primary key directly and rebuilds the data on every call, with no user
		/// lookup and no cache.
		/// </summary>
		public BatchClassItem[] GetAllPublishedBatchClassesAssignedToProfile(string profileID)
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}

				UserData oUserData;

				oUserData = LoadUserGroupData(profileID);
				// return the assigned batch classes
				return oUserData.BatchClassItems;

			}
			catch (MetadataException)
			{
				throw;
			}
			catch (System.Exception caughtException)
			{
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// Same find-then-cache path as HasUserScanRight. It returns the process unique IDs
		/// assigned to the user's profile, plus those merged from the profile's groups.
		/// </summary>
		public string[] GetAllProcessUniqueIDsAssignedToUser(string strUserID)
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}

				strUserID = strUserID.ToUpper();

				UserData oUserData;
				User oUser = FindUserByID(strUserID);

				if (this.m_colUserData[strUserID] != null)
				{
					// cached data
					oUserData = (UserData)this.m_colUserData[strUserID];
				}
				else
				{
					// load data
					oUserData = LoadUserGroupData(oUser.ProfilePrimaryKey);
					lock (this.m_colUserData)
					{
						this.m_colUserData[strUserID] = oUserData;
					}
				}

				// return the assigned processes
				return oUserData.ProcessUniqueIDs;

			}
			catch (System.Exception caughtException)
			{
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// Case-insensitive linear search that returns the first process whose UniqueID matches. No
		/// match throws NotExistProcessUniqueIDException.
		/// </summary>
		public Process GetProcessByUniqueID(string strProcessUniqueID)
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}

				strProcessUniqueID = strProcessUniqueID.ToUpper();

				foreach (Process oProcess in this.m_oCatalog.Processes)
				{
					if (oProcess.UniqueID.ToUpper().Equals(strProcessUniqueID))
					{
						return oProcess;
					}
				}
				throw new NotExistProcessUniqueIDException(strProcessUniqueID);

			}
			catch (System.Exception caughtException)
			{
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}


		/// <summary>
		/// Fills m_colDocClass on the first call after a refresh and returns its keys, which are
		/// the upper-cased document class names. Setups are looked up under each class's catalog
		/// name, and any active, published class not found under that name is loaded and added
		/// under it before the document classes are gathered.
		/// </summary>
		public string[] GetAllDocumentClassNames()
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}

				BatchClassSetup oBatchClassSetup;

				// The document class cache fills on the first call after a refresh and is reused
				// until the next refresh. Callers share the reader lock, so one fills it while the
				// others wait here for the whole cache.
				lock (this.m_colDocClass)
				{
					// An empty cache is treated as not yet filled. A catalog with no document
					// classes at all is therefore scanned again on every call.
					if (this.m_colDocClass.Count == 0)
					{
						// load batch class setups; as in RefreshData, only published, non-deleted
						// batch classes have a publish file to load.
						foreach (BatchClassID oBatchClassID in this.m_oCatalog.BatchClassIDs)
						{
							if (IsActiveAndPublished(oBatchClassID) && (this.m_colBatchClassSetup[oBatchClassID.Name] == null))
							{
								oBatchClassSetup = LoadABatchClassSetup(oBatchClassID.BatchDefID);
								this.m_colBatchClassSetup.Add(oBatchClassID.Name, oBatchClassSetup);
							}
						}

						// add all doc class
						foreach (BatchClassID oBatchClassID in this.m_oCatalog.BatchClassIDs)
						{
							oBatchClassSetup = (BatchClassSetup)this.m_colBatchClassSetup[oBatchClassID.Name];
							if (oBatchClassSetup == null)
							{
								// not published, or deleted: no setup was loaded above
								continue;
							}
							// Classes that were skipped above have no setup and were passed over
							// with continue, so only published, non-deleted batch classes
							// contribute document classes.
							foreach (DocumentClass oDocClass in oBatchClassSetup.DocumentClasses)
							{
								try
								{
									// Add throws when the upper-cased name is already present, and
									// that error is discarded. When two batch classes define a
									// document class of the same name, the one met first in
									// catalog order is kept.
									this.m_colDocClass.Add(oDocClass.Name.ToUpper(), oDocClass);
								}
								catch
								{
								}
							}

						}
					}
				}

				// Hashtable key order is not defined, so callers should not rely on the order of
				// the returned names.
				ArrayList alNames = new ArrayList(this.m_colDocClass.Keys);
				return (string[])alNames.ToArray(typeof(string));

			}
			catch (System.Exception caughtException)
			{
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// The name is upper-cased first because the cache keys are upper-cased.
		/// GetAllDocumentClassNames is called only to make sure the cache is filled. Its nested
		/// reader-lock request on the same thread just adds to the lock count and is released by
		/// its own finally block.
		/// </summary>
		public DocumentClass GetDocumentClassByName(string strDocumentClassName)
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}

				strDocumentClassName = strDocumentClassName.ToUpper();
				GetAllDocumentClassNames();
				// After the cache is filled, a missing name means no published batch class defines
				// it, and NotExistDocumentClassNameException is thrown.
				DocumentClass oDocClass = (DocumentClass)this.m_colDocClass[strDocumentClassName];
				if (oDocClass == null)
				{
					throw new NotExistDocumentClassNameException(strDocumentClassName);
				}
				return oDocClass;

			}
			catch (System.Exception caughtException)
			{
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// Copies each function's Name in catalog order, one entry per function.
		/// </summary>
		public string[] GetAllFunctionNames()
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}

				string[] strArray = new string[this.m_oCatalog.FunctionsColl.Length];
				for (int i = 0; i < this.m_oCatalog.FunctionsColl.Length; i++)
				{
					strArray[i] = this.m_oCatalog.FunctionsColl[i].Name;
				}
				return strArray;

			}
			catch (System.Exception caughtException)
			{
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// Case-insensitive linear search that returns the first function whose name matches. No
		/// match throws NotExistFunctionNameException.
		/// </summary>
		public Functions GetFunctionByName(string strFunctionName)
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}

				strFunctionName = strFunctionName.ToUpper();

				foreach (Functions oFunction in this.m_oCatalog.FunctionsColl)
				{
					if (oFunction.Name.ToUpper().Equals(strFunctionName))
					{
						return oFunction;
					}
				}
				throw new NotExistFunctionNameException(strFunctionName);

			}
			catch (System.Exception caughtException)
			{
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// The lock only covers reading the field. A later RefreshData assigns a whole new catalog,
		/// so the caller keeps what it received here.
		/// </summary>
		public KGlobal GetKGlobal()
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}
				return this.m_oCatalog.KGlobal;
			}
			catch (System.Exception caughtException)
			{
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}
		/// <summary>
		/// Returns the catalog's own Domains array. The same applies to the user, group and
		/// member-user getters below.
		/// </summary>
		public Domain[] GetAllDomains()
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}
				return this.m_oCatalog.Domains;
			}
			catch (System.Exception caughtException)
			{
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		public User[] GetAllUsers()
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}
				return this.m_oCatalog.Users;
			}
			catch (System.Exception caughtException)
			{
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		public Group[] GetAllGroups()
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}
				return this.m_oCatalog.Groups;
			}
			catch (MetadataException)
			{
				throw;
			}
			catch (System.Exception caughtException)
			{
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// Returns the live dictionary, not a copy. RefreshData clears and refills this same
		/// object, so a caller holding it sees those changes, including the moment it is empty
		/// during a refresh.
		/// </summary>
		public IDictionary<string, UserData> GetAllGroupData()
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}
				return this.m_colGroupData;
			}
			catch (MetadataException)
			{
				throw;
			}
			catch (System.Exception caughtException)
			{
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

		#region group relationships

		/// <summary>
		/// The member-user entries link a user profile key to a group profile key.
		/// LoadUserGroupData uses the same entries to decide which groups' rights to merge.
		/// </summary>
		public MemberUser[] GetAllGroupRelationships()
		{
			try
			{
				try
				{
					this.m_oLock.AcquireReaderLock(cm_locktimeout);
				}
				catch (System.Exception)
				{
					throw new TimeOutException();
				}
				return this.m_oCatalog.MemberUsers;
			}
			catch (MetadataException)
			{
				throw;
			}
			catch (System.Exception caughtException)
			{
				throw new MetadataException(caughtException);
			}
			finally
			{
				if (this.m_oLock.IsReaderLockHeld)
				{
					this.m_oLock.ReleaseReaderLock();
				}
			}
		}

        /// <summary>
        /// Finds the first right table type whose Table_Name exactly equals relationshipType
        /// (case-sensitive), then returns every relationship carrying that type code. For example,
        /// "Processes" returns all process assignments for every profile. An unknown name, or a
        /// type with an empty code, gives an empty array.
        /// </summary>
        public Relationship[] GetAllRelationships(string relationshipType)
        {
            try
            {
                try
                {
                    this.m_oLock.AcquireReaderLock(cm_locktimeout);
                }
                catch (System.Exception)
                {
                    throw new TimeOutException();
                }

                // get the right table type
                string sRightTableType = string.Empty;
                foreach (ACRightTableType oRightTableType in m_oCatalog.RightTableTypes)
                {
                    if (oRightTableType.Table_Name == relationshipType)
                    {
                        sRightTableType = oRightTableType.RightTableType;

                        break;
                    }
                }

                // return empty array if right table type is not found
                if (string.IsNullOrEmpty(sRightTableType))
                {
                    return new Relationship[] { };
                }

                // collect all relationship with matching right table type
                List<Relationship> oMatchRelationshipList = new List<Relationship>();
                foreach (Relationship oRelationship in m_oCatalog.Relationships)
                {
                    if (oRelationship.RightTableType == sRightTableType)
                    {
                        oMatchRelationshipList.Add(oRelationship);
                    }
                }

                // return list as an array
                return oMatchRelationshipList.ToArray();
            }
            catch (MetadataException)
            {
                throw;
            }
            catch (System.Exception caughtException)
            {
                throw new MetadataException(caughtException);
            }
            finally
            {
                if (this.m_oLock.IsReaderLockHeld)
                {
                    this.m_oLock.ReleaseReaderLock();
                }
            }
        }
		#endregion
		#region private functions

		/// <summary>
		/// Raises InvalidPathException for a missing file, so a missing publish file is reported by
		/// its full path rather than as an IO error.
		/// </summary>
		private void CheckFileExist(string strPath)
		{
			if (!File.Exists(strPath))
			{
				throw new InvalidPathException(strPath);
			}
		}

		/// <summary>
		/// Case-insensitive match on UserID that skips users whose UserID is null. The first match
		/// wins, and no match throws InvalidUserException.
		/// </summary>
		private User FindUserByID(string strID)
		{
			foreach (User oUser in this.m_oCatalog.Users)
			{
				if (oUser.UserID != null)
				{
					if (oUser.UserID.ToUpper().Equals(strID.ToUpper()))
					{
						return oUser;
					}
				}
			}
			throw new InvalidUserException(strID);
		}

		/// <summary>
		/// Only the stored group Name is upper-cased, so strID must already be upper case to match.
		/// No match throws InvalidUserException, the same exception used for users.
		/// </summary>
		private Group FindGroupByID(string strID)
		{
			foreach (Group oGroup in this.m_oCatalog.Groups)
			{
				if (string.Equals(oGroup.Name.ToUpper(), strID))
				{
					return oGroup;
				}
			}
			throw new InvalidUserException(strID);
		}

		/// <summary>
		/// Load all group data in order to get the merge user rights
		/// </summary>
		/// <returns>void</returns>
		private void LoadAllGroupData()
		{
			// Runs inside RefreshData under the writer lock, after the catalog has been read. Each
			// group's rights are built by the same routine used for users, keyed by the group's
			// profile primary key, and a repeated key makes Add throw. A group that is itself
			// listed as a member of another group merges that group's data only if it was added
			// earlier in this loop.
			UserData group;

			foreach (Group oGroup in this.m_oCatalog.Groups)
			{
				group = LoadUserGroupData(oGroup.ProfilePrimaryKey);
				this.m_colGroupData.Add(oGroup.ProfilePrimaryKey, group);
			}
		}

		/// <summary>
		/// Merge user data
		/// </summary>
		/// <param name="oOrig">user data</param>
		/// <param name="oSource">group data</param>
		private void MergeUserData(UserData oOrig, UserData oSource)
		{
			// Unions the source's batch classes, process IDs and rights into oOrig. On a duplicate
			// key the entry already in oOrig is kept and the source's is dropped. Example: orig
			// batch class IDs {1,2} and source {2,3} give {1,2,3}, with item 2 taken from orig.
			// The rebuilt arrays come from Hashtable values, so their order is not defined.
			Hashtable htBatchClasses = new Hashtable();
			Hashtable htProcesses = new Hashtable();
			Hashtable htRights = new Hashtable();

			// merge batch classses
			for (int j = 0; j < oOrig.BatchClassItems.Length; j++)
			{
				htBatchClasses.Add(oOrig.BatchClassItems[j].ID, oOrig.BatchClassItems[j]);
			}

			for (int j = 0; j < oSource.BatchClassItems.Length; j++)
			{
				try
				{
					htBatchClasses.Add(oSource.BatchClassItems[j].ID, oSource.BatchClassItems[j]);
				}
				catch
				{
					//dupicate data
				}
			}
			// Batch classes are deduplicated by ID, processes by unique ID string, and rights by
			// the Right objects themselves.
			oOrig.BatchClassItems = (BatchClassItem[])new ArrayList(htBatchClasses.Values).ToArray(typeof(BatchClassItem));

			// merge processes
			for (int j = 0; j < oOrig.ProcessUniqueIDs.Length; j++)
			{
				htProcesses.Add(oOrig.ProcessUniqueIDs[j], oOrig.ProcessUniqueIDs[j]);
			}

			for (int j = 0; j < oSource.ProcessUniqueIDs.Length; j++)
			{
				try
				{
					htProcesses.Add(oSource.ProcessUniqueIDs[j], oSource.ProcessUniqueIDs[j]);
				}
				catch
				{
					//dupicate data
				}
			}
			oOrig.ProcessUniqueIDs = (string[])new ArrayList(htProcesses.Values).ToArray(typeof(string));

			// merge rights
			for (int j = 0; j < oOrig.Rights.Length; j++)
			{
				htRights.Add(oOrig.Rights[j], oOrig.Rights[j]);
			}

			for (int j = 0; j < oSource.Rights.Length; j++)
			{
				try
				{
					htRights.Add(oSource.Rights[j], oSource.Rights[j]);
				}
				catch
				{
					//dupicate data
				}
			}
			oOrig.Rights = (Right[])new ArrayList(htRights.Values).ToArray(typeof(Right));
		}

		/// <summary>
		/// With user profiles enabled, this builds a profile's batch classes, processes and rights
		/// from Relationships whose ProfilePrimaryKey equals the given key (case-sensitive). It
		/// then merges in the data of each group the profile belongs to. With profiles disabled,
		/// every profile gets all published batch classes, all processes and all rights.
		/// </summary>
		private UserData LoadUserGroupData(string strProfilePrimaryKey)
		{
			ArrayList oResultList = new ArrayList();
			UserData oUserData = new UserData();

			// IsUserProfileEnable takes the reader lock again. This works whether the caller holds
			// the reader lock (a query) or the writer lock (RefreshData).
			if (true == IsUserProfileEnable())
			{
				string sRightTableType = "";
				foreach (ACRightTableType oRightTableType in this.m_oCatalog.RightTableTypes)
				{
					// There is no break, so if several entries share this Table_Name the last one
					// wins. GetAllRelationships stops at the first instead. An absent entry leaves
					// the code empty, which then matches only relationships with an empty type.
					if (oRightTableType.Table_Name.Equals("BatchDefID"))
					{
						sRightTableType = oRightTableType.RightTableType;
					}
				}

				//GetAllPublishedBatchClassesAssignedToProfile 
				BatchClassItem oBatchClassItem;
				foreach (Relationship oRelationship in this.m_oCatalog.Relationships)
				{
					if ((oRelationship.ProfilePrimaryKey.Equals(strProfilePrimaryKey)) &&
						(oRelationship.RightTableType.Equals(sRightTableType)))
					{
						foreach (BatchClassID oBatchClassID in this.m_oCatalog.BatchClassIDs)
						{
							// A relationship yields one item for each matching active, published
							// batch class. Assignments to deleted or unpublished classes are
							// dropped here rather than reported.
							if (oBatchClassID.BatchDefID.Equals(oRelationship.RightTablePrimaryKey) &&
								IsActiveAndPublished(oBatchClassID))
							{
								oBatchClassItem = new BatchClassItem();
								oBatchClassItem.ID = oBatchClassID.BatchDefID;
								oBatchClassItem.Name = oBatchClassID.Name;
								oBatchClassItem.LastPublishedDate = oBatchClassID.LastPublished;
								oBatchClassItem.AscentCollectionServerCompatibilityLevel = oBatchClassID.AscentCollectionServerCompatibilityLevel;
								// AscentCollectionServerCompatibilityLevel value can only be null for AC8 published batch class.  The value should be "1".
								if (oBatchClassItem.AscentCollectionServerCompatibilityLevel == null)
								{
									oBatchClassItem.AscentCollectionServerCompatibilityLevel = "1";
								}
								oResultList.Add(oBatchClassItem);
							}
						}
					}
				}
				oUserData.BatchClassItems = (BatchClassItem[])oResultList.ToArray(typeof(BatchClassItem));

				oResultList.Clear();

				//GetAllProcessUniqueIDsAssignedToProfile
				{
					string sProcessesRightTableType = "";
					foreach (ACRightTableType oRightTableType in this.m_oCatalog.RightTableTypes)
					{
						if (oRightTableType.Table_Name.Equals("Processes"))
						{
							sProcessesRightTableType = oRightTableType.RightTableType;
						}
					}

					foreach (Relationship oRelationship in this.m_oCatalog.Relationships)
					{
						if ((oRelationship.ProfilePrimaryKey.Equals(strProfilePrimaryKey)) &&
							(oRelationship.RightTableType.Equals(sProcessesRightTableType)))
						{
							foreach (Process oProcess in this.m_oCatalog.Processes)
							{
								// Processes are matched by ProcessID but returned by UniqueID, and
								// no published or deleted filter applies to them.
								if (oProcess.ProcessID.Equals(oRelationship.RightTablePrimaryKey))
								{
									oResultList.Add(oProcess.UniqueID);
								}
							}
						}
					}
					oUserData.ProcessUniqueIDs = (string[])oResultList.ToArray(typeof(string));

					oResultList.Clear();

					//GetRightsAssignedToProfile()
					{
						ArrayList oRightList = new ArrayList();
						{
							string sRightsRightTableType = "";
							foreach (ACRightTableType oRightTableType in this.m_oCatalog.RightTableTypes)
							{
								if (oRightTableType.Table_Name.Equals("Rights"))
								{
									sRightsRightTableType = oRightTableType.RightTableType;
								}
							}

							foreach (Relationship oRelationship in this.m_oCatalog.Relationships)
							{
								if ((oRelationship.ProfilePrimaryKey.Equals(strProfilePrimaryKey)) &&
									(oRelationship.RightTableType.Equals(sRightsRightTableType)))
								{
									foreach (Right oRight in this.m_oCatalog.Rights)
									{
										// The Right objects are taken from the catalog's Rights
										// array, so the same instances can appear in several
										// users' data.
										if (oRight.RightID.Equals(oRelationship.RightTablePrimaryKey))
										{
											oRightList.Add(oRight);
										}
									}
								}
							}
							oUserData.Rights = (Right[])oRightList.ToArray(typeof(Right));

							// merge data from user's groups
							foreach (MemberUser oMemberUser in this.m_oCatalog.MemberUsers)
							{
								// Every group listed for this profile is merged in turn. A group
								// with no entry in m_colGroupData leaves oGroupData null after
								// TryGetValue and is skipped.
								if (strProfilePrimaryKey.Equals(oMemberUser.UserProfilePrimaryKey))
								{
									UserData oGroupData;
									this.m_colGroupData.TryGetValue(oMemberUser.GroupProfilePrimaryKey, out oGroupData);
									if (null != oGroupData)
									{
										MergeUserData(oUserData, oGroupData);
									}
								}
							}
						}
					}
				}
			}
			else
			{
				// These nested calls take the reader lock again on the same thread, just as
				// IsUserProfileEnable does.
				oUserData.BatchClassItems = GetAllPublishedBatchClasses();
				oUserData.ProcessUniqueIDs = GetAllProcessUniqueIDs();
				// Hands out the catalog's own Rights array, not a filtered copy.
				oUserData.Rights = this.m_oCatalog.Rights;

				// Add ProfilePrimaryKey for AC Client
				oUserData.ProfilePrimaryKey = strProfilePrimaryKey;
			}

			return oUserData;
		}

		/// <summary>
		/// Only active and published batch classes have a publish file: LastPublished is set and
		/// Deleted is not "1".
		/// </summary>
		private static bool IsActiveAndPublished(BatchClassID oBatchClassID)
		{
			// Example: a class with LastPublished "" or null is excluded, as is one whose Deleted
			// equals ACConstant.cm_True, whatever its LastPublished value.
			return (oBatchClassID.LastPublished != null) && (oBatchClassID.LastPublished != String.Empty) && !ACConstant.cm_True.Equals(oBatchClassID.Deleted);
		}

		/// <summary>
		/// Converts the batch ID with Convert.ToInt32, so a non-numeric ID throws FormatException,
		/// which becomes InvalidXMLDataException. A strict deserialize is tried first. If it throws
		/// for any reason, the file is read again through the tolerant reader.
		/// </summary>
		private BatchClassSetup LoadABatchClassSetup(string strBatchID)
		{

			FileStream objFileStr = null;

			try
			{
				string strPubFilePath = GetPubTypeFilePath(Convert.ToInt32(strBatchID));

				// check publish file
				CheckFileExist(strPubFilePath);

				// read publish file
				XmlSerializer serializer = new XmlSerializer(typeof(BatchClassSetup));
				// Call the Deserialize method to restore the object's state.
				objFileStr = File.Open(strPubFilePath, FileMode.Open, FileAccess.Read);
				BatchClassSetup oBatchClassSetup;
				try
				{
					oBatchClassSetup = (BatchClassSetup)serializer.Deserialize(objFileStr);
				}
				catch (System.Exception)
				{
					// The first stream is closed before the file is read again. The finally block
					// closes it a second time, which FileStream allows.
					if (objFileStr != null)
					{
						// close the stream
						objFileStr.Close();
					}

					// read the file by the tolerant tool
					XmlTextReader tolerantXMLReader = createNonPrintCharTolerantXMLTextReader(strPubFilePath);
					// A failure on this second attempt is not caught here. It reaches the outer
					// catch and ends as InvalidXMLDataException.
					oBatchClassSetup = (BatchClassSetup)serializer.Deserialize(tolerantXMLReader);
				}

				return oBatchClassSetup;
			}
			catch (System.Exception caughtException)
			{
				if (caughtException is MetadataException)
				{
					throw caughtException;
				}
				throw new InvalidXMLDataException(caughtException.Message);
			}
			finally
			{
				// close the stream
				if (objFileStr != null)
				{
					objFileStr.Close();
				}
			}
		}

		/// <summary>
		/// This method will create XMLTextReader which escape no print char. 
		/// </summary>
		/// <param name="strXMLFullFileName"></param>
		/// <returns></returns>
		private XmlTextReader createNonPrintCharTolerantXMLTextReader(string strXMLFullFileName)
		{
			// Reads the whole file into memory one character at a time. Any character below 32
			// found between double quotes is replaced by a numeric character reference, so a tab
			// inside an attribute value becomes "&#09;" and a newline becomes "&#10;". The flag
			// flips at every double quote anywhere in the file, and single quotes never flip it.
			StringBuilder sbXML = new StringBuilder();

			// specifies whether the reader is parsing in an attribute value
			bool isAttributeValue = false;

			using (StreamReader objXMLSR = new StreamReader(strXMLFullFileName))
			{
				// Peek returns -1 at end of stream, which ends the loop after the last character.
				while (objXMLSR.Peek() >= 0)
				{
					char cCharToRead = (char)objXMLSR.Read();
					// whether double-quote is encountered
					if (cCharToRead == '"')
					{
						isAttributeValue = !isAttributeValue;
						sbXML.Append(cCharToRead);
					}
					// non print char's ACSII < 32
					// when reading attribute value
					else if (isAttributeValue && (cCharToRead < 32))
					{
						// if read non print char, convert it into xml specific escape sequence 
						sbXML.Append(GetXMLEscapedChar(cCharToRead));
					}
					// Other cases, just append the char itself.
					else
					{
						sbXML.Append(cCharToRead);
					}
				}
			}

			// The rewritten text is parsed from a string, so the stream opened by this method is
			// already closed when the reader is returned.
			StringReader strXML = new StringReader(sbXML.ToString());
			XmlTextReader oXmlTxtRdr = new XmlTextReader(strXML);
			// With normalization off, XmlTextReader does not check the character range, so
			// references to control characters such as "&#09;" or "&#02;" are accepted instead of
			// rejected.
			oXmlTxtRdr.Normalization = false;
			// With no resolver, external resources such as DTDs or external entities referenced by
			// the file are not fetched.
			oXmlTxtRdr.XmlResolver = null;

			return oXmlTxtRdr;

		}

		/// <summary>
		/// Convert char to XML specific escape sequence
		/// </summary>
		/// <param name="c"></param>
		/// <returns>the escape sequence started with "&#" following by two digits</returns>
		/// <example>
		/// "&#02;"
		/// </example>
		private string GetXMLEscapedChar(char c)
		{
			int intVal = Convert.ToInt32(c);

			// "d2" pads to at least two digits: 2 gives "&#02;", and 31 gives "&#31;".
			return "&#" + intVal.ToString("d2") + ";";
		}

		/// <summary>
		/// Formats the ID as eight upper-case hex digits, so 26 gives "0000001A" and the path
		/// becomes m_strACPath\PubTypes\0000001A.pub\0000001A.xml. This depends on m_strACPath, so
		/// it is only meaningful after RefreshData has set it.
		/// </summary>
		private string GetPubTypeFilePath(long nBatchID)
		{

			string strHexBatchID = nBatchID.ToString("X8");

			while (strHexBatchID.Length < 8)
			{
				strHexBatchID = "0" + strHexBatchID;
			}
			return Path.Combine(m_strACPath, "PubTypes", strHexBatchID + ".pub", strHexBatchID + ".xml");
		}
		#endregion
	}
}
