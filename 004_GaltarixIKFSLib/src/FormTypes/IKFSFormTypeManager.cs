/*
 * Contract for listing form types, either all of them or those accessible to a security object or
 * to a set of separate identity values. It also accepts a security manager and creates form types
 * and index fields. GetBatchCatXmlLastUpdateTime returns a long value.
 */
using System.Collections.Generic;
using Galtarix.IKFSLib.Security;

namespace Galtarix.IKFSLib.FormTypes
{
    public interface IKFSFormTypeManager
    {
        IList<IKFSFormType> RetrieveAllFormTypes();

        IList<IKFSFormType> RetrieveAccessibleFormTypes(IKFSSecurityObject securityObject);

        IList<IKFSFormType> RetrieveAccessibleFormTypes(string objectId, string userId, string name, string profileId,
                                                        bool isLinked, bool isLocal);

        long GetBatchCatXmlLastUpdateTime();

        void SetSecurityManager(IKFSSecurityManager securityManager);

        IKFSFormType CreateKFSFormType(string batchClassName, string formTypeName);

        IKFSIndexField CreateKFSIndexField(string name, string value, bool isBatchField);
    }
}
