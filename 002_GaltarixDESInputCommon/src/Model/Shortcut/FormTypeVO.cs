/*
 * Identifies a form type by backend id, data store name and id. It has no setters, and all three
 * strings take part in equality and hashing. Equals treats two nulls as equal in each position and
 * otherwise uses string value equality. GetHashCode XORs the three string hashes, using 0 for
 * nulls, so equal objects get equal hashes.
 */
using System;

namespace Galtarix.DES.Input.Common.Model.Shortcut {
    [Serializable]
    public class FormTypeVO {
        private string id;
        private string backendId;
        private string dataStoreName;
        // ###########################
        // #####  public methods #####
        // ###########################

        public virtual string Id {
            get {
                return id;
            }
        }

        public virtual string BackendId {
            get {
                return backendId;
            }
        }

        public virtual string DataStoreName {
            get {
                return dataStoreName;
            }
        }

        public FormTypeVO(string backendId, string dataStoreName, string id) {
            this.backendId = backendId;
            
            this.dataStoreName = dataStoreName;
            
            this.id = id;
        }

        public override bool Equals(Object obj) {
            if (obj != null && obj is FormTypeVO) {
                FormTypeVO ftvo = (FormTypeVO)obj;
                // The casts to object make == a reference comparison, which is true when both
                // sides are null or are the same instance. Otherwise the string Equals call
                // decides.
                if (((object)backendId) == ((object)ftvo.BackendId)
                            || (backendId != null && backendId.Equals(ftvo.BackendId))) {
                    if (((object)dataStoreName) == ((object)ftvo.DataStoreName)
                                || (dataStoreName != null && dataStoreName.Equals(ftvo.DataStoreName))) {
                        return ((object)id) == ((object)ftvo.Id)
                                || (id != null && id.Equals(ftvo.Id));
                    }
                }
                return false;
            } else {
                return false;
            }
        }

        public override int GetHashCode() {
            // Because XOR ignores position, swapping values between fields gives the same hash
            // (backendId "x" with id "y" hashes like backendId "y" with id "x"). Equals still
            // tells the two apart.
            return (backendId != null ? backendId.GetHashCode() : 0) ^
                (dataStoreName != null ? dataStoreName.GetHashCode() : 0) ^
                (id != null ? id.GetHashCode() : 0);
        }
    }
}
