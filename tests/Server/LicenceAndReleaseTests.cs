/*
 * Checks the licence manager and the release manager of the server library on the sample install.
 * Every licence check is expected to throw, and the licence manager is tied to the first cluster
 * id it gets. Releases are built with Input, which makes a form type with "name=value" fields and
 * two page files, and then with Release. The resulting batch is found by id in BatchStore and
 * checked for its stored metadata, its fields, its documents and its batch.xml. Failed releases
 * must throw KFSReleaseException with a readable message.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Galtarix.ASBU.Configuration;
using Galtarix.AscentCaptureModule;
using Galtarix.IKFSLib.FormTypes;
using Galtarix.IKFSLib.Licensing;
using Galtarix.IKFSLib.Release;
using Galtarix.Share.Tools;
using Xunit;

namespace Galtarix.Tests.Server
{
    public class LicenceTests
    {
        [Fact]
        public void Every_licence_check_is_refused_and_the_first_cluster_stays()
        {
            // The first call fixes the cluster id for the rest of the process.
            IKFSLicenseManager licences = ServerSample.Kfs.LicenseManager("cluster-1");
            Assert.Throws<KFSLicenseException>(() => licences.VerifyKFSSystem());
            Assert.Throws<KFSLicenseException>(() => licences.VerifyKFSEnterprise());
            Assert.Throws<KFSLicenseException>(() => licences.VerifySharedLicenses(1, 5));
            licences.Shutdown();
            // After Shutdown the same instance comes back, and the cluster id is matched without
            // regard to case.
            Assert.Same(licences, ServerSample.Kfs.LicenseManager("CLUSTER-1"));
            // Any other cluster id is refused with this message.
            Assert.Equal("Cannot change clusterID", Assert.Throws<KFSLicenseException>(() => ServerSample.Kfs.LicenseManager("cluster-2")).Message);
        }
    }

    public class ReleaseTests
    {
        [Fact]
        public void Releases_page_files_and_field_values_into_a_closed_capture_batch()
        {
            int id = Release(Input("Invoices", "Invoice Form", "Submitter=jdoe@example.org", "InvoiceNo=912345", "Dept=AR"));

            Batch batch = BatchStore.Find(id);
            string key = "ReservedGaltarixDesMetadata";
            // The custom storage string holds the encrypted text of the "pages=2" metadata given
            // to Release, followed by the new batch id.
            Assert.Equal(Encrypt.ConvertToString(Encrypt.EncryptString("pages=2;batchid=" + id)), batch.get_CustomStorageString(ref key));
            Assert.Equal("jdoe@example.org", batch.BatchFields[1].Value);
            Document document = batch.Documents[1];
            Assert.Equal(new object[] { "Invoice Form", 2, "912345", "AR" },
                new object[] { document.FormName, document.PageCount, document.IndexFields["InvoiceNo"].get_Value(), document.IndexFields["Dept"].get_Value() });
            // Each released batch gets a batch.xml in a folder named after its id under the local
            // path.
            Assert.True(File.Exists(Path.Combine(AscentInfo.LocalPath, "Batches", id.ToString(), "batch.xml")));
        }

        [Fact]
        public void A_failed_release_reports_the_fault_and_leaves_no_batch()
        {
            // Leaving out the Submitter batch field must fail with a known error.
            KFSReleaseException missing = Assert.Throws<KFSReleaseException>(() => Release(Input("Invoices", "Invoice Form", "InvoiceNo=912345")));
            Assert.True(missing.IsKnownKfxApiError);
            // As the exception crosses an AppDomain boundary (the JNI bridge calls the library in its own domain).
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, missing);
            stream.Position = 0;
            // The flag must survive serialization, or a caller in another AppDomain would lose it.
            Assert.True(((KFSReleaseException) formatter.Deserialize(stream)).IsKnownKfxApiError);
            Assert.Equal("Required batch field(s) Submitter missing for form type 'Invoice Form' in batch class 'Invoices'.", missing.Message);
            Assert.Equal("Batch class 'Receipts' does not exist.", Assert.Throws<KFSReleaseException>(() => Release(Input("Receipts", "Invoice Form"))).Message);

            int id = Release(Input("Invoices", "[Loose Pages]", "Submitter=jdoe@example.org"));
            // The batch id just below this one finds no batch, which is taken to mean that the
            // failed releases left none behind.
            Assert.Null(BatchStore.Find(id - 1));
            // A release to the loose-pages form type makes no document and two loose pages.
            Assert.Equal(new[] { 0, 2 }, new[] { BatchStore.Find(id).DocumentCount, BatchStore.Find(id).LoosePageCount });
        }

        /// <summary>A form type of the batch class with "name=value" fields (Submitter is the batch field) and two page files.</summary>
        private static IKFSFormType Input(string batchClass, string formTypeName, params string[] fields)
        {
            IKFSFormTypeManager formTypes = ServerSample.Kfs.FormTypeManager;
            IKFSFormType formType = formTypes.CreateKFSFormType(batchClass, formTypeName);
            foreach (string field in fields)
            {
                // Each field is split at "=", so a value that contains "=" would be cut short.
                string[] nameValue = field.Split('=');
                // The third argument marks Submitter as a batch field; every other field is a
                // document field.
                formType.AddIndexField(formTypes.CreateKFSIndexField(nameValue[0], nameValue[1], nameValue[0] == "Submitter"));
            }
            string pages = Directory.CreateDirectory(Path.Combine(AscentInfo.LocalPath, "pages")).FullName;
            foreach (string page in new[] { "p1.tif", "p2.tif" })
            {
                // Each page file holds its own name as text, which is enough for the release to
                // copy it.
                File.WriteAllText(Path.Combine(pages, page), page);
                formType.AddPage(Path.Combine(pages, page));
            }
            return formType;
        }

        private static int Release(IKFSFormType formType)
        {
            // "pages=2" is the metadata text that ends up in the batch's custom storage string.
            return ServerSample.Kfs.ReleaseManager.Release(formType, "pages=2", "Scan");
        }
    }
}
