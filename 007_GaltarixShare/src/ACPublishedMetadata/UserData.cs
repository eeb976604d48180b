/*
 * Holds one entry's process IDs, batch class items and rights, and answers admin and scan-right
 * questions by a linear scan of those arrays.
 */
using System;
using Galtarix.Share.AscentCaptureData;

namespace Galtarix.Share.ACPublishedMetadata
{
	/// <summary>
	/// Summary description for UserData.
	/// </summary>
	public class UserData
	{
        public string[] ProcessUniqueIDs = null;

        public BatchClassItem[] BatchClassItems = null;

        public Right[] Rights = null;

        public string ProfilePrimaryKey = null;

        /// <summary>
        /// Returns true as soon as any right's RightID equals the admin constant. Rights must be
        /// non-null, since foreach over null throws.
        /// </summary>
        public bool IsAdmin()
        {
            foreach (AscentCaptureData.Right rightItem in Rights)
            {
                if (ACConstant.cm_RightAdmin.Equals(rightItem.RightID))
                    return true;
            }
            return false;
        }

        public bool IsAdminUtil()
        {
            foreach (AscentCaptureData.Right rightItem in Rights)
            {
                if (ACConstant.cm_RightAdminUtil.Equals(rightItem.RightID))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Matches "scan.exe" exactly and case-sensitively against ProcessUniqueIDs, which must be
        /// non-null; an empty array gives false.
        /// </summary>
        public bool HasScanRight()
        {
            // shortcut for commonly tested value
            foreach (string strProcessUnqueID in ProcessUniqueIDs)
                if (strProcessUnqueID.Equals("scan.exe"))
                    return true;
            return false;
        }
	}
}
