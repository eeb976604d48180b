/*
 * String constants shared across the code: true/false flags, numbered right codes, path fragments
 * for the batch catalog and publish-type folders, table names and script settings. Being public
 * const, each value is copied into every assembly that uses it when that assembly is compiled, so
 * a changed value only takes effect after those callers are rebuilt.
 */
using System;

namespace Galtarix.Share.ACPublishedMetadata
{
    public class ACConstant
    {
        /// <summary>
        /// Flags are the text "1" and "0", not booleans, so any check compares strings; "true" or
        /// "01" matches neither.
        /// </summary>
        public const string cm_True = "1";
        public const string cm_False = "0";
        public const string cm_RightAdmin = "1";
        public const string cm_RightAdminUtil = "2";
        public const string cm_RightProfileEdit = "3";
        public const string cm_RightBatchEdit = "4";
        public const string cm_RightTrackingChange = "5";
        public const string cm_RightReports = "6";
        public const string cm_RightBatchRoutingEdit = "7";

        /// <summary>
        /// The leading backslash lets plain concatenation join it to a root without a trailing
        /// separator: "C:\Root" + this gives "C:\Root\BatchDB\Catalog\BatchCat.xml".
        /// </summary>
        public const string cm_BatchCatalog = @"\BatchDB\Catalog\BatchCat.xml";
        /// <summary>
        /// If joined as root + cm_PubTypeDir + name + cm_PubTypeSubDir, these give
        /// "C:\Root\PubTypes\name.pub\".
        /// </summary>
        public const string cm_PubTypeDir = @"\PubTypes\";
        public const string cm_PubTypeSubDir = ".pub\\";
        public const string cm_FileExtension = ".xml";

        // Constants used for database access
        public const string cm_BatchClassTableName = "BatchDefID";
        public const string cm_ProcessTableName = "Processes";
        public const string cm_RightsTableName = "Rights";

        // Constants used for Progress Monitoring
        public const string cm_ScanUniqueID = "scan.exe";

        public const string cm_ScriptTypeDocument = "4";
        public const string cm_ScriptLanguageVB = "2";

        // Constants used for Script Development
        public const string cm_ScriptDir = "Scripts";
        public const string cm_ScriptBinDir = "bin";
        internal const string cm_strPasswordEncryptionKey = "<PASSWORD_ENCRYPTION_KEY>";
        
    }

}
