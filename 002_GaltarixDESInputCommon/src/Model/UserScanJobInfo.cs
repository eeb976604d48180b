/*
 * Mutable status record for one scan job: start, cancel, done and failure flags, a failure reason,
 * a running page total and the page count of the current batch. Pages are counted in two ways.
 * IncPageCount adds a batch size to the total, while UpdateBatchPages takes a running count for
 * the current batch and adds only the growth since the last call. Clone returns a shallow copy.
 */
using System;
using System.Text;

namespace Galtarix.DES.Input.Common.Model {
    /// <summary>
    /// Summarizes the status of an ScanJob for the user.
    /// </summary>
    public class UserScanJobInfo : ICloneable {

        private bool started;
        private bool failed;
        private string failureReason;    // readable for this user
        private bool cancelled;
        private bool done;
        private int batchPages;
        private int pageCount;
        /// <summary>
        /// Nullable, so a record can exist before any time is set; ToString leaves it out.
        /// </summary>
        private DateTime? timestamp;

        public virtual bool Cancelled {
            get { return cancelled; }
            set { cancelled = value; }
        }

        public virtual bool Done {
            get { return done; }
            set { done = value; }
        }

        public virtual bool Failed {
            get { return failed; }
            set { failed = value; }
        }

        public virtual string FailureReason {
            get { return failureReason; }
            set { failureReason = value; }
        }

        public virtual int PageCount {
            get { return pageCount; }
            set { pageCount = value; }
        }

        public virtual int BatchPages {
            get {
                return batchPages;
            }
            set {
                batchPages = value;
            }
        }

        public virtual bool Started {
            get { return started; }
            set { started = value; }
        }

        public virtual DateTime? Timestamp {
            get { return timestamp; }
            set { timestamp = value; }
        }

        /// <summary>
        /// MemberwiseClone copies every field, and the fields declared here are value types,
        /// strings or a nullable DateTime, so the copy shares no changeable state with the
        /// original. If the copy throws, null is returned.
        /// </summary>
        public virtual object Clone() {
            object obj = null;
            try {
                obj = this.MemberwiseClone();
            }
            catch {
            }
            return obj;
        }

        /// <summary>
        /// The argument is the page count of the batch so far. Say batchPages is 3 and pageCount is
        /// 10: a call with 5 adds 2, giving pageCount 12 and batchPages 5. A call with 5 or less
        /// changes nothing, so a repeated count is not added twice.
        /// </summary>
        public virtual void UpdateBatchPages(int pages) {
            int pagesSinceLastNotification = pages - batchPages;
            if (pagesSinceLastNotification > 0) {
                pageCount += pagesSinceLastNotification;
                batchPages = pages;
            }
        }

        /// <summary>
        /// This sets the batch baseline as well as the total. For example, pageCount 12 with
        /// IncPageCount(4) gives pageCount 16 and batchPages 4, so a later UpdateBatchPages(6) adds
        /// only 2.
        /// </summary>
        public virtual void IncPageCount(int pages) {
            batchPages = pages;
            pageCount += pages;
        }

        /// <summary>
        /// for debugging
        /// </summary>
        public override String ToString() {
            StringBuilder sb = new StringBuilder();
            sb.Append("Started=").Append(Started);
            sb.Append(", Cancelled=").Append(Cancelled);
            sb.Append(", Done=").Append(Done);
            sb.Append(", PageCount=").Append(PageCount);
            sb.Append(", BatchPages=").Append(BatchPages);
            sb.Append(", Failed=").Append(Failed);
            // FailureReason is printed only when Failed is true.
            if (Failed) {
                sb.Append(", FailureReason=").Append(FailureReason);
            }
            return sb.ToString();
        }
    }
}
