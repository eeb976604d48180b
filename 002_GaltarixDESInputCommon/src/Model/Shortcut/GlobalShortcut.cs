/*
 * A Shortcut subtype with no members of its own beyond constructors. The seven-argument
 * constructor fills in an empty shortcut name and ShortcutTypeEnum.UNKNOWN before everything goes
 * to the base constructor.
 */
using System;

namespace Galtarix.DES.Input.Common.Model.Shortcut {
    [Serializable]
    public class GlobalShortcut : Shortcut {

        public GlobalShortcut() {
        }

        public GlobalShortcut(sbyte backendType, string id, string backendId, string dataStoreName, string formTypeId, 
            string valueStr, string displayValue, string shortcutName, ShortcutTypeEnum shortcutType) : 
            base(backendType, id, backendId, dataStoreName, formTypeId, valueStr, displayValue, shortcutName, shortcutType) {                
        }

        public GlobalShortcut(sbyte backendType, string id, string backendId, string dataStoreName, string formTypeId, 
            string valueStr, string displayValue) :
            this(backendType, id, backendId, dataStoreName, formTypeId, valueStr, displayValue, "", ShortcutTypeEnum.UNKNOWN) {
        }
    }
}
