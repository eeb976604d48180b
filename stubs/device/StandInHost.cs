// Stand-in for the scanner device itself (the fi6000NS.SDK.Export.IExporterHost it lends a plug-in).
// Its feeder is a folder: ScanBatch copies the page images found there into the scan folder in the
// requested file type; the scan folder holds the pages of the current job until DeleteImageFiles.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using fi6000NS.SDK.Export;
using fi6000NS.SDK.Scanning;

namespace fi6000NS.SDK.Device
{
    public class StandInHost : IExporterHost
    {
        private static readonly string[] PageExtensions = { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tif", ".tiff" };

        /// <summary>Folder whose image files are the paper in the feeder.</summary>
        public string FeederDir { get; set; }

        /// <summary>Folder where scanned pages are written.</summary>
        public string ScanDir { get; set; }

        public StandInHost(string feederDir, string scanDir)
        {
            FeederDir = feederDir;
            ScanDir = scanDir;
        }

        public ScanBatchResult ScanBatch(ScanBatchSetting setting)
        {
            string[] feeder = Directory.Exists(FeederDir) ? Directory.GetFiles(FeederDir) : new string[0];
            feeder = Array.FindAll(feeder, f => Array.IndexOf(PageExtensions, Path.GetExtension(f).ToLowerInvariant()) >= 0);
            Array.Sort(feeder, StringComparer.Ordinal);
            if (feeder.Length == 0)
            {
                return ScanBatchResult.Error_Scanning_FeedError;
            }
            ImageFormat format;
            string ext;
            switch (setting.ScanParam.FileType)
            {
                case FileType.JPEG: format = ImageFormat.Jpeg; ext = ".jpg"; break;
                case FileType.TIFF:
                case FileType.MTiff: format = ImageFormat.Tiff; ext = ".tif"; break;
                default: return ScanBatchResult.Error_ScanParam;
            }
            try
            {
                Directory.CreateDirectory(ScanDir);
            }
            catch (Exception)
            {
                return ScanBatchResult.Error_Make_Directory;
            }
            int next = 0;
            foreach (string file in GetImageFiles())
            {
                next = Math.Max(next, int.Parse(Path.GetFileNameWithoutExtension(file).Substring(4)));
            }
            try
            {
                foreach (string page in feeder)
                {
                    next++;
                    using (Image img = Image.FromFile(page))
                    {
                        img.Save(Path.Combine(ScanDir, "page" + next.ToString("D4") + ext), format);
                    }
                }
            }
            catch (Exception)
            {
                return ScanBatchResult.Error_Scanning_OtherError;
            }
            return ScanBatchResult.Success;
        }

        public string[] GetImageFiles()
        {
            if (!Directory.Exists(ScanDir))
            {
                return new string[0];
            }
            string[] files = Directory.GetFiles(ScanDir, "page*");
            Array.Sort(files, StringComparer.Ordinal);
            return files;
        }

        public void DeleteImageFiles()
        {
            foreach (string file in GetImageFiles())
            {
                File.Delete(file);
            }
        }

        public RotateImageResult RotateImage(string file, int angle)
        {
            RotateFlipType turn;
            switch (angle)
            {
                case 90: turn = RotateFlipType.Rotate90FlipNone; break;
                case 180: turn = RotateFlipType.Rotate180FlipNone; break;
                case 270: turn = RotateFlipType.Rotate270FlipNone; break;
                default: return RotateImageResult.PARAMETER_ERROR;
            }
            if (file == null || !File.Exists(file))
            {
                return RotateImageResult.PARAMETER_ERROR;
            }
            Bitmap turned;
            ImageFormat format;
            using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(file)))
            using (Image img = Image.FromStream(ms))
            {
                format = img.RawFormat;
                turned = new Bitmap(img);
            }
            using (turned)
            {
                turned.RotateFlip(turn);
                turned.Save(file, format.Equals(ImageFormat.Tiff) ? ImageFormat.Tiff : ImageFormat.Jpeg);
            }
            return RotateImageResult.OK;
        }

        public void WriteSystemLog(LogType type, string code, string message)
        {
            Console.WriteLine("[device system log] " + type + " " + code + " " + message);
        }
    }
}
