using System;
using System.IO;
using Galtarix.ASBU.Configuration;
using Galtarix.Share.ACPublishedMetadata;

namespace Galtarix.VelmeNix
{
    /// <summary>
    /// Holds the process's one published-metadata reader over the capture install at
    /// AscentInfo.ServerPath and refreshes it (a reload only when the catalog changed) each time it
    /// is handed out. While the catalog is being rewritten (the signal file exists) or the reload
    /// lock times out, the last data loaded keeps being served; without any, the error is thrown.
    /// The signal file is the setting GALTARIX_BATCHCAT_SIGNAL_FILE (environment), a path that may
    /// be relative to ServerPath; when unset, no signal file is watched.
    /// </summary>
    internal class MetadataManager
    {
        internal const string SignalFileVariable = "GALTARIX_BATCHCAT_SIGNAL_FILE";

        private static readonly MetadataManager manager = new MetadataManager();

        private readonly IPublishedMetadata metadata = new PublishedMetadataViaXML();
        private bool loaded;
        private DateTime lastUpdateTime;

        internal static MetadataManager Manager
        {
            get { return manager; }
        }

        internal static IPublishedMetadata Metadata
        {
            get { return manager.Refresh(); }
        }

        /// <summary>
        /// The last write time of the catalog (BatchCat.xml) as of the last load.
        /// </summary>
        internal DateTime GetBatchCatXmlLastUpdateTime()
        {
            Refresh();
            return lastUpdateTime;
        }

        private IPublishedMetadata Refresh()
        {
            lock (this)
            {
                string serverPath = AscentInfo.ServerPath;
                try
                {
                    if (metadata.RefreshData(serverPath, SignalFile(serverPath)))
                    {
                        loaded = true;
                        lastUpdateTime = File.GetLastWriteTime(Path.Combine(serverPath, "BatchDB", "Catalog", "BatchCat.xml"));
                    }
                }
                catch (BatchCatRefreshingInProgressException)
                {
                    if (!loaded)
                    {
                        throw;
                    }
                }
                catch (TimeOutException)
                {
                    if (!loaded)
                    {
                        throw;
                    }
                }
                return metadata;
            }
        }

        private static string SignalFile(string serverPath)
        {
            string signalFile = Environment.GetEnvironmentVariable(SignalFileVariable);
            return string.IsNullOrEmpty(signalFile) ? null : Path.Combine(serverPath, signalFile);
        }
    }
}
