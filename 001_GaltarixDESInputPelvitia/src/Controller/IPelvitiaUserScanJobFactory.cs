/*
 * Creates a Pelvitia user scan job that reports to a given event handler.
 */
using Galtarix.DES.Input.Common.Scan;
using Galtarix.DES.Input.Common.Scan.Controller;

namespace Galtarix.DES.Input.Pelvitia.Controller {
  public interface IPelvitiaUserScanJobFactory {
    IUserScanJob NewPelvitiaUserScanJob(ScanJobEventHandler scanJobEventHandler);
  }
}
