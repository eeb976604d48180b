/*
 * Builds a throwaway install tree under a unique temp folder, holding an administrative catalog
 * and one publish file, and checks what PublishedMetadataViaXML reads from it. xUnit creates a new
 * instance of this class for each test, so the constructor writes the files afresh and Dispose
 * removes the whole folder. Each test makes its own reader and calls RefreshData with the root and
 * a signal path before querying it. The tests cover user, group, right and batch class lookups,
 * the exceptions for missing or busy data, entries that are skipped, and concurrent first lookups.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Galtarix.Share.ACPublishedMetadata;
using Xunit;

namespace Galtarix.Tests.Share
{
	public class PublishedMetadataTests : IDisposable
	{
		private readonly string root = Path.Combine(Path.GetTempPath(), "meta-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// Profile 1 holds right table type 3 entry 1, the Administrator right. Profile 5 belongs
		/// to group 6, which holds batch class 1 and process 1. Only Invoices has a LastPublished
		/// value.
		/// </summary>
		private const string Catalog = @"<AscentCaptureAdministrativeCatalog DatabaseVersion='8.0' DataDefinitionVersion='1'>
  <KGlobal GlobalID='1' Version='8.0' NextProfileID='10' EnableUserProfiles='1' EnableUserTracking='0' />
  <FunctionsColl><Functions Name='Scan' FunctionID='1' OrderNumber='1' Workflow='1' /></FunctionsColl>
  <Processes><Process Name='Scan' ProcessID='1' UniqueID='scan.exe' /></Processes>
  <BatchClassIDs>
    <BatchClassID Name='Invoices' BatchDefID='1' Deleted='0' LastPublished='2024-01-01 10:00:00' />
    <BatchClassID Name='Draft' BatchDefID='2' Deleted='0' LastPublished='' />
  </BatchClassIDs>
  <Rights><Right Name='Administrator' RightID='1' /></Rights>
  <Domains><Domain Name='HOST' DomainID='0' Local='1' SID='' /></Domains>
  <Users>
    <User Name='Administrator' ProfilePrimaryKey='1' UserID='admin' DomainID='' Pwd='18,101,255,114,185,116' Linked='0' SID='' />
    <User Name='Jane Doe' ProfilePrimaryKey='5' UserID='jdoe' DomainID='' Pwd='' Linked='0' SID='' />
  </Users>
  <Groups>
    <Group Name='Everyone' ProfilePrimaryKey='2' Linked='0' DomainID='' />
    <Group Name='Accounting' ProfilePrimaryKey='6' Linked='0' DomainID='' />
  </Groups>
  <RightTableTypes>
    <RightTableType RightTableType='1' Table_Name='BatchDefID' />
    <RightTableType RightTableType='2' Table_Name='Processes' />
    <RightTableType RightTableType='3' Table_Name='Rights' />
  </RightTableTypes>
  <MemberUsers><MemberUser UserProfilePrimaryKey='5' GroupProfilePrimaryKey='6' /></MemberUsers>
  <Relationships>
    <Relationship ProfilePrimaryKey='1' RightTableType='3' RightTablePrimaryKey='1' />
    <Relationship ProfilePrimaryKey='6' RightTableType='1' RightTablePrimaryKey='1' />
    <Relationship ProfilePrimaryKey='6' RightTableType='2' RightTablePrimaryKey='1' />
  </Relationships>
</AscentCaptureAdministrativeCatalog>";

		/// <summary>
		/// Only one publish file is written, holding the Invoices setup; Draft has none.
		/// </summary>
		private const string PubFile = @"<AscentCaptureSetup DatabaseVersion='8.0' DataDefinitionVersion='1'>
  <FieldTypes><FieldType Name='Text30' SqlType='12' Width='30' Scale='0' EnableValues='0' ForceMatch='0' /></FieldTypes>
  <DocumentClasses><DocumentClass Name='Invoice'><FormTypes><FormType Name='Invoice Form' /></FormTypes></DocumentClass></DocumentClasses>
  <BatchClasses><BatchClass Name='Invoices' BatchClassID='1' /></BatchClasses>
</AscentCaptureSetup>";

		public PublishedMetadataTests()
		{
			Write(Path.Combine("BatchDB", "Catalog", "BatchCat.xml"), Catalog);
			Write(Path.Combine("PubTypes", "00000001.pub", "00000001.xml"), PubFile);
		}

		public void Dispose()
		{
			Directory.Delete(root, true);
		}

		private void Write(string relative, string text)
		{
			string path = Path.Combine(root, relative);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
		}

		private string Signal
		{
			// No test creates this file except the one that checks a refresh in progress.
			get { return Path.Combine(root, "BatchCat.sig"); }
		}

		[Fact]
		public void RefreshDataReadsTheCatalogAndPublishedBatchClasses()
		{
			IPublishedMetadata metadata = new PublishedMetadataViaXML();
			// The first refresh loads the files and returns true; a second call on unchanged files
			// returns false.
			Assert.True(metadata.RefreshData(root, Signal));
			Assert.False(metadata.RefreshData(root, Signal));

			Assert.Equal(new[] { "admin", "jdoe" }, metadata.GetAllUsers().Select(u => u.UserID));
			Assert.Equal(new[] { "Everyone", "Accounting" }, metadata.GetAllGroups().Select(g => g.Name));
			Assert.Single(metadata.GetAllGroupRelationships());
			// Only the relationship whose RightTableType 1 maps to Table_Name BatchDefID matches,
			// so the single hit is group 6.
			Assert.Equal("6", metadata.GetAllRelationships("BatchDefID").Single().ProfilePrimaryKey);
			Assert.Equal("Invoices", metadata.GetAllPublishedBatchClasses().Single().Name);
			// The name lookup ignores case, so "invoices" finds Invoices.
			Assert.Equal("Invoice Form", metadata.GetPublishedBatchClassSetupByName("invoices").DocumentClasses[0].FormTypes[0].Name);
			// IsUserAdmin takes a profile key. Profile 1 holds the Administrator right directly,
			// while profile 5 has rights only through its group.
			Assert.True(metadata.IsUserAdmin("1"));
			Assert.False(metadata.IsUserAdmin("5"));
			// This follows EnableUserProfiles='1' on KGlobal.
			Assert.True(metadata.IsUserProfileEnable());
		}

		[Fact]
		public void ErrorsAreReportedAsMetadataExceptions()
		{
			IPublishedMetadata metadata = new PublishedMetadataViaXML();
			// A root with no catalog under it throws MissingCatalogException.
			Assert.Throws<MissingCatalogException>(() => metadata.RefreshData(Path.Combine(root, "none"), Signal));

			metadata.RefreshData(root, Signal);
			// Draft is in the catalog but has an empty LastPublished, so it is not found as a
			// published class.
			Assert.Throws<NotExistBatchClassNameException>(() => metadata.GetPublishedBatchClassSetupByName("Draft"));

			// Once the signal file exists, the next refresh throws instead of reading.
			File.WriteAllText(Signal, "");
			Assert.Throws<BatchCatRefreshingInProgressException>(() => metadata.RefreshData(root, Signal));
		}

		[Fact]
		public void UnpublishedBatchClassesAndMembershipsOfUnknownGroupsArePassedOver()
		{
			// Draft is not published and has no publish file; group 9 is not in the catalog.
			Write(Path.Combine("BatchDB", "Catalog", "BatchCat.xml"), Catalog.Replace("</MemberUsers>", "<MemberUser UserProfilePrimaryKey='5' GroupProfilePrimaryKey='9' /></MemberUsers>"));
			// The catalog now also makes profile 5 a member of group 9, which no Group element
			// defines.
			IPublishedMetadata metadata = new PublishedMetadataViaXML();
			Assert.True(metadata.RefreshData(root, Signal));

			// Names are listed upper-cased, while GetDocumentClassByName matches any case and
			// returns the stored name.
			Assert.Equal(new[] { "INVOICE" }, metadata.GetAllDocumentClassNames());
			Assert.Equal("Invoice", metadata.GetDocumentClassByName("invoice").Name);
			// Profile 5 still gets Invoices through group 6; the membership in unknown group 9
			// neither adds a class nor raises an error.
			Assert.Equal("Invoices", metadata.GetAllPublishedBatchClassesAssignedToUser("jdoe").Single().Name);
			Assert.False(metadata.IsUserAdmin("5"));
		}

		[Fact]
		public void RequestsRacingForTheFirstLookupsAfterARefreshAllSucceed()
		{
			// Each of the 200 rounds uses a fresh reader, so the first lookups after each refresh
			// race again.
			for (int round = 0; round < 200; round++)
			{
				IPublishedMetadata metadata = new PublishedMetadataViaXML();
				metadata.RefreshData(root, Signal);
				// The barrier releases all four threads together so that their first calls
				// overlap.
				Barrier start = new Barrier(4);
				Exception[] failures = new Exception[4];
				Thread[] threads = Enumerable.Range(0, 4).Select(i => new Thread(() =>
				{
					start.SignalAndWait();
					try
					{
						// The scan right comes from group 6's relationship to process 1.
						Assert.True(metadata.HasUserScanRight("jdoe"));
						Assert.Equal("Invoice", metadata.GetDocumentClassByName("INVOICE").Name);
					}
					catch (Exception e)
					{
						// An assertion failing on a worker thread would not fail the test, so each
						// exception is stored by index and checked after every thread has joined.
						failures[i] = e;
					}
				})).ToArray();
				foreach (Thread thread in threads)
				{
					thread.Start();
				}
				foreach (Thread thread in threads)
				{
					thread.Join();
				}
				Assert.All(failures, failure => Assert.Null(failure));
			}
		}
	}
}
