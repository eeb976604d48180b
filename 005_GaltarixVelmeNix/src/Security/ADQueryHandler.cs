/*
 * Defines how a value is read from a directory search result. Each concrete handler names the
 * attribute it reads in PropertyName, and ParseProperty extracts that attribute's first value as
 * an upper-case string. There are two handlers, one for the object SID and one for the account
 * name, and each is exposed as a single shared Instance.
 */
using System.DirectoryServices;

namespace Galtarix.VelmeNix.Security
{
    internal abstract class ADQueryPropertyHandler
    {
        protected ADQueryPropertyHandler()
        {
        }

        public string PropertyName { get; set; }

        public abstract string ParseProperty(SearchResult result);
    }

    internal class ADQuerySidHandler : ADQueryPropertyHandler
    {
        public static ADQueryPropertyHandler Instance
        {
            get { return ADQuerySidHandler.instance; }
        }

        internal ADQuerySidHandler()
        {
            PropertyName = ADObjectPropertyName;
        }

        const string ADObjectPropertyName = "objectSid";

        public override string ParseProperty(SearchResult result)
        {
            ResultPropertyCollection propertyCollection = result.Properties;

            // get the SID for this record (if it exists)
            byte[] sidByteArray = propertyCollection[ADObjectPropertyName][0] as System.Byte[];
            // Only the first objectSid value is used. The binary SID is turned into text and
            // upper-cased, so results compare the same whatever case the conversion gives.
            string sidString = SecurityHelper.ConvertByteToStringSid(sidByteArray);
            sidString = sidString.ToUpper();

            return sidString;
        }

        private static ADQueryPropertyHandler instance = new ADQuerySidHandler();
    }

    internal class ADQuerySAMAccountHandler : ADQueryPropertyHandler
    {
        public static ADQueryPropertyHandler Instance
        {
            get { return ADQuerySAMAccountHandler.instance; }
        }

        internal ADQuerySAMAccountHandler()
        {
            PropertyName = ADObjectPropertyName;
        }

        const string ADObjectPropertyName = "sAMAccountName";

        public override string ParseProperty(SearchResult result)
        {
            ResultPropertyCollection propertyCollection = result.Properties;

            // get the account name for this record
            string sAMAccount = propertyCollection[ADObjectPropertyName][0] as string;
            // Upper-cased like the SID, so account names compare without regard to case.
            sAMAccount = sAMAccount.ToUpper();

            return sAMAccount;
        }

        private static ADQueryPropertyHandler instance = new ADQuerySAMAccountHandler();
    }
}
