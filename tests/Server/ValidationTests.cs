using System.Linq;
using Galtarix.IKFSLib.Validation;
using Galtarix.VelmeNix.Validation;
using Xunit;

namespace Galtarix.Tests.Server
{
    /// <summary>Validation through the sample install's script (stubs/capture/sample-script).</summary>
    public class ValidationTests
    {
        private static IKFSValidationManager Validation
        {
            get { return ServerSample.Kfs.ValidationManager; }
        }

        private static string Script
        {
            get { return ServerSample.Kfs.FormTypeManager.RetrieveAllFormTypes()[0].ValidationAssemblyPath; }
        }

        [Fact]
        public void Fields_to_validate_carry_the_scripts_value_list_and_the_device_read_only_flag()
        {
            foreach (int sourceType in new[] { 1, 2 })
            {
                Validation.Init(Script, sourceType, "fields" + sourceType, "jdoe", "en-US");
                IKFSFormValidationContext context = Validation.CreateFormValidationContext();
                context.AddNewIndexField("InvoiceNo", "");
                context.AddNewIndexField("Dept", "AP");
                IKFSFieldValidationInfo[] infos = Validation.GetFieldsToValidate(context, Script, "fields" + sourceType).ToArray();
                Assert.Equal(new[] { "InvoiceNo", "Dept" }, infos.Select(i => i.Name));
                Assert.Equal(new object[] { "AP", true, true, sourceType == 2 }, new object[] { infos[1].Value, infos[1].IsValidated, infos[1].IsSelectOnly, infos[1].IsReadOnly });
                Assert.Equal(new[] { "AP", "AR" }, infos[1].SuggestedValues);
            }
        }

        [Fact]
        public void Validating_a_field_gives_the_scripts_error_or_the_fields_it_changed()
        {
            Validation.Init(Script, 1, "field", "jdoe", "en-US");
            IKFSFieldValidationInput input = Validation.CreateFieldValidationInput();
            input.AddNewIndexField("InvoiceNo", "12345");
            input.AddNewIndexField("Dept", "AP");
            input.CurrentIndexFieldName = "InvoiceNo";
            Assert.Equal(new[] { "InvoiceNo=12345 False InvoiceNo must have 6 digits" }, Results(Validation.ValidateField(input, Script, "field")));

            input.IndexFields[0].Value = "012345";
            Assert.Equal(new[] { "InvoiceNo=012345 False Invoice numbers starting with 0 are kept for admin" }, Results(Validation.ValidateField(input, Script, "field")));

            input.IndexFields[0].Value = "912345";
            Assert.Equal(new[] { "InvoiceNo=912345 True ", "Dept=AR True " }, Results(Validation.ValidateField(input, Script, "field")));

            // A failure outside the script's own errors is still reported on the field.
            IKFSFieldValidationInput noValues = Validation.CreateFieldValidationInput();
            noValues.CurrentIndexFieldName = "InvoiceNo";
            Assert.Equal(new[] { "InvoiceNo=912345 False The validation script failed while validating this field." }, Results(Validation.ValidateField(noValues, Script, "field")));
        }

        [Fact]
        public void Validating_the_form_marks_the_field_the_script_rejects()
        {
            Validation.Init(Script, 0, "form", "admin", "en-US");
            IKFSFormValidationInput input = Validation.CreateFormValidationInput();
            input.AddNewIndexField("InvoiceNo", "012345");
            input.AddNewIndexField("Dept", "");
            Assert.Equal(new[] { "InvoiceNo=012345 True ", "Dept= False Dept required" },
                Validation.ValidateForm(input, Script, "form").Select(r => r.IndexFieldName + "=" + r.IndexFieldValue + " " + r.IsValid + " " + r.ErrorDescription));
        }

        [Fact]
        public void Unknown_sessions_and_missing_scripts_fail_with_their_error_codes()
        {
            KFSValidationException notInitialized = Assert.Throws<KFSValidationException>(() => Validation.ValidateForm(Validation.CreateFormValidationInput(), Script, "no such session"));
            Assert.Equal(KFSValidationManager.ValidationException.InstanceNotInitialized, notInitialized.Data["ErrorCode"]);
            KFSValidationException notFound = Assert.Throws<KFSValidationException>(() => Validation.Init(Script + ".missing", 1, "s", "jdoe", "en-US"));
            Assert.Equal(KFSValidationManager.ValidationException.AssemblyNotFound, notFound.Data["ErrorCode"]);
        }

        private static string[] Results(System.Collections.Generic.IList<IKFSFieldValidationResult> results)
        {
            return results.Select(r => r.IndexFieldName + "=" + r.IndexFieldValue + " " + r.IsValid + " " + r.ErrorDescription).ToArray();
        }
    }
}
