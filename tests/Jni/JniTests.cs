/*
 * Drives the bridge's exported JNI functions straight from xUnit, passing the environment and a
 * fresh receiver object from JavaServer, whose static constructor points the bridge at the sample
 * install and runs JNI_OnLoad once before any test here. Each test calls one or more natives and
 * then takes the pending Java exception with Thrown, which also clears it, so the next call and
 * the next test start with none pending. Results come back as local references that List, Get and
 * Items turn into JavaObject values whose fields are read by name. The classes cover form types,
 * licence checks, security, validation sessions, release into the sample install's batch folders,
 * and the marshal context.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Galtarix.Tests.Server;
using Xunit;
using static Galtarix.Tests.Jni.JavaServer;
using static Module1;

namespace Galtarix.Tests.Jni
{
    /// <summary>The Java server's form type manager through the bridge's native methods.</summary>
    public unsafe class JniFormTypeTests
    {
        [Fact]
        public void Lists_the_sample_form_types_with_their_index_fields()
        {
            // Loaded holds what JNI_OnLoad returned in JavaServer's static constructor, so the
            // load is checked before this test trusts any native result.
            Assert.Equal(JNI_VERSION_1_4, Loaded);
            JavaObject[] formTypes = List(Java_com_galtarix_avalin_library_kfsnative_formtypes_KFSFormTypeManager_retrieveAllFormTypes(Env, Self));

            // Checked right after the call because Thrown reads and clears the pending exception;
            // a non-null value means the native failed even if it still returned a list.
            Assert.Null(Thrown());
            // Single throws on zero or on two matches, so a duplicate form type name in the
            // catalog also fails here.
            JavaObject invoice = formTypes.Single(f => (string)f["formTypeName"] == "Invoice Form");
            Assert.Equal("Invoices", invoice["batchClassName"]);
            Assert.EndsWith("InvoiceValidation.dll", (string)invoice["validationAssemblyPath"]);
            // indexFields is a Java list object, so Items unwraps it; the cast keeps catalog
            // order, which the next assertion compares position by position.
            JavaObject[] fields = Items(invoice["indexFields"]).Cast<JavaObject>().ToArray();
            // The last constructor flag marks batch fields (read back as isBatchField on release).
            Assert.Equal(new[] { "Submitter True Submitted by", "InvoiceNo False Invoice number", "Dept False Department" },
                fields.Select(f => f["name"] + " " + f["batchField"] + " " + f["displayLabel"]));
            // fields[2] is Dept by the order asserted above; its fieldType carries the choices,
            // the force-match flag and the width.
            JavaObject dept = (JavaObject)fields[2]["fieldType"];
            // The expected array is the two choices followed by forceMatch and width, so a choice
            // list of any other length shifts every later value and fails.
            Assert.Equal(new object[] { "AP", "AR", true, 10 }, Items(dept["valuesChoices"]).Concat(new[] { dept["forceMatch"], dept["width"] }));
        }

        /// <summary>
        /// Each case gives a user ID and profile ID and the expected name count: jdoe with profile
        /// 5 expects two, ghost with profile 9 expects none, and both natives must then return
        /// empty lists without throwing.
        /// </summary>
        [Theory]
        [InlineData("jdoe", 5, 2)]  // member of Accounting, which may use Invoices
        [InlineData("ghost", 9, 0)]
        public void A_user_reaches_the_form_types_of_the_batch_classes_their_groups_may_use(string user, int profileId, int count)
        {
            // A new user reference is built for each native call, with the profile ID written into
            // the object's profileID field.
            JavaObject[] formTypes = List(Java_com_galtarix_avalin_library_kfsnative_formtypes_KFSFormTypeManager_retrieveAllFormTypesAccessibleToUser(Env, Self, User(user, user, profileId)));
            JavaObject[] names = List(Java_com_galtarix_avalin_library_kfsnative_formtypes_KFSFormTypeManager_retrieveAllFormTypeNamesAccessibleToUser(Env, Self, User(user, user, profileId)));

            Assert.Null(Thrown());
            Assert.Equal(count, names.Length);
            // Both sides are reduced to "batch class/form type" strings and sorted, so the two
            // natives must agree on which form types a user reaches but not on their order.
            Assert.Equal(formTypes.Select(f => f["batchClassName"] + "/" + f["formTypeName"]).OrderBy(n => n),
                names.Select(f => f["batchClassName"] + "/" + f["formTypeName"]).OrderBy(n => n));
        }

        [Fact]
        public void The_last_update_time_is_the_catalogs_write_time_in_ticks()
        {
            // The native returns a Java long that is compared with DateTime.Ticks, so the value is
            // in 100-nanosecond units counted from year one, not Java milliseconds.
            long ticks = Java_com_galtarix_avalin_library_kfsnative_formtypes_KFSFormTypeManager_getLastUpdateTime(Env, Self);

            Assert.Null(Thrown());
            Assert.Equal(File.GetLastWriteTime(Path.Combine(CaptureSample.ServerPath, "BatchDB", "Catalog", "BatchCat.xml")).Ticks, ticks);

            // An install the library cannot read ends in a Java exception, not in a managed one escaping the native method.
            System.Environment.SetEnvironmentVariable(Galtarix.ASBU.Configuration.AscentInfo.ServerPathVariable, Path.Combine(CaptureSample.LocalPath, "no-install"));
            // The finally restores the server path variable, so later tests sharing the one loaded
            // bridge read the sample install again even when an assertion here fails.
            try
            {
                // On failure the native returns zero and leaves the error pending, which the next
                // line takes with Thrown.
                Assert.Equal(0, Java_com_galtarix_avalin_library_kfsnative_formtypes_KFSFormTypeManager_getLastUpdateTime(Env, Self));
                Assert.NotNull(Thrown());
            }
            finally
            {
                System.Environment.SetEnvironmentVariable(Galtarix.ASBU.Configuration.AscentInfo.ServerPathVariable, CaptureSample.ServerPath);
            }
        }
    }

    /// <summary>The licence checks (the licence stand-in always refuses) and the shutdowns.</summary>
    public unsafe class JniLicenceTests
    {
        [Fact]
        public void Every_licence_check_ends_in_a_Java_licence_exception_and_shutdowns_raise_nothing()
        {
            // Each check's exception is taken with Thrown before the next native runs, so the
            // three are read one by one from the single pending slot.
            Java_com_galtarix_avalin_library_kfsnative_licensing_KFSLicenseManager_nativeVerifySystemLicense(Env, Self, Java("cluster-1"));
            JavaObject system = Thrown();
            Java_com_galtarix_avalin_library_kfsnative_licensing_KFSLicenseManager_nativeVerifyEnterpriseLicense(Env, Self, Java("cluster-1"));
            JavaObject enterprise = Thrown();
            // The two numbers are the licence type and the count: type 1 and five licences, as the
            // expected message below shows.
            Java_com_galtarix_avalin_library_kfsnative_licensing_KFSLicenseManager_nativeVerifySharedLicenses(Env, Self, Java("cluster-1"), 1, 5);
            JavaObject shared = Thrown();
            // The shutdowns run after every earlier exception has been cleared, so the Null check
            // that follows covers them alone.
            Java_com_galtarix_avalin_library_kfsnative_licensing_KFSLicenseManager_doNativeShutdown(Env, Self, Java("cluster-1"));
            Java_com_galtarix_avalin_library_kfsnative_release_KFSReleaseManager_doNativeShutdown(Env, Self);

            Assert.Null(Thrown());
            // Class.Name is the slash-separated Java class name under the package prefix P.
            Assert.All(new[] { system, enterprise, shared }, e => Assert.Equal(P + "licensing/KFSLicenseException", e.Class.Name));
            Assert.Equal(new object[] { "Cluster 'cluster-1' is not licensed for KFS System.", "Cluster 'cluster-1' is not licensed for KFS Enterprise.",
                "Cluster 'cluster-1' cannot get 5 shared licence(s) of type 1." }, new[] { system["message"], enterprise["message"], shared["message"] });
        }
    }

    /// <summary>The Java server's security manager over the sample install's users and groups.</summary>
    public unsafe class JniSecurityTests
    {
        [Fact]
        public void Authenticates_with_the_right_password_only()
        {
            // The same user is tried with two passwords; a match returns a user object, a mismatch
            // a null reference.
            JavaObject admin = (JavaObject)Get(Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_authenticate(Env, Self, Java(""), Java("admin"), Java("secret")));
            _jobject* wrong = Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_authenticate(Env, Self, Java(""), Java("admin"), Java("wrong"));

            Assert.Null(Thrown());
            Assert.Equal(new object[] { P + "security/KFSUser", "admin", "Administrator", true, 1 },
                new[] { admin.Class.Name, admin["userID"], admin["name"], admin["admin"], admin["profileID"] });
            // Compared as a pointer: a failed login is a null reference with no pending exception,
            // since the Null check above already passed.
            Assert.True(wrong == null);
        }

        [Fact]
        public void Resolves_users_and_the_administrator()
        {
            JavaObject jdoe = (JavaObject)Get(Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_resolveUser(Env, Self, Java(""), Java("jdoe")));
            JavaObject admin = (JavaObject)Get(Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_getAdminUser(Env, Self));

            Assert.Null(Thrown());
            // resolveUser is read through objectID rather than userID, and jdoe's profileID is the
            // same 5 the other tests pass for this user.
            Assert.Equal(new object[] { "jdoe", "Jane Doe", 5, "admin", true }, new[] { jdoe["objectID"], jdoe["name"], jdoe["profileID"], admin["objectID"], admin["admin"] });
        }

        [Fact]
        public void Lists_the_explicit_and_aggregate_users_the_groups_and_a_users_membership()
        {
            string[] users = List(Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_retrieveExplicitUsers(Env, Self)).Select(u => (string)u["userID"]).ToArray();
            JavaObject[] groups = List(Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_retrieveExplicitGroups(Env, Self));
            string[] aggregate = List(Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_retrieveAggregateUsers(Env, Self)).Select(u => (string)u["userID"]).ToArray();
            string[] membership = List(Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_retrieveGroupMembership(Env, Self, User("jdoe", "Jane Doe", 5))).Select(g => (string)g["name"]).ToArray();

            Assert.Null(Thrown());
            // Assert.Equal compares arrays position by position, so the natives must keep the
            // install's order of users.
            Assert.Equal(new[] { "admin", "jdoe" }, users);
            Assert.Equal(new[] { "Everyone", "Accounting" }, groups.Select(g => (string)g["name"]));
            Assert.All(groups, g => Assert.Equal(P + "security/KFSGroup", g.Class.Name));
            // The aggregate users must match the explicit ones, in the same order.
            Assert.Equal(users, aggregate);
            // The membership lists Accounting before Everyone, the reverse of the explicit group
            // order above.
            Assert.Equal(new[] { "Accounting", "Everyone" }, membership);
        }

        [Fact]
        public void Authorizing_a_SID_reaches_the_directory_and_its_failure_comes_back_as_a_Java_security_exception()
        {
            // The SID is written in its binary form, and each byte is cast to sbyte because Java
            // bytes are signed.
            var sid = new System.Security.Principal.SecurityIdentifier("S-1-5-21-1-2-3-1001");
            var bytes = new byte[sid.BinaryLength];
            sid.GetBinaryForm(bytes, 0);

            _jobject* user = Java_com_galtarix_avalin_library_kfsnative_security_KFSSecurityManager_authorize(Env, Self, Java("EXAMPLE"), Java(bytes.Select(b => (sbyte)b).ToArray()));

            JavaObject exception = Thrown();
            Assert.True(user == null);
            // The null result and the pending exception arrive together; errorCode is read from
            // the Java exception object.
            Assert.Equal(new object[] { P + "security/KFSSecurityException", 0 }, new[] { exception.Class.Name, exception["errorCode"] });
            // The .NET frames travel with it (a trace from the other AppDomain has frames without methods).
            Assert.NotEmpty(Items(exception["nativeStack"]));
        }
    }

    /// <summary>The validation script of the sample install's Invoice Form through the bridge.</summary>
    public unsafe class JniValidationTests
    {
        /// <summary>
        /// Read once, when the class is first used, through the same native the form type tests
        /// check, so a failure there fails every test in this class.
        /// </summary>
        private static readonly string Script = (string)List(Java_com_galtarix_avalin_library_kfsnative_formtypes_KFSFormTypeManager_retrieveAllFormTypes(Env, Self))
            .Single(f => (string)f["formTypeName"] == "Invoice Form")["validationAssemblyPath"];

        private static _jobject* Pairs(string className, params string[] nameValues)
        {
            // Each "name=value" string is split at '=': "Dept=AP" gives name Dept and value AP,
            // and "InvoiceNo=" gives an empty value.
            object[] pairs = nameValues.Select(p => (object)Vm.New(P + "validation/KFSIndexField", p.Split('=')[0], p.Split('=')[1])).ToArray();
            // The field input takes the field name InvoiceNo before the pairs; the other classes
            // get the pairs wrapped in an object array so they reach the constructor as one
            // argument and are not spread as separate ones.
            return Java(className == "validation/KFSFieldValidationInput" ? Vm.New(P + className, "InvoiceNo", pairs) : Vm.New(P + className, new object[] { pairs }));
        }

        [Fact]
        public void After_init_a_device_session_gets_Dept_as_a_read_only_closed_list()
        {
            // init opens the session named jni-device for this script and user; the call below
            // passes the same script and session name.
            Java_com_galtarix_avalin_library_kfsnative_validation_KFSValidationManager_init(Env, Self, Java(Script), 2, Java("jni-device"), Java("jdoe"), Java("en-US"));
            JavaObject[] fields = List(Java_com_galtarix_avalin_library_kfsnative_validation_KFSValidationManager_getFieldsToValidate(Env, Self,
                Pairs("validation/KFSFormValidationContext", "InvoiceNo=", "Dept="), Java(Script), Java("jni-device")));

            Assert.Null(Thrown());
            JavaObject dept = fields.Single(f => (string)f["name"] == "Dept");
            // readOnly and selectOnly come first, then the suggestedValues list, in that order.
            Assert.Equal(new object[] { true, true, "AP", "AR" }, new[] { dept["readOnly"], dept["selectOnly"] }.Concat(dept.List("suggestedValues")));
        }

        [Fact]
        public void Validates_a_field_and_the_form_for_the_sessions_user()
        {
            // The session jni-user is opened for jdoe; both validation calls below pass the same
            // script and session name.
            Java_com_galtarix_avalin_library_kfsnative_validation_KFSValidationManager_init(Env, Self, Java(Script), 1, Java("jni-user"), Java("jdoe"), Java("en-US"));
            JavaObject[] field = List(Java_com_galtarix_avalin_library_kfsnative_validation_KFSValidationManager_validateField(Env, Self,
                Pairs("validation/KFSFieldValidationInput", "InvoiceNo=012345", "Dept=AP"), Java(Script), Java("jni-user")));
            JavaObject[] form = List(Java_com_galtarix_avalin_library_kfsnative_validation_KFSValidationManager_validateForm(Env, Self,
                Pairs("validation/KFSFormValidationInput", "InvoiceNo=012345", "Dept=AP"), Java(Script), Java("jni-user")));

            Assert.Null(Thrown());
            JavaObject invoiceNo = field.Single(r => (string)r["indexFieldName"] == "InvoiceNo");
            // InvoiceNo 012345 starts with 0, and for jdoe the result is invalid with the
            // validation script's message.
            Assert.Equal(new object[] { false, "Invoice numbers starting with 0 are kept for admin" }, new[] { invoiceNo["valid"], invoiceNo["errorDescription"] });
            Assert.NotEmpty(form);
            Assert.All(form, r => Assert.Equal(P + "validation/KFSFormValidationResult", r.Class.Name));
        }

        [Fact]
        public void A_session_that_was_never_initialized_ends_in_a_Java_validation_exception_with_its_error_code()
        {
            _jobject* fields = Java_com_galtarix_avalin_library_kfsnative_validation_KFSValidationManager_getFieldsToValidate(Env, Self,
                Pairs("validation/KFSFormValidationContext", "InvoiceNo="), Java(Script), Java("jni-never-initialized"));

            JavaObject exception = Thrown();
            // A session never passed to init gives a null reference and a pending validation
            // exception.
            Assert.True(fields == null);
            Assert.Equal(new object[] { P + "validation/KFSValidationException", 3 }, new[] { exception.Class.Name, exception["errorCode"] });
        }
    }

    /// <summary>The release native: a Java form type released into the capture stand-in.</summary>
    public unsafe class JniReleaseTests
    {
        private static _jobject* FormType(string batchClass, params string[] fields)
        {
            // CreateDirectory returns the existing folder when it is already there, so repeated
            // runs rewrite the two page files in place; each file holds its own name.
            string pages = Directory.CreateDirectory(Path.Combine(CaptureSample.LocalPath, "jni-pages")).FullName;
            foreach (string page in new[] { "p1.tif", "p2.tif" })
            {
                File.WriteAllText(Path.Combine(pages, page), page);
            }
            JavaObject formType = Vm.New(P + "formtypes/KFSFormType", batchClass, "Invoice Form", Vm.NewList(fields.Select(f =>
            {
                // Only a field whose name starts with Submitter gets true as the last constructor
                // argument, marking it as a batch field; the others stay document fields.
                JavaObject field = Vm.New(P + "formtypes/KFSIndexField", f.Split('=')[0], null, false, false, null, f.StartsWith("Submitter"));
                field["value"] = f.Split('=')[1];
                return (object)field;
            })));
            // The pages list holds full paths in page order.
            formType["pages"] = Vm.NewList(new object[] { Path.Combine(pages, "p1.tif"), Path.Combine(pages, "p2.tif") });
            return Java(formType);
        }

        [Fact]
        public void Releases_two_pages_with_batch_and_document_values_and_returns_the_batch_ExternalID()
        {
            // The returned number is the batch's ExternalID, which also names the batch folder
            // under Batches in the sample local path.
            int id = Java_com_galtarix_avalin_library_kfsnative_release_KFSReleaseManager_nativeRelease(Env, Self,
                FormType("Invoices", "Submitter=jdoe@example.org", "InvoiceNo=912345", "Dept=AR"), Java("pages=2"), Java("JNI batch"));

            Assert.Null(Thrown());
            XElement batch = XElement.Load(Path.Combine(CaptureSample.LocalPath, "Batches", id.ToString(), "batch.xml"));
            Assert.Equal(new[] { id.ToString(), "JNI batch", "Invoices" }, new[] { "ExternalID", "Name", "BatchClass" }.Select(a => (string)batch.Attribute(a)));
            // Submitter becomes the batch field, so it must not show up among the document's index
            // fields below.
            Assert.Equal("jdoe@example.org", (string)batch.Element("BatchField").Attribute("Value"));
            XElement document = batch.Element("Document");
            Assert.Equal(new[] { "InvoiceNo=912345", "Dept=AR" }, document.Elements("IndexField").Select(f => f.Attribute("Name").Value + "=" + f.Attribute("Value").Value));
            // Only Page elements whose File path exists on disk are counted, so both pages must
            // point at real files.
            Assert.Equal(2, document.Elements("Page").Count(p => File.Exists(p.Attribute("File").Value)));
        }

        [Fact]
        public void A_batch_class_the_install_lacks_ends_in_a_Java_release_exception()
        {
            // Receipts is a batch class the sample install does not have.
            int id = Java_com_galtarix_avalin_library_kfsnative_release_KFSReleaseManager_nativeRelease(Env, Self,
                FormType("Receipts", "Submitter=jdoe@example.org"), Java(""), Java("JNI batch"));

            JavaObject exception = Thrown();
            // On failure the native returns zero and leaves the release exception pending.
            Assert.Equal(0, id);
            Assert.Equal(new object[] { P + "release/KFSReleaseException", "Batch class 'Receipts' does not exist." }, new[] { exception.Class.Name, exception["message"] });
        }
    }

    /// <summary>The bridge's marshal context, whose native string copies live until it is disposed.</summary>
    public unsafe class MarshalContextTests
    {
        [Fact]
        public void A_context_may_be_disposed_twice()
        {
            string text = "jdoe";
            msclr.interop.marshal_context context = new msclr.interop.marshal_context();
            // MarshalString takes a pointer to the managed string, and the native copy is read
            // back while the context is still alive.
            Assert.Equal("jdoe", new string(context.MarshalString(&text)));
            context.Dispose();
            // This buffer is allocated between the two disposes, so it is live memory at the
            // moment the second Dispose runs.
            System.IntPtr next = System.Runtime.InteropServices.Marshal.StringToHGlobalUni("jdoe");
            context.Dispose();
            // A second dispose frees nothing more, so a buffer allocated now cannot be the one still in use.
            System.IntPtr after = System.Runtime.InteropServices.Marshal.StringToHGlobalUni("jdoe");
            Assert.NotEqual(next, after);
            // Both buffers come from StringToHGlobalUni and are released with FreeHGlobal.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(next);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(after);
        }
    }
}
