/*
 * Groups search values by domain. It keeps one ADQueryHelper per domain, all sharing the same
 * property handler, and enumerates those helpers so that each domain can be queried on its own.
 */
using System.DirectoryServices;
using System.Collections;
using System.Collections.Generic;

namespace Galtarix.VelmeNix.Security
{
    internal class ADBulkQueryHelper : IEnumerable<ADQueryHelper>
    {
        internal ADBulkQueryHelper(ADQueryPropertyHandler propertyHandler)
        {
            this.queryHelperMap = new Dictionary<string, ADQueryHelper>();
            this.propertyHandler = propertyHandler;
        }

        public void AddSid(string domain, string sid)
        {
            ADQueryHelper queryHelper;
            // The first value for a domain creates that domain's helper, and later values reuse
            // it. The default string comparer makes domain keys case-sensitive, so differently
            // cased names get separate helpers.
            if (!queryHelperMap.TryGetValue(domain, out queryHelper))
            {
                queryHelper = new ADQueryHelper(domain, this.propertyHandler);
                queryHelperMap[domain] = queryHelper;
            }

            queryHelper.AddSearchValue(sid);
        }

        IDictionary<string, ADQueryHelper> queryHelperMap;

        ADQueryPropertyHandler propertyHandler;

        public IEnumerator<ADQueryHelper> GetEnumerator()
        {
            return queryHelperMap.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
