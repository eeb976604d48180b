using System;
using System.Collections.Generic;

namespace Galtarix.DES.Input.Pelvitia.UI.Controls
{
    /// <summary>
    /// The index field controls of a dialog, in field order: saves and resets them together and
    /// reports which one gets focus.
    /// </summary>
    public class IndexFieldControlCollection
    {
        private readonly List<IndexFieldControl> controls = new List<IndexFieldControl>();

        /// <summary>Raised with the IndexFieldControl as sender when it gets focus.</summary>
        public event EventHandler ControlEnterFocusCallBack;

        public IList<IndexFieldControl> Controls
        {
            get { return controls; }
        }

        public void Add(IndexFieldControl control)
        {
            controls.Add(control);
            control.Enter += (s, e) => { if (ControlEnterFocusCallBack != null) ControlEnterFocusCallBack(s, e); };
        }

        public void Save()
        {
            foreach (IndexFieldControl control in controls)
            {
                control.SaveIndexField();
            }
        }

        public void Reset()
        {
            foreach (IndexFieldControl control in controls)
            {
                control.ResetValue();
            }
        }
    }
}
