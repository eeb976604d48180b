/*
 * Starts a local batch file as a separate process at most once per process, and only when that
 * file exists. Later calls, and calls made while the file is absent, do nothing.
 */
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.IO;
using Galtarix.DES.Input.Common.Util;
using log4net;

namespace Galtarix.DES.Input.Pelvitia.Util {
  class TestUtil {

    private static ILog logger = LogManager.GetLogger(typeof(TestUtil));

    private static string TestLaunchFile = "c:\\TestStart.bat";
    private static bool testStarted = false;

    public static void startGUITest() {
      // launch batch file
      if (!testStarted && File.Exists(TestLaunchFile)) {
        logger.Debug("Test launch file found (" + TestLaunchFile + ")");
        Process p = new Process();
        p.EnableRaisingEvents = false;
        p.StartInfo.FileName = TestLaunchFile;
        logger.Debug("launching test");
        p.Start();
        logger.Debug("test launched");
        // This is set only after Start returns, so a launch that throws leaves it false and the
        // next call tries again.
        testStarted = true;
      }
    }
  }
}
