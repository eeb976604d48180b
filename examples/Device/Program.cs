using System;
using System.Configuration;
using System.IO;
using fi6000NS.SDK.Device;
using fi6000NS.SDK.Export;
using Galtarix.DES.Input.Common;
using Galtarix.DES.Input.Pelvitia;

namespace Galtarix.Examples.Device
{
    /// <summary>
    /// Does what the scanner device does with an exporter plug-in: loads it, shows it on the panel
    /// with the device's auto-logout time, and unloads it. The stand-in host scans from the feeder
    /// folder named in the settings (Device.exe.config).
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main()
        {
            var settings = ConfigurationManager.AppSettings;
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            Directory.SetCurrentDirectory(baseDir); // log4net.config and the request queue live here

            // The device id normally comes from the network card (a Windows-only lookup).
            ApplicationResources.Instance.DeviceId = settings["DeviceId"];
            var host = new StandInHost(Path.Combine(baseDir, settings["FeederDir"]), Path.Combine(baseDir, settings["ScanDir"]));

            var exporter = new DESClientExporter();
            exporter.Initialize();
            Console.WriteLine("Plug-in: " + exporter.GetName());
            ExporterResult result = exporter.ShowExporter(host, int.Parse(settings["AutoLogoutMs"]));
            Console.WriteLine("ShowExporter: " + result);
            exporter.Release();
            ApplicationResources.Instance.Shutdown();
            return 0;
        }
    }
}
