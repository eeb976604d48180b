/*
 * Checks the rules of the sample install's validation script through the validation manager of the
 * server library. The constructor first points the capture settings at the sample install, then
 * loads the interface manager with CreateInstanceAndUnwrap and takes the script path of the one
 * "Invoice Form" form type. Each case calls Init with its own session name, user and source type
 * before asking for field information or a field result on that session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galtarix.IKFSLib;
using Galtarix.IKFSLib.FormTypes;
using Galtarix.IKFSLib.Validation;
using Xunit;

namespace Galtarix.Tests.Server
{
    /// <summary>
    /// The validation library (006) as the sample install's script uses it (stubs/capture/sample-script):
    /// ValidationContext and SetReadOnly, CreateDynamicValueList, GetCurrentUser; run through the
    /// validation manager that the server library hands out, joined like the JNI bridge does.
    /// </summary>
    public class CaptureSampleValidationTests
    {
        private readonly IKFSInterface library;
        private readonly string script;

        public CaptureSampleValidationTests()
        {
            // The environment variables have to be set before the library is created, or it would
            // not find the sample install.
            CaptureSample.Use();
            library = ((IKFSInterfaceManager)AppDomain.CurrentDomain.CreateInstanceAndUnwrap(
                "Galtarix.VelmeNix", "Galtarix.VelmeNix.KFSInterfaceManager")).KFSInterface;
            // Single throws unless exactly one form type has this name.
            script = library.FormTypeManager.RetrieveAllFormTypes().Single(f => f.FormTypeName == "Invoice Form").ValidationAssemblyPath;
        }

        [Theory]
        [InlineData(2, true)]   // scanner panel: Dept is read-only
        [InlineData(1, false)]  // web client
        public void DeptIsAClosedListReadOnlyOnlyOnADevice(int sourceType, bool readOnly)
        {
            IKFSValidationManager validation = library.ValidationManager;
            // The session name differs for each case, so the two Init calls never share a session.
            string session = "context-" + sourceType;
            validation.Init(script, sourceType, session, "jdoe", "en-US");
            IKFSFormValidationContext context = validation.CreateFormValidationContext();
            context.AddNewIndexField("InvoiceNo", "");
            context.AddNewIndexField("Dept", "");

            // Only the Dept entry is checked, out of the fields the script returns for this
            // context.
            IKFSFieldValidationInfo dept = validation.GetFieldsToValidate(context, script, session).Single(f => f.Name == "Dept");

            Assert.Equal(readOnly, dept.IsReadOnly);
            Assert.True(dept.IsSelectOnly);
            // Dept is select-only with exactly these two choices, from any source.
            Assert.Equal(new[] { "AP", "AR" }, dept.SuggestedValues);
        }

        [Theory]
        [InlineData("jdoe", false)]
        [InlineData("admin", true)]
        public void OnlyAdminMayEnterInvoiceNumbersStartingWithZero(string user, bool valid)
        {
            IKFSValidationManager validation = library.ValidationManager;
            string session = "user-" + user;
            // The cases differ only in the user, with source type 1 each time.
            validation.Init(script, 1, session, user, "en-US");
            IKFSFieldValidationInput input = validation.CreateFieldValidationInput();
            input.CurrentIndexFieldName = "InvoiceNo";
            input.AddNewIndexField("InvoiceNo", "012345");
            input.AddNewIndexField("Dept", "AP");

            IKFSFieldValidationResult invoiceNo = validation.ValidateField(input, script, session).Single(r => r.IndexFieldName == "InvoiceNo");

            Assert.Equal(valid, invoiceNo.IsValid);
            // A valid number comes back with an empty error text.
            Assert.Equal(valid ? "" : "Invoice numbers starting with 0 are kept for admin", invoiceNo.ErrorDescription);
        }
    }
}
