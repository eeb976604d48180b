// Stand-in for the capture system's install information (Galtarix.ASBU.Configuration.AscentInfo):
// the server share (catalog and published batch classes) and the local data folder of this host.
// Here both come from environment variables, read on every call:
//   GALTARIX_CAPTURE_SERVER_PATH  the install root holding BatchDB/Catalog/BatchCat.xml and PubTypes
//                                 (the sample install: stubs/capture/bin/CaptureSample)
//   GALTARIX_CAPTURE_LOCAL_PATH   the local data folder (script copies, imported batches); when unset,
//                                 <local application data>/Galtarix/Capture
using System;
using System.IO;

namespace Galtarix.ASBU.Configuration
{
    public static class AscentInfo
    {
        public const string ServerPathVariable = "GALTARIX_CAPTURE_SERVER_PATH";
        public const string LocalPathVariable = "GALTARIX_CAPTURE_LOCAL_PATH";

        public static string ServerPath
        {
            get { return Environment.GetEnvironmentVariable(ServerPathVariable); }
        }

        public static string LocalPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(LocalPathVariable);
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Galtarix", "Capture");
                }
                return path;
            }
        }
    }
}
