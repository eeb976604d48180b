// Stand-in for the scanner device's SDK (fi6000NS.SDK.Export): the exporter plug-in contract and the
// host the device lends to a plug-in. Only the members the DES plug-in (001) calls.
namespace fi6000NS.SDK.Export
{
    using fi6000NS.SDK.Scanning;

    public enum ExporterResult { ResultFinish, Cancelled }

    public enum LogType { ERROR, WARNING }

    public enum RotateImageResult { OK, PARAMETER_ERROR }

    /// <summary>Outcome of a batch scan; every failure name contains "Error".</summary>
    public enum ScanBatchResult { Success, Error_Scanning_FeedError, Error_Scanning_OtherError, Error_ScanParam, Error_Make_Directory }

    public enum ScanSettingBy { DriverUI }

    public class ScanBatchSetting
    {
        public bool Preview;
        public ScanSettingBy SettingBy;
        public ScanParam ScanParam;
    }

    public interface IExporterHost
    {
        string[] GetImageFiles();
        void DeleteImageFiles();
        ScanBatchResult ScanBatch(ScanBatchSetting setting);
        RotateImageResult RotateImage(string file, int angle);
        void WriteSystemLog(LogType type, string code, string message);
    }

    public interface IExporterEx
    {
        void Initialize();
        string GetName();
        bool Authenticate(string user_name, string password, out string user_email_addr, out string error_message);
        ExporterResult ShowExporter(IExporterHost host, int auto_logout_time);
        void Release();
    }
}
