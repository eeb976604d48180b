/*
 * Turns a list of attribute values into one OR filter, searches the directory once, and maps each
 * hit back to the value it answers. Callers add values with AddSearchValue and then read
 * ObjectIDs. That getter runs Search, which uses BuildFilter, and caches the map until another
 * value is added. The key of each entry comes from the handler's ParseProperty, so the handler
 * alone decides how a returned object lines up with a value that was asked for.
 */
using System.Collections.Generic;
using System.DirectoryServices;
using System.Text;

namespace Galtarix.VelmeNix.Security
{
    /// <summary>
    /// Collects values of one directory attribute (the handler's PropertyName) for one domain and
    /// finds the matching objects with a single LDAP search, run on the first read of ObjectIDs.
    /// Results are keyed by the handler's parsed value (upper case). An empty domain searches the
    /// default domain of the machine.
    /// </summary>
    internal class ADQueryHelper
    {
        private readonly string domain;
        private readonly ADQueryPropertyHandler handler;
        private readonly List<string> searchValues = new List<string>();
        /// <summary>
        /// Null means the next read of ObjectIDs must search; otherwise it holds the last result.
        /// </summary>
        private IDictionary<string, ADQueryResult> objectIDs;

        internal ADQueryHelper(string domain, ADQueryPropertyHandler handler)
        {
            this.domain = domain;
            this.handler = handler;
        }

        public void AddSearchValue(string value)
        {
            searchValues.Add(value);
            // Dropping the cache makes the next read search again with every value added so far,
            // this one included.
            objectIDs = null;
        }

        public IDictionary<string, ADQueryResult> ObjectIDs
        {
            get
            {
                if (objectIDs == null)
                {
                    objectIDs = Search();
                }
                return objectIDs;
            }
        }

        private IDictionary<string, ADQueryResult> Search()
        {
            var results = new Dictionary<string, ADQueryResult>();
            // With no values the filter would be "(|)", so an empty map comes back without binding
            // to the directory.
            if (searchValues.Count == 0)
            {
                return results;
            }

            using (DirectoryEntry root = string.IsNullOrEmpty(domain) ? new DirectoryEntry() : new DirectoryEntry("LDAP://" + domain))
            using (var searcher = new DirectorySearcher(root))
            {
                searcher.Filter = BuildFilter();
                // A nonzero PageSize makes FindAll use a paged search, so result sets larger than
                // the server's per-request limit still come back whole.
                searcher.PageSize = 1000;
                searcher.PropertiesToLoad.AddRange(new[] { SecurityHelper.LDAPPropertySID, SecurityHelper.ADPropertyUserName, SecurityHelper.ADPropertyFullName, SecurityHelper.ADPropertyDescription });
                using (SearchResultCollection found = searcher.FindAll())
                {
                    foreach (SearchResult result in found)
                    {
                        var queryResult = new ADQueryResult();
                        queryResult.ObjectID = result.Path;
                        queryResult.CommonName = SecurityHelper.RetrieveSimpleActiveDirectoryStringProperty(result, SecurityHelper.ADPropertyFullName, "");
                        queryResult.UserName = SecurityHelper.RetrieveSimpleActiveDirectoryStringProperty(result, SecurityHelper.ADPropertyUserName, "");
                        queryResult.Description = SecurityHelper.RetrieveSimpleActiveDirectoryStringProperty(result, SecurityHelper.ADPropertyDescription, "");
                        queryResult.ObjectSID = SecurityHelper.ExtractSid(result);
                        queryResult.Domain = domain;
                        queryResult.IsLocal = false;
                        // Indexer assignment, not Add: two hits with the same parsed key keep the
                        // later one instead of throwing.
                        results[handler.ParseProperty(result)] = queryResult;
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// (|(attr=v1)(attr=v2)...), with the filter's special characters escaped (RFC 4515).
        /// </summary>
        private string BuildFilter()
        {
            var filter = new StringBuilder("(|");
            foreach (string value in searchValues)
            {
                filter.AppendFormat("({0}=", handler.PropertyName);
                foreach (char c in value)
                {
                    if (c == '*' || c == '(' || c == ')' || c == '\\' || c == '\0')
                    {
                        // Each special character becomes a backslash and two lowercase hex digits:
                        // '*' is \2a, '(' is \28, ')' is \29, '\' is \5c and NUL is \00.
                        filter.AppendFormat("\\{0:x2}", (int)c);
                    }
                    else
                    {
                        filter.Append(c);
                    }
                }
                filter.Append(')');
            }
            // With attribute cn and values ann and b(x), the result is (|(cn=ann)(cn=b\28x\29)).
            return filter.Append(')').ToString();
        }
    }
}
