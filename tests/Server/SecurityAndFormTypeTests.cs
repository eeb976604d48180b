/*
 * Checks the security manager and the form type manager of the server library on the sample
 * install, through ServerSample.Kfs. The security tests cover authentication, user lookup, the
 * user, group and aggregate lists and group membership. They also check that KFSInterface
 * instances created on many threads at once end up with one shared security manager. The form type
 * tests read the catalog: field order and types, the copied validation script, access by group,
 * the catalog's update time, and reads made while a signal file marks the catalog as being
 * rewritten.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Galtarix.ASBU.Configuration;
using Galtarix.IKFSLib.FormTypes;
using Galtarix.IKFSLib.Security;
using Galtarix.VelmeNix;
using Galtarix.VelmeNix.KC8;
using Xunit;

namespace Galtarix.Tests.Server
{
    public class SecurityTests
    {
        /// <summary>
        /// Setting SecurityManager to null from an instance clears the one manager every interface
        /// shares, so each round starts with none.
        /// </summary>
        private class ForgettingInterface : KFSInterface
        {
            public void Forget() { SecurityManager = null; }
        }

        [Fact]
        public void Interfaces_on_several_threads_share_one_security_manager()
        {
            // The race is repeated over many rounds because a single round may not make the
            // threads overlap.
            for (int round = 0; round < 50; round++)
            {
                new ForgettingInterface().Forget();
                // The barrier holds all eight threads until each has its interface, so they ask
                // for the manager together.
                Barrier start = new Barrier(8);
                IKFSSecurityManager[] got = new IKFSSecurityManager[8];
                Thread[] threads = Enumerable.Range(0, 8).Select(i => new Thread(() => { KFSInterface kfs = new KFSInterface(); start.SignalAndWait(); got[i] = kfs.SecurityManager; })).ToArray();
                Array.ForEach(threads, t => t.Start());
                Array.ForEach(threads, t => t.Join());
                // All eight threads must have received the same manager.
                Assert.Single(got.Distinct());
            }
        }

        private static IKFSSecurityManager Security
        {
            get { return ServerSample.Kfs.SecurityManager; }
        }

        [Fact]
        public void Authenticates_an_internal_user_only_with_the_right_password()
        {
            // The user name is matched without regard to case, and the returned id is lower case.
            IKFSSecurityObject admin = Security.Authenticate("", "ADMIN", "secret");
            Assert.Equal("admin", admin.UserID);
            Assert.True(admin.IsAdmin);
            // A wrong password gives null rather than an exception.
            Assert.Null(Security.Authenticate("", "admin", "wrong"));
        }

        [Fact]
        public void Resolves_an_internal_user_and_the_administrator()
        {
            IKFSSecurityObject jdoe = Security.ResolveUser("", "jdoe");
            Assert.Equal(new object[] { "jdoe", "Jane Doe", 5, false }, new object[] { jdoe.ObjectID, jdoe.Name, jdoe.ProfileID, jdoe.IsAdmin });
            Assert.Equal(new object[] { "admin", 1, true }, new object[] { Security.Administrator.UserID, Security.Administrator.ProfileID, Security.Administrator.IsAdmin });
        }

        [Fact]
        public void Lists_explicit_users_groups_and_aggregate_users()
        {
            // Users are compared in the order the library returns them.
            Assert.Equal(new[] { "admin", "jdoe" }, Security.RetrieveExplicitUsers().Select(u => u.UserID));
            // The group of profile 0 ("None") is no explicit group.
            Assert.Equal(new[] { "Everyone", "Accounting" }, Security.RetrieveExplicitGroups().Select(g => g.ObjectID));
            // Aggregate users are compared sorted, so their order does not matter.
            Assert.Equal(new[] { "admin", "jdoe" }, Security.RetrieveAggregateUsers().Select(u => u.UserID).OrderBy(n => n));
        }

        [Fact]
        public void Group_membership_is_the_explicit_groups_plus_everyone()
        {
            Assert.Equal(new[] { "Accounting", "Everyone" }, Security.RetrieveGroupMembership(Security.ResolveUser("", "jdoe")).Select(g => g.Name));
            // This overload takes the user's data as arguments instead of a security object.
            Assert.Equal(new[] { "Everyone" }, Security.RetrieveGroupMembership("admin", "Administrator", "1", false, false).Select(g => g.Name));
        }
    }

    public class FormTypeTests
    {
        private static IKFSFormTypeManager FormTypes
        {
            get { return ServerSample.Kfs.FormTypeManager; }
        }

        [Fact]
        public void Lists_every_form_type_with_batch_fields_first_and_the_copied_script()
        {
            IKFSFormType[] formTypes = FormTypes.RetrieveAllFormTypes().ToArray();
            // The form types come in catalog order: the invoice form first, then loose pages.
            Assert.Equal(new[] { "Invoices/Invoice Form", "Invoices/[Loose Pages]" }, formTypes.Select(f => f.BatchClassName + "/" + f.FormTypeName));

            IKFSIndexField[] fields = formTypes[0].IndexFields.ToArray();
            // The batch field Submitter comes before the document fields.
            Assert.Equal(new[] { "Submitter:Batch:Submitted by", "InvoiceNo:Document:Invoice number", "Dept:Document:Department" },
                fields.Select(f => f.Name + ":" + f.FieldLocation + ":" + f.DisplayLabel));
            Assert.Equal(FieldLookupType.EmailAddress, fields[0].FieldType.LookupType);
            Assert.True(fields[1].Required);
            Assert.Equal("AP", fields[2].DefaultValue);
            Assert.Equal(new[] { "AP", "AR" }, fields[2].FieldType.ValuesChoices);
            Assert.True(fields[2].FieldType.ForceMatch);

            // The validation script is copied under the local path, and the file must exist there.
            Assert.Equal(Path.Combine(AscentInfo.LocalPath, "Scripts", "KFS", "0000000B", "InvoiceValidation", "bin", "InvoiceValidation.dll"), formTypes[0].ValidationAssemblyPath);
            Assert.True(File.Exists(formTypes[0].ValidationAssemblyPath));
            // The loose-pages form type carries only the batch field.
            Assert.Equal(new[] { "Submitter" }, formTypes[1].IndexFields.Select(f => f.Name));
        }

        [Fact]
        public void A_field_type_read_twice_is_one_key()
        {
            IKFSFieldType first = FormTypes.RetrieveAllFormTypes().First().IndexFields.Last().FieldType;
            IKFSFieldType second = FormTypes.RetrieveAllFormTypes().First().IndexFields.Last().FieldType;
            Assert.NotSame(first, second);
            // Each read makes a new object, but the two compare equal and hash alike, so a set
            // keeps one.
            Assert.Single(new HashSet<IKFSFieldType> { first, second });
        }

        [Fact]
        public void A_user_reaches_the_form_types_of_its_groups_batch_classes()
        {
            Assert.Equal(new[] { "[Loose Pages]", "Invoice Form" }, FormTypes.RetrieveAccessibleFormTypes(ServerSample.Kfs.SecurityManager.ResolveUser("", "jdoe")).Select(f => f.FormTypeName));
            // The administrator reaches no form types through this call.
            Assert.Empty(FormTypes.RetrieveAccessibleFormTypes(ServerSample.Kfs.SecurityManager.Administrator));
        }

        [Fact]
        public void Reports_the_catalog_last_update_time()
        {
            string catalog = Path.Combine(AscentInfo.ServerPath, "BatchDB", "Catalog", "BatchCat.xml");
            // The update time is given as the catalog file's last write time in ticks.
            Assert.Equal(File.GetLastWriteTime(catalog).Ticks, FormTypes.GetBatchCatXmlLastUpdateTime());
        }

        [Fact]
        public void While_the_catalog_is_being_rewritten_the_last_loaded_data_is_served()
        {
            Assert.Equal(2, FormTypes.RetrieveAllFormTypes().Count);
            string signalFile = Path.Combine(AscentInfo.LocalPath, "BatchCat.sig");
            File.WriteAllText(signalFile, "");
            // The variable points the metadata manager at the signal file, which marks the catalog
            // as being rewritten; the form types already loaded must still be served.
            Environment.SetEnvironmentVariable(MetadataManager.SignalFileVariable, signalFile);
            try
            {
                Assert.Equal(2, FormTypes.RetrieveAllFormTypes().Count);
            }
            finally
            {
                // The variable is cleared even when the check fails, so later tests read the
                // catalog normally.
                Environment.SetEnvironmentVariable(MetadataManager.SignalFileVariable, null);
            }
        }

        [Fact]
        public void Makes_release_input_form_types_and_index_fields()
        {
            IKFSFormType formType = FormTypes.CreateKFSFormType("Invoices", "Invoice Form");
            IKFSIndexField batchField = FormTypes.CreateKFSIndexField("Submitter", "jdoe@example.org", true);
            IKFSIndexField documentField = FormTypes.CreateKFSIndexField("InvoiceNo", "123456", false);
            Assert.Equal("Invoices/Invoice Form", formType.BatchClassName + "/" + formType.FormTypeName);
            // The flag given to CreateKFSIndexField sets where the field lives: true makes a batch
            // field and false a document field.
            Assert.Equal(new object[] { "Submitter", "jdoe@example.org", KFSIndexFieldLocation.Batch, KFSIndexFieldLocation.Document },
                new object[] { batchField.Name, batchField.Value, batchField.FieldLocation, documentField.FieldLocation });
        }
    }
}
