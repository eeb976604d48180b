/*
 * Pages a list of controls by toggling Visible, perPage controls at a time. Each page-up and
 * page-down button stays enabled only while there is a page in its direction. Every page change,
 * whether from the buttons, ShowControls or JumpToControl, goes through ShowPage. ShowPage raises
 * PreScrollEvent before the visibility change and PostScrollEvent after it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Galtarix.DES.Input.Pelvitia.UI.Controls
{
    /// <summary>
    /// Shows a list of controls a page at a time (perPage visible), paged by a PageControl. Pre- and
    /// PostScrollEvent bracket every page change.
    /// </summary>
    public class PageControlWrapper<T> where T : Control
    {
        private readonly PageControl pageControl;
        private readonly IList<T> controls;
        private readonly int perPage;
        private int page;

        public event Action PreScrollEvent;
        public event Action PostScrollEvent;

        public PageControlWrapper(PageControl pageControl, IList<T> controls, int perPage)
        {
            this.pageControl = pageControl;
            this.controls = controls;
            // perPage is clamped to at least 1, so the divisions below never divide by zero.
            this.perPage = Math.Max(1, perPage);
            pageControl.PageUp += (s, e) => { if (page > 0) ShowPage(page - 1); };
            pageControl.PageDown += (s, e) => { if (page < PageCount - 1) ShowPage(page + 1); };
        }

        private int PageCount
        {
            // This is ceiling division: 7 controls at 3 per page gives (7 + 2) / 3 = 3 pages. An
            // empty list still counts as one page.
            get { return Math.Max(1, (controls.Count + perPage - 1) / perPage); }
        }

        /// <summary>Shows the current page.</summary>
        public void ShowControls()
        {
            ShowPage(page);
        }

        public void JumpToControl(int index)
        {
            // Index 4 with 3 per page shows page 1 and then focuses that control. A control not in
            // the list arrives as index -1, which shows page 0 and then throws at controls[-1].
            ShowPage(index / perPage);
            controls[index].Focus();
        }

        public void JumpToControl(T control)
        {
            JumpToControl(controls.IndexOf(control));
        }

        private void ShowPage(int newPage)
        {
            if (PreScrollEvent != null) PreScrollEvent();
            page = newPage;
            for (int i = 0; i < controls.Count; i++)
            {
                // Control i belongs to page i / perPage, so with 3 per page, controls 3 to 5 are
                // visible only on page 1.
                controls[i].Visible = i / perPage == page;
            }
            pageControl.PageUpEnabled = page > 0;
            pageControl.PageDownEnabled = page < PageCount - 1;
            if (PostScrollEvent != null) PostScrollEvent();
        }
    }
}
