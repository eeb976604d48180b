/*
 * Immutable pairing of a finished scan's job information with the destination shortcut, with a
 * ToString for logging; it also declares the nested Action enum used by other code.
 */
using System;
using System.Text;
using Galtarix.DES.Input.Common.Model.Shortcut;

namespace Galtarix.DES.Input.Common.Model
{
    /// <summary>
    /// Represents the data returned from the scan process. 
    /// </summary>
    /// <since>1.1</since>
    public class ScanCompleteData
    {
        private readonly Shortcut.Shortcut destination;
        private readonly UserScanJobInfo scanJobInfo;

        
        /// <summary>
        /// Stores both references as given, with no null check, so either property may return null.
        /// </summary>
        public ScanCompleteData(UserScanJobInfo scanJobInfo, Shortcut.Shortcut destination)
        {
            this.scanJobInfo = scanJobInfo;
            this.destination = destination;
        }

        public Shortcut.Shortcut Destination
        {
            get { return destination; }
        }

        public UserScanJobInfo ScanJobInfo
        {
            get { return scanJobInfo; }
        }

        /// <summary>
        /// Produces the form "Destination: [], ScanJobInfo: [...]", where the job info text comes
        /// from UserScanJobInfo's own ToString.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Destination: [");
            sb.Append("]");
            // A null scanJobInfo leaves these brackets empty.
            sb.Append(", ScanJobInfo: [").Append(ScanJobInfo);
            sb.Append("]");

            return sb.ToString();
        }

        public enum Action
        {
            None, Cancel, FinishJob, NewJob, AddMorePages, AutoLogOffTimeout, ReturnToMainMenuLoggedOffTimeout,
        }
    }
}
