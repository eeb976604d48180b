/*
 * Declares read access to published capture metadata. It covers refreshing from a path and signal
 * file, admin and scan-right checks for users and groups, and lookups of batch classes, processes,
 * document classes, functions, domains, users, groups and relationships, by name, by unique ID or
 * as whole arrays.
 */
using Galtarix.Share.AscentCaptureData;
using System.Collections.Generic;

namespace Galtarix.Share.ACPublishedMetadata
{
	/// <summary>
	/// Summary description for IPublishedMetadata.
	/// </summary>
	public interface IPublishedMetadata
	{
		bool RefreshData(
			string strPath,
			string strSignalFile);

		bool IsUserProfileEnable();
		bool IsUserAdmin(string strUserID);
		bool IsUserAdminUtil(string strUserID);
		bool IsGroupAdmin(string strGroupID);
		bool IsGroupAdminUtil(string strGroupID);
		bool HasUserScanRight(string strUserID);

        BatchClassItem[] GetAllPublishedBatchClassesAssignedToUser(string strUserID);
        BatchClassItem[] GetAllPublishedBatchClasses();
        BatchClassSetup GetPublishedBatchClassSetupByName(string strBatchClassName);

		string[] GetAllProcessUniqueIDs();
		string[] GetAllProcessUniqueIDsAssignedToUser(string strUserID);
        Process GetProcessByUniqueID(string strProcessUniqueID);

		string[] GetAllDocumentClassNames();
        DocumentClass GetDocumentClassByName(string strDocumentClassName);

		string[] GetAllFunctionNames();
        Functions GetFunctionByName(string strFunctionName);

        KGlobal GetKGlobal();

        Domain[] GetAllDomains();

        User[] GetAllUsers();
        Group[] GetAllGroups();

        MemberUser[] GetAllGroupRelationships();
        Relationship[] GetAllRelationships(string rightType);

		/// <summary>
		/// Each UserData value holds the process IDs, batch class items and rights that its own
		/// IsAdmin, IsAdminUtil and HasScanRight checks read.
		/// </summary>
		IDictionary<string, UserData> GetAllGroupData();
	}
}
