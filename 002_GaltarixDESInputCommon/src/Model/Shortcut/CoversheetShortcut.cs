/*
 * A shortcut built from only a value string and a display value, passing zero and nulls for the
 * backend and form fields, that reports the COVERSHEET icon type.
 */
using System;

namespace Galtarix.DES.Input.Common.Model.Shortcut {
    [Serializable]
    public class CoversheetShortcut : Shortcut {

        public CoversheetShortcut() {
        }

        public CoversheetShortcut(string valueStr, string displayValue) :
            base(0, null, null, null, null, valueStr, displayValue) {
        }

        // coversheet has a special icon
        protected override ShortcutIconType DeriveShortcutIconType() {
            return ShortcutIconType.COVERSHEET;
        }
    }
}
