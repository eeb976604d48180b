using log4net;

namespace Galtarix.DES.Input.Pelvitia.Controller {
  public interface IPelvitiaScanBatch {

    /// <summary>
    /// Returns true if the batch is ready for submission
    /// </summary>
    bool Scan();

    string[] ImageFiles { get; }

    void DeleteImageFiles();

    string ScanError { get; }

    int ScanStatus { get; }
  }
}
